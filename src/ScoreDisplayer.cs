/*
 * Draws the ball count and the points as right-aligned sprite digits, and shows or hides its own
 * object. Both counts live in static fields that other scripts change, so they call the Show
 * methods afterwards to redraw. mSrcNums is indexed by digit value, so it needs at least ten
 * sprites, in order 0 to 9.
 */
using UnityEngine;
public class ScoreDisplayer : MonoBehaviour
{
	[SerializeField]
	private GameObject mBallCount;

	[SerializeField]
	private GameObject mGoalCount;

	[SerializeField]
	private Sprite[] mSrcNums;

	[SerializeField]
	private SpriteRenderer[] mBallNums;

	[SerializeField]
	private SpriteRenderer[] mGoalNums;

	public static int ballsLeftCount;

	public static int pointsGainedCount;

	public Vector3 showAtPosition;
	public Vector3 hideAtPosition;

	void OnEnable()
	{
	}

	public void Start ()
	{
		showIngameScore ();
	}
	
	public void showIngameScore ()
	{
		gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Hides all four digit slots, then fills them from the right. For 47 the string "47" gives two
	/// digits: slot 3 gets sprite 7, slot 2 gets sprite 4, and slots 0 and 1 stay hidden. A count
	/// of 0 shows one digit. Values are capped at 9999 so they never need a fifth slot.
	/// </summary>
	public void ShowChangedPoints ()
	{
		// clean images
		int pointsLeft = pointsGainedCount;
		if (pointsLeft >= 9999) {
			pointsLeft = 9999;
		}
		string numStr = string.Empty + pointsLeft;
		int digits = numStr.Length;
		for (int i = 0; i < 4; ++i) {
			mGoalNums [i].gameObject.SetActive (false);
		}

		// show
		for (int i = 0; i < digits; ++i) {
			mGoalNums [3 - i].gameObject.SetActive (true);
			mGoalNums [3 - i].sprite = mSrcNums [pointsLeft % 10];
			pointsLeft /= 10;
		}
		iTween.PunchScale (mGoalCount, iTween.Hash ("amount", new Vector3 (0.1f, 0.1f, 0.1f), "time", 0.8f, "ignoretimescale", true));
	}
	
	/// <summary>
	/// Works like ShowChangedPoints with two slots and a cap of 99. For example, 5 shows only slot
	/// 1.
	/// </summary>
	public void ShowChangedBallCount ()
	{
		// clean images
		int ballLeft = ballsLeftCount;
		if (ballLeft >= 99) {
			ballLeft = 99;
		}
		string numStr = string.Empty + ballLeft;
		int digits = numStr.Length;
		for (int i = 0; i < 2; ++i) {
			mBallNums [i].gameObject.SetActive (false);
		}

		// show
		for (int i = 0; i < digits; ++i) {
			mBallNums [1 - i].gameObject.SetActive (true);
			mBallNums [1 - i].sprite = mSrcNums [ballLeft % 10];
			ballLeft /= 10;
		}
		iTween.PunchScale (mBallCount, iTween.Hash ("amount", new Vector3 (0.1f, 0.1f, 0.1f), "time", 0.8f, "ignoretimescale", true));
	}
	
	public void hideScoreCard ()
	{
		gameObject.SetActive (false);
	}
}
