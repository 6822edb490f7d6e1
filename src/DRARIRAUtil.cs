using UnityEngine;

public class DRARIRAUtil
{
	/// <summary>
	/// Puts the busy indicator at the position, making it on first use.
	/// </summary>
	public static void StartIndicator( Vector3 _pos )
	{
		GameObject tIndicator = GameObject.Find( "Indicator" );
		if ( tIndicator == null )
			tIndicator = new GameObject( "Indicator" );
		tIndicator.transform.position = _pos;
	}
}
