// Stand-in for the Google Play games sign-in manager: no service is reached; each call prints.
using System;

public class GameManager
{
	public static GameManager Instance = new ();
	public bool Authenticated;

	public void Authenticate ()
	{
		Authenticated = true;
		Console.WriteLine ("GameManager Authenticate: signed in");
	}

	public void Refresh () => Console.WriteLine ("GameManager Refresh");
}
