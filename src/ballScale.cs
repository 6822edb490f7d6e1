/*
 * Spawns a ball at ballStartPosition with a random rotation. It grows the ball from 0.1 to full
 * size while its control script and gravity are off. It then turns control on and starts an
 * elastic idle tween. The tween's name is stored in a static field so ballMover can stop it.
 */
using UnityEngine;

public class ballScale : MonoBehaviour {

	private BallControl ballScript;
 
	public float ballOriginalScale;
	public Vector3 ballStartPosition;
	
	public static string ballSpringAnim;

	 void Start () {
	 	transform.position = ballStartPosition;
		float shootAngle = Random.Range(0,360);
        transform.Rotate(shootAngle,shootAngle,shootAngle);
		ballScript = GetComponent <BallControl>();
		ballScript.enabled = false;
		rigidbody.useGravity =false;
		transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(ballOriginalScale,ballOriginalScale,ballOriginalScale),"time",0.8f,"easetype",iTween.EaseType.easeOutBack,"delay",0.1f));
		// 0.9 seconds matches the grow tween's 0.1 delay plus 0.8 duration.
		Invoke("EnableScript",0.9f);
	}
	
	
	void EnableScript ()
	{
		transform.localScale = new Vector3(ballOriginalScale,ballOriginalScale,ballOriginalScale);
		ballScript.enabled = true;
		// Appending to a null string gives an empty one. The first ball with ballUsedCount 0
		// therefore gets "0", and the next, with count 1, gets "01".
		ballSpringAnim += BallControl.ballUsedCount+"";
		iTween.MoveTo(this.gameObject,iTween.Hash("name",ballSpringAnim,"position",new Vector3(-10,1,-10),"looptype",iTween.LoopType.none,"time",2,"easetype",iTween.EaseType.easeOutElastic));
	}
}
