/*
 * Moves this object along the targets in turn at linear speed. Each arrival moves to the next
 * index, wrapping around after the last. The target renderers are turned off, so the targets only
 * mark positions.
 */
using UnityEngine;

public class lineMover : MonoBehaviour {

	public Transform[] targets;
	public float speed;
	int targetIndex;
	        // Use this for initialization
        void Start () {
        
               // The name uses the hash code so several movers can run without their tween names
               // clashing. speed is the duration of each leg in seconds.
               iTween.MoveTo(gameObject,iTween.Hash( "name","line"+gameObject.GetHashCode(),"position",targets[targetIndex].position,"time",speed,"oncomplete","changeTarget","easetype",iTween.EaseType.linear));
          
                
              foreach(Transform t in targets)
               {
               t.renderer.enabled = false;
               }
        
        }
        
        /// <summary>
        /// With 3 targets the index runs 0, 1, 2, 0 and so on. Start's name is then handed to
        /// StartCoroutine to begin the next leg.
        /// </summary>
        void changeTarget()
        {
           
            targetIndex=targetIndex+1;
           if(targetIndex> targets.Length-1)
           {
           	targetIndex=0;
           }
           StartCoroutine("Start");
        }
        
}
