using UnityEngine;

/// <summary>
/// Throws the ball on an upward swipe longer than a fifth of the screen height, the tutorial's
/// threshold; ballScale enables it once the ball has grown in.
/// </summary>
public class BallControl : MonoBehaviour
{
	public static int ballUsedCount;
	public static float ballVelocity;

	// World units the target moves sideways for a swipe across the whole screen width.
	public float sideRange = 10f;

	Vector2 mStartPos;
	float mStartTime;

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			mStartPos = Input.mousePosition;
			mStartTime = Time.realtimeSinceStartup;
		}

		if (Input.GetKeyUp (KeyCode.Mouse0)) {
			Vector2 endPos = Input.mousePosition;
			float len = Vector2.Distance (endPos, mStartPos) / Screen.height;
			if (len > 0.2f && endPos.y > mStartPos.y) {
				// Speed in screen heights per second.
				ballVelocity = len / (Time.realtimeSinceStartup - mStartTime);
				ballMover mover = GetComponent<ballMover> ();
				mover.targetPosition.x += (endPos.x - mStartPos.x) / Screen.width * sideRange;
				++ballUsedCount;
				mover.moveit ();
				enabled = false;
				GameController.mInst.BallThrown ();
			}
		}
	}
}
