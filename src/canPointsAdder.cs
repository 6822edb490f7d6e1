using UnityEngine;

public class canPointsAdder : MonoBehaviour {

	private Transform canTransform;
	public AudioClip canFallDown;
	private bool pointsAdded;
	 void Start () {
	 	if (!name.Contains("Platfrom")) {
			if(rigidbody!=null){
			rigidbody.mass = Random.Range(0.3f,0.54f);
		}
		}
        
		canTransform = transform;
		pointsAdded = false;
		 // Each can counts itself as on screen; addPoints takes it off again, and level stars need
		 // the count at zero.
		 ++GameController.OnScreenCansCount;
		if(audio==null){
			gameObject.AddComponent<AudioSource>();
		}
		audio.playOnAwake = false;
		audio.clip = canFallDown;
		audio.Stop ();
		// make it static if parent is platform
		if (transform.parent != null && transform.parent.name.Contains ("platfrom")) {
			rigidbody.isKinematic =true;
			rigidbody.useGravity=false;
		}
	}

	void Updates () {
	
	}
	
	void OnBecameInvisible ()
	{
		// Points are added only once, whether the can leaves the view or falls out of its height
		// band.
		if (!pointsAdded) {
			addPoints();//only points added if the can goes off the camera frustum...
		}
	}

	void addPoints ()
	{
		//if never added then add
		if (Time.timeScale < 1.0f) {
			// A score while time is slowed makes the game run at triple speed.
			Time.timeScale = 3f;
		}
		// add points
		++ScoreDisplayer.pointsGainedCount;
		// upperbound
		if (ScoreDisplayer.pointsGainedCount >= 9999) {
			ScoreDisplayer.pointsGainedCount = 9999;
		}
		--GameController.OnScreenCansCount;
		// making added to true so that on futurecalling it not re added
		pointsAdded = true;
		// after 2 sec end destroy it
		
		Destroy (gameObject,2f);
		
	}

	void OnCollisionEnter (Collision collidedObj)
	{
		if (pointsAdded) {
			Destroy (gameObject, 2f);
		} else {
			float canPosYOnTable = canTransform.localPosition.y;
			// A can counts as knocked off once its local height goes above 12 or below 2.5.
			if (canPosYOnTable > 12 || canPosYOnTable < 2.5f) {
				addPoints ();
			}
		}

		//if parent os platfrom
		if (transform.parent != null && transform.parent.name.Contains ("platfrom")) {
			// A hit releases a can from a platform: physics is turned on and its platform tween
			// removed so it can fall.
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			rigidbody.AddForce (collidedObj.transform.forward* 20);
			var tweenParent = gameObject.GetComponent<iTween>();
			if(tweenParent){
				Destroy(tweenParent);
			}
		} else if (collidedObj.gameObject.tag.Contains ("SideObj")) {
			// stops bug
			canTransform.Translate(0, -100, 0);
		}
		else if(collidedObj.transform.name.Contains("floor") && audio!=null)
		{
			audio.Play();
		}
	}
}
