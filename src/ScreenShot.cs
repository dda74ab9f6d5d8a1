/*
 * Pressing F9 saves a screenshot named with the first counter value whose file doesn't exist yet,
 * so earlier captures are not overwritten.
 */
using System.IO;

using UnityEngine;

public class ScreenShot : MonoBehaviour {
	
	private int screenshotCount;
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown("f9")) {
			string screenshonName;
			
			do {
				screenshotCount++;
				screenshonName = "screenshot" + screenshotCount + ".png";
			} while (File.Exists(screenshonName));
			
			Application.CaptureScreenshot(screenshonName);
		} 		
		
	}
	
}
