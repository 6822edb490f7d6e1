/*
 * Removes this tutorial object on a drag longer than a fifth of the screen height, or when
 * destroyTutorial is called.
 */
using UnityEngine;

public class TutorialDestroy : MonoBehaviour
{
		public Vector2 startPos;
		void Start ()
		{
		}
		
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Mouse0)) {
						startPos = Input.mousePosition;
				}
				
				if (Input.GetKeyUp (KeyCode.Mouse0)) {
						// On a 1000-pixel-high screen, a 250-pixel drag gives 0.25, which is more
						// than 0.2, so the object is destroyed.
						float len = Vector2.Distance (Input.mousePosition, startPos) / Screen.height;
						if (len > 0.2f) {
                            Destroy(gameObject);
						}
				}
		}
		
		public void destroyTutorial ()
		{
				Destroy (gameObject);
		}
}
