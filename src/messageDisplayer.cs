/*
 * Slides a text banner, with a shadow copy, in from tweenStartPosition, holds it, and slides it
 * out to tweenEndPosition. The text comes from the static message field, so it is set before the
 * coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class messageDisplayer : MonoBehaviour
{

	public Transform sliderParent;
	public TextMesh messageDisplayerTextMesh;
	public TextMesh messageDisplayerShadowTextMesh;
	public Vector3 tweenStartPosition;
	public Vector3 tweenEndPosition;
	public Vector3 tweenShowPosition;

	public static string message;

	private IEnumerator playTweenAnim ()
	{
		messageDisplayerTextMesh.text = message;
		messageDisplayerShadowTextMesh.text = message;
		
		sliderParent.localPosition = tweenStartPosition;
		// The pauses use WaitForSeconds, which follows timeScale, while the slides ignore it. In
		// total, about 3.2 seconds pass before the object deactivates itself.
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (sliderParent.gameObject, iTween.Hash ("position", tweenShowPosition, "ignoretimescale", true, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (sliderParent.gameObject, iTween.Hash ("position", tweenEndPosition, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
		yield return new WaitForSeconds (1f);
		gameObject.SetActive(false);
	}
	
}
