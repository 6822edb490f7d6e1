/*
 * Returns to the title screen through App's singleton, which also steps the ad cycle.
 */
using UnityEngine;

public class BTNRetry : DRARIRAButton 
{
	void ClickRetry()
	{
		App.mInst.SetState( App.eSTATE.TITLE );
	}
}
