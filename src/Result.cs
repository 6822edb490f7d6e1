/*
 * Renders a score and a best score as right-aligned rows of four digit sprites, hiding unused
 * leading slots.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	[SerializeField] Sprite[] mSrcNums;
	[SerializeField] SpriteRenderer[] mScoreNums;
	[SerializeField] SpriteRenderer[] mBestNums;

	public void Set(int _score, int _best) {
		// Capped at 9999 because each row has only four slots.
		if (_score >= 9999) {
			_score = 9999;
		}
		if (_best >= 9999) {
			_best = 9999;
		}

		string tStr = string.Empty + _score;
		int tLen = tStr.Length;
		int tTemp = _score;

		for (int i = 0; i < 4; i++) {
			mScoreNums[i].gameObject.SetActive(false);
		}

		// Fills from the rightmost slot: 305 puts 5, 0, 3 in slots 3, 2, 1 and leaves slot 0
		// hidden.
		for (int i = 0; i < tLen; i++) {
			mScoreNums[3 - i].gameObject.SetActive(true);
			mScoreNums[3 - i].sprite = mSrcNums[tTemp % 10];
			tTemp /= 10;
		}

		tStr = string.Empty + _best;
		tLen = tStr.Length;
		tTemp = _best;

		for (int i = 0; i < 4; i++) {
			mBestNums[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < tLen; i++) {
			mBestNums[3 - i].gameObject.SetActive(true);
			mBestNums[3 - i].sprite = mSrcNums[tTemp % 10];
			tTemp /= 10;
		}
	}

	private void ClickFacebook() {
		DRARIRAFacebook.mInst.Init(null);
	}
}
