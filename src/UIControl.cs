/*
 * Runs the pause board and the end-of-game screens. Pausing sets timeScale to 0, so every tween
 * here passes ignoretimescale to keep moving. At the end, casual mode saves the best score and
 * fills the Result panel. Level mode slides in its card, then rates the level in stars by balls
 * used and stores the rating under the scene name. A stored BestScore of 0 is treated as a first
 * run and brings up the tutorial.
 */
using UnityEngine;
using System.Collections;

public class UIControl : MonoBehaviour
{
		
	[SerializeField]
	private Result mResult;

	public GameObject pauseBoard;
	public GameObject leveScoreCard;
	public TextMesh currentScoreTextMesh;
	public TextMesh bestScoreTextMesh;
	public TextMesh LevelRankStatus;
	public GameObject fullBlackTransBackGround;
	public Camera uiCam;
	public GameObject inGameScore;
	public starDisplayController displaystars;
	public GameObject nextButton;
	public GameObject ButtonGroup_levelMode;
	public GameObject tutorialObject;
	
	private int bestScore;

	/// <summary>
	/// Waits 2.5 seconds, then creates the tutorial only if no best score has been saved yet.
	/// </summary>
	private System.Collections.IEnumerator Start() {
        yield return new WaitForSeconds(2.5f);
        if(PlayerPrefs.GetInt("BestScore",0)==0){
          Instantiate(tutorialObject);   
        }
    }

	void Update()
	{
	}

	/// <summary>
	/// Resumes the game, shows the in-game score again, and slides the board out to x = 4.
	/// </summary>
	public void hidePauseBoard ()
	{
		Time.timeScale = 1.0f;
		if (inGameScore != null) {
			inGameScore.SendMessage ("showIngameScore", SendMessageOptions.DontRequireReceiver);
		}	
		fullBlackTransBackGround.SetActive (false);
		iTween.MoveTo (pauseBoard, iTween.Hash ("position", new Vector3 (4, 0, 0), "ignoretimescale", true, "time", 1.2f, "easetype", iTween.EaseType.easeInOutBack, "delay",0));
	}
	
	public void showPauseBoard ()
	{
		Time.timeScale = 0.0f;
		if (inGameScore != null) {
			inGameScore.SendMessage ("hideScoreCard", SendMessageOptions.DontRequireReceiver);
		}	
		fullBlackTransBackGround.SetActive (true);
		iTween.MoveTo (pauseBoard, iTween.Hash ("position", Vector3.zero, "ignoretimescale", true, "time", 1.2f, "easetype", iTween.EaseType.easeInOutBack, "delay", 0.0f));
	}
	
	public void ShowFinalScoreCard ()
	{
		if (inGameScore != null) {
			inGameScore.SendMessage ("hideScoreCard", SendMessageOptions.DontRequireReceiver);
		}	
		// In casual mode, the saved best score only ever increases. Result gets this round's
		// points and the higher of the two.
		if (GameController.selectedMode == GameMode.Casual) {//casual
			bestScore = PlayerPrefs.GetInt ("BestScore", 0);
			if (bestScore < ScoreDisplayer.pointsGainedCount) {
				PlayerPrefs.SetInt ("BestScore", ScoreDisplayer.pointsGainedCount);
				bestScore = ScoreDisplayer.pointsGainedCount;
			}
			mResult.Set(ScoreDisplayer.pointsGainedCount, bestScore);			
			mResult.gameObject.SetActive(true);

		} else { //level
				// The card arrives about 1.9 seconds after the call (0.9 delay plus 1.0 move). The
				// rating follows 2 seconds after the call.
				iTween.MoveTo (leveScoreCard, iTween.Hash ("position", Vector3.zero, "ignoretimescale", true, "time", 1.0f, "easetype", iTween.EaseType.easeInOutBack, "delay", 0.9f));
				Invoke ("levelModeFinalCaliculation", 2.0f);
			
		}

		
	}

	private void levelModeFinalCaliculation ()
	{
	// Reads the balls used, clamped to 1 to 4. A count of 0 rates as one ball, and 6 rates as
	// four.
	int usedBallCount = Mathf.Clamp (BallControl.ballUsedCount, 1, 4);

		// Any can still on screen means no stars and a stored -1, whatever the ball count.
		if (GameController.OnScreenCansCount > 0) {
			displaystars.ShowStars (0);
			LevelRankStatus.text = "No Star";
			Invoke ("punchLevelRankStatus", 0.6f);
			PlayerPrefs.SetInt (Application.loadedLevelName, -1);
		} else {
			// One ball gives 3 stars, two balls give 2, and three or four give 1. The label's
			// punch delay grows with the number of stars being animated.
			switch (usedBallCount) {
			case 1:
				displaystars.ShowStars (3);
				LevelRankStatus.text = "Excellent";
				Invoke ("punchLevelRankStatus", 1.6f);
				PlayerPrefs.SetInt (Application.loadedLevelName, 3);
				break;
			case 2:
				displaystars.ShowStars (2);
				LevelRankStatus.text = "Good";
				Invoke ("punchLevelRankStatus", 1.2f);
				PlayerPrefs.SetInt (Application.loadedLevelName, 2);
				break;
			case 3:
			case 4:
				displaystars.ShowStars (1);
				LevelRankStatus.text = "Nice";
				Invoke ("punchLevelRankStatus", 0.6f);
				PlayerPrefs.SetInt (Application.loadedLevelName, 1);
				break;
			}
		}
	}

	/// <summary>
	/// Shows the rank text with a small punch. The level buttons then slide to their local origin
	/// after 0.4 seconds.
	/// </summary>
	private void punchLevelRankStatus ()
	{
		LevelRankStatus.gameObject.SetActive (true);
		iTween.PunchScale (LevelRankStatus.gameObject, iTween.Hash ("amount", new Vector3 (0.01f, 0.01f, 0f), "ignoretimescale", true, "time", 1f, "easetype", iTween.EaseType.easeInOutBack));
		iTween.MoveTo (ButtonGroup_levelMode, iTween.Hash ("position", Vector3.zero, "ignoretimescale", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "islocal", true, "delay", 0.4f));
	}
}
