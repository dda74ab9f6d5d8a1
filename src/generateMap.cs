using UnityEngine;

/// <summary>
/// Saves one screenshot at scene start for use as a map image.
/// </summary>
public class generateMap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Supersize 2 renders at twice the screen resolution.
		Application.CaptureScreenshot("Screenshot.png", 2);
		Debug.Log("2d map generated");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
