/*
 * Either play button stores its mode for GameController, then switches App to the play state.
 */
using UnityEngine;

public class BTNPlay : DRARIRAButton
{
	void ClickCasual()
	{
		Play( GameMode.Casual );
	}

	void ClickLevel()
	{
		Play( GameMode.Level );
	}

	void Play( GameMode _mode )
	{
		GameController.selectedMode = _mode;
		App.mInst.SetState( App.eSTATE.PLAY );
	}
}
