/*
 * Grows this object to a mirrored scale over 0.8 seconds, fades it out over 2.7 seconds, then
 * destroys it.
 */
using UnityEngine;

public class xtraPopUp : MonoBehaviour {

        // Use this for initialization
        void Start () {
                // Negative x and y scale flips the object on both axes. oncomplete chains into
                // fadeOut.
                iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(-2.4f,-1.4f,0.001f),"time",0.8f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","fadeOut"));
                
        }
        
       void fadeOut()
       {
       iTween.FadeTo(this.gameObject,iTween.Hash("alpha",0,"time",2.7f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","destroy"));
       }
       void destroy()
       {
       	   Destroy ( gameObject );
       }
}
