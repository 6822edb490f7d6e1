/*
 * Pulses two mode objects with the same looping ping-pong scale tween, each leg 0.8 seconds. The
 * level object starts 0.8 seconds after the casual one, so the two pulses run one leg apart.
 */
using UnityEngine;

public class ModeTween : MonoBehaviour
{
		public GameObject casualObj;
		public GameObject levelObj;
		// Use this for initialization
		void Start ()
		{
				iTween.ScaleTo (this.casualObj, iTween.Hash ("scale", new Vector3 (-2.8f, -2.8f, 0.01f), "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "fadeOut", "looptype", iTween.LoopType.pingPong));
				Invoke ("levelModeTween", 0.8f);
		}

		private void levelModeTween ()
		{
		iTween.ScaleTo (this.levelObj, iTween.Hash ("scale", new Vector3 (-2.8f, -2.8f, 0.01f), "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "fadeOut", "looptype", iTween.LoopType.pingPong));
		}
}
