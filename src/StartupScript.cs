/*
 * Sends the game to the MainMenu scene at startup. Web players and normal runs first show the
 * camera and wait one second, while a -dSV argument skips the camera and loads after 0.2 seconds.
 */
using UnityEngine;
using System;

public class StartupScript : MonoBehaviour {
	private string[] commandLineArgs;
	private bool isDedicated = false;
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			camera.gameObject.SetActive (true);
			Invoke("loadMainMenu", 1f);
		}else{
			commandLineArgs = Environment.GetCommandLineArgs();
			// IndexOf returns -1 when the -dSV flag is absent.
			if(Array.IndexOf(commandLineArgs, "-dSV") < 0){
				camera.gameObject.SetActive (true);
				Invoke("loadMainMenu", 1f);
			}else{
				isDedicated = true;
				Invoke("loadMainMenu", 0.2f);
			}
		}
	}
	
	private void loadMainMenu() {
		Application.LoadLevel("MainMenu");
	}

}
