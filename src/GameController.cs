using UnityEngine;

/// <summary>
/// Runs a round in the play window: resets the round's counts, spawns the balls one at a time and
/// ends the round when the balls run out, or in level mode when no can is left.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameMode selectedMode;
	public static int OnScreenCansCount;
	public static int ForceBallCount;
	public static GameController mInst;

	public bool mIsFirst;

	[SerializeField] GameObject mBallPrefab;
	[SerializeField] int mBallCount = 3;
	[SerializeField] int mForceBallCount = 1;
	// Long enough for the flight (at most 1 s) and the cans to fall.
	[SerializeField] float mNextBallDelay = 3f;
	[SerializeField] ScoreDisplayer mScoreDisplayer;
	[SerializeField] UIControl mUIControl;
	[SerializeField] GameObject mMessageDisplayer;

	int mShownPoints;

	void Awake ()
	{
		mInst = this;
		ScoreDisplayer.pointsGainedCount = 0;
		ScoreDisplayer.ballsLeftCount = mBallCount;
		BallControl.ballUsedCount = 0;
		ForceBallCount = mForceBallCount;
		// Cans count themselves in their Start.
		OnScreenCansCount = 0;
		mIsFirst = true;
	}

	void Start ()
	{
		mScoreDisplayer.ShowChangedPoints ();
		mScoreDisplayer.ShowChangedBallCount ();
		SpawnBall ();
	}

	void Update ()
	{
		if (mShownPoints != ScoreDisplayer.pointsGainedCount) {
			mShownPoints = ScoreDisplayer.pointsGainedCount;
			mScoreDisplayer.ShowChangedPoints ();
		}
	}

	public void BallThrown ()
	{
		mIsFirst = false;
		--ScoreDisplayer.ballsLeftCount;
		mScoreDisplayer.ShowChangedBallCount ();
		Invoke ("NextBall", mNextBallDelay);
	}

	void NextBall ()
	{
		if (ScoreDisplayer.ballsLeftCount <= 0 || (selectedMode == GameMode.Level && OnScreenCansCount <= 0)) {
			mUIControl.ShowFinalScoreCard ();
		} else {
			SpawnBall ();
		}
	}

	void SpawnBall ()
	{
		// A child of the play window, so it goes with the window.
		GameObject ball = (GameObject)Instantiate (mBallPrefab);
		ball.transform.parent = transform;
		if (ScoreDisplayer.ballsLeftCount == 1) {
			messageDisplayer.message = "Last Ball";
			mMessageDisplayer.SetActive (true);
			mMessageDisplayer.SendMessage ("playTweenAnim");
		}
	}
}
