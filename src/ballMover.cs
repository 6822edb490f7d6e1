/*
 * Flies a ball to targetPosition with three iTween value tweens, one per axis, then hands the ball
 * to physics. The callbacks store each axis value, and LateUpdate writes them to the transform
 * while a flight is running. The Y axis eases out exponentially while X and Z move linearly, which
 * bends the path. Y's oncomplete, or any collision, ends the flight.
 */
using UnityEngine;

public class ballMover : MonoBehaviour
{

	private Transform thisTransform;

	public float speed; // speed of motion of the ball

	public float rotationSpeed;
	private float posX;
	private float posY;
	private float posZ;
	private bool reached = false;
	private bool canMove = false;
	public Vector3 targetPosition;

	public Material normalBallMaterial;
	public Material forceBallMaterial;
	
	public GameObject Rotar;
	public bool isForceBall=false;
	private float lastPlayedTime;

	/// <summary>
	/// Uses the force material only when force balls remain and the controller's mIsFirst flag is
	/// false. Otherwise the ball is normal.
	/// </summary>
	void OnEnable ()
	{
		thisTransform = transform;
		Rotar.SetActive(false);
		if(GameController.ForceBallCount >0) {
			if(GameController.mInst.mIsFirst==true) {
				renderer.material = normalBallMaterial;
				isForceBall=false;
			} else {
				renderer.material = forceBallMaterial;
				isForceBall=true;
			}
		} else {
			renderer.material = normalBallMaterial;
			isForceBall=false;
		}
		audio.clip=null;
		audio.loop=false;
		// Spin is random between speed² and 3·speed². For speed 2, that is 4 to 12.
		rotationSpeed = Random.Range (speed * speed, speed * speed * 3);
	}

	public void moveit ()
	{
		rigidbody.useGravity = true;
		// Stops the elastic idle tween that ballScale started, under the shared name, so it cannot
		// fight the flight tweens.
		iTween.StopByName (ballScale.ballSpringAnim);
		
		posX = thisTransform.position.x;
		posY = thisTransform.position.y;
		posZ = thisTransform.position.z;
		// speed is the flight time in seconds. If ballVelocity is 12, then 12 % 10 = 2 and 0.9 − 2
		// = −1.1, which is clamped to 0.7. The result always lies between 0.7 and 0.95.
		speed = 0.9f - (BallControl.ballVelocity % 10);
		speed = Mathf.Clamp (speed, 0.7f, 0.95f);
		audio.Play ();
		// A force ball always takes 1 second, shows Rotar and uses up one force ball.
		if (isForceBall) {
			speed = 1f;

			renderer.material = forceBallMaterial;
			Rotar.SetActive (true);
			GameController.ForceBallCount--;
	
		}
		
		// The tween names let OnCollisionEnter stop all three tweens.
		iTween.ValueTo (gameObject, iTween.Hash ("from", posX, "to", targetPosition.x, "time", speed, "onupdate", "xcallback", "easetype", iTween.EaseType.linear, "name", "tweenUpdateX"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", posY, "to", targetPosition.y, "time", speed, "onupdate", "ycallback", "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "completed", "name", "tweenUpdateY"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", posZ, "to", targetPosition.z, "time", speed, "onupdate", "zcallback", "easetype", iTween.EaseType.linear, "name", "tweenUpdateZ"));
		canMove = true;

	}

	/// <summary>
	/// Called when the Y tween finishes. If no collision stopped the flight first, a forward push
	/// keeps the ball moving under physics.
	/// </summary>
	void completed ()
	{
		if (canMove == true) {
			rigidbody.AddForce (transform.forward * 100);
		}
		reached = true;
		canMove = false;
	}

	void OnCollisionEnter (Collision incoming)
	{
		// Stopping the tweens and clearing canMove lets the rigidbody take over from the hit
		// onward.
		if (canMove == true) {
			iTween.StopByName ("tweenUpdateX");
			iTween.StopByName ("tweenUpdateY");
			iTween.StopByName ("tweenUpdateZ");
		
		}
		canMove = false;
		string ObjName = incoming.collider.name;
		
		if (ObjName.Contains ("wall") || ObjName.Contains ("iron")) {
			
			// Records a wall or iron hit at most once per second.
			if (Time.timeSinceLevelLoad - lastPlayedTime > 1) {
				lastPlayedTime = Time.timeSinceLevelLoad;
			}
		}
	}


	void ycallback (float newValue)
	{
		posY = newValue;
	}
	
	void xcallback (float newValue)
	{
		posX = newValue;
	}
	
	void zcallback (float newValue)
	{
		posZ = newValue;
	}

	void LateUpdate ()
	{
		// Overrides the physics position each frame during flight, so gravity has no effect until
		// the flight ends.
		if (!reached && canMove) {
			thisTransform.position = new Vector3 (posX, posY, posZ);
			thisTransform.Rotate (rotationSpeed * 3, rotationSpeed * 4, rotationSpeed * 4);
		}
	}
}
