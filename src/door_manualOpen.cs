/*
 * Lets a player in the trigger press the use key to ask the parent door to open and then close
 * after 3 seconds.
 */
using UnityEngine;

public class door_manualOpen : MonoBehaviour {
	
	private Color defLightColor;
	
	// Use this for initialization
	void Start () {
		// The light's starting color is saved so that disableLights can restore it after the
		// 3-second red signal.
		defLightColor = transform.Find("light").light.color;
	}
	
	void disableLights() {
		transform.Find("light").light.color = defLightColor;
	}
	
	void OnTriggerStay(Collider col) {
		if (col.tag == "Player" && Input.GetKeyDown(PlayerConfiguration.KeyUSE)){
			transform.parent.SendMessage("Open_thenCloseOnTimer", 3f, SendMessageOptions.DontRequireReceiver);
			transform.Find("light").light.color = Color.red;
			Invoke ("disableLights", 3);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
