/*
 * Opens a store page in the browser when clicked.
 */
using UnityEngine;

public class BTNMore : DRARIRAButton 
{
	void ClickGames()
	{
		Application.OpenURL( "https://play.google.com/store/apps/developer?id=Example+Games" );
	}
}
