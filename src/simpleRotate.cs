/*
 * Spins this object around Y at speed degrees per second. Each time it is enabled, the collider is
 * off for 0.2 seconds.
 */
using UnityEngine;

public class simpleRotate : MonoBehaviour {
    Transform thisTrans;
    public float speed;
    Vector3 originalScle;
    void OnEnable () {
        thisTrans = transform;
        collider.enabled =false;
        originalScle =   thisTrans.localScale;
        
        Invoke("lateScaler",0.2f);
    } 
    
    void lateScaler()
    {
        // Puts back the scale captured at enable time, undoing any change made during the 0.2
        // seconds.
        collider.enabled=true;
        thisTrans.localScale=originalScle;
    }
    
    void Update () {
          thisTrans.Rotate(0,speed*Time.deltaTime,0);
        }
        
}
