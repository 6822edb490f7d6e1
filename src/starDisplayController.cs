/*
 * Shrinks the stars to zero whenever the object is enabled, then grows one to three of them back
 * to their saved scales on request. originalScale needs at least as many entries as starObjs.
 */
using UnityEngine;

public class starDisplayController : MonoBehaviour {
        public GameObject[] starObjs;
        public Vector3[] originalScale;
        public GameObject ButtonGroup;
        
          void OnEnable () {
               int i = 0;
               // The original scale is saved before shrinking the star to zero, so ShowStars can
               // grow it back; a star still at zero from an earlier showing keeps its saved scale.
               foreach(GameObject obj in starObjs)
               {
                    if (obj.transform.localScale != Vector3.zero) originalScale[i]=obj.transform.localScale;
                    i++;
				  obj.transform.localScale = Vector3.zero;
              }
              }
              
        // Use this for initialization
        void Start () {
        }
        
        /// <summary>
        /// The count is clamped first, so 5 shows three stars and 0 or less shows none. The
        /// staggered delays make the stars appear one after another. With three stars, the last one
        /// finishes at 2.1 seconds.
        /// </summary>
        public void ShowStars(int i)
        {
        i= Mathf.Clamp(i,0,3);
        switch(i)
        {
        case 1:
         iTween.ScaleTo (starObjs[0], iTween.Hash ("scale", originalScale[0], "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack,"delay",0f));
break;
        case 2:
		  iTween.ScaleTo (starObjs[0], iTween.Hash ("scale", originalScale[0], "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack,"delay",0f));
         iTween.ScaleTo (starObjs[1], iTween.Hash ("scale", originalScale[1], "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack,"delay",0.5f));
        break;
        case 3:
          iTween.ScaleTo (starObjs[0], iTween.Hash ("scale", originalScale[0], "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack,"delay",0f));
         iTween.ScaleTo (starObjs[1], iTween.Hash ("scale", originalScale[1], "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack,"delay",0.7f ));
           iTween.ScaleTo (starObjs[2], iTween.Hash ("scale", originalScale[2], "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack,"delay",1.5f));
        break;
        }
        }
}
