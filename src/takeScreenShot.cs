/*
 * Saves numbered screenshots when G is pressed, and keeps itself alive across scene loads.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour
{
	private string resolution;
	void Start()
	{
		DontDestroyOnLoad (gameObject);
	}	
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.G)) {
			// Forces a windowed 640×1136 resolution. The file name carries the size and a counter
			// kept in PlayerPrefs, so names differ between sessions.
			Screen.SetResolution(640, 1136, false);
            resolution =string.Empty+ Screen.width + "X" + Screen.height ;
            Application.CaptureScreenshot("ScreenShot-"+resolution+"-"+PlayerPrefs.GetInt ("number", 0) + ".png");
			PlayerPrefs.SetInt ("number", PlayerPrefs.GetInt ("number", 0) + 1);
		}
	}
}
