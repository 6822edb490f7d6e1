using UnityEngine;

public class levelModeLock : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Level mode stays locked until a best score above zero has been saved.
		if (PlayerPrefs.GetInt ("BestScore", 0) > 0) {
		Destroy(gameObject);	
		}
	
	}
	
	
}
