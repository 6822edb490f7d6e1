// Stand-in for the Facebook sign-in wrapper: no service is reached; Init prints, then calls back.
using System;

public class DRARIRAFacebook
{
	public static DRARIRAFacebook mInst = new ();

	public void Init (Action _callback)
	{
		Console.WriteLine ("Facebook Init");
		_callback?.Invoke ();
	}
}
