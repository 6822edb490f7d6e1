/*
 * Shakes this object on any collision, at most once every 2 seconds. The time is static, so every
 * instance shares the same cooldown.
 */
using UnityEngine;

public class shakeCamera : MonoBehaviour {
        static float lastTime;
        void Start()
        {
        	 // Resetting to 0 lets the first hit in a new scene shake right away.
        	 lastTime = 0; 
        } 
       public void shakeCam()
       {
          if(Time.timeSinceLevelLoad-lastTime>2f)
      { 
       iTween.ShakePosition(this.gameObject,new Vector3(0.2f,0.1f,0f),0.9f);
       lastTime=Time.timeSinceLevelLoad;
       } 
       }    
       
       public void OnCollisionEnter()
       {
       shakeCam();
       }
              
}
