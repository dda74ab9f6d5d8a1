using UnityEngine;

/// <summary>
/// Radar camera that an EMP switches off for a set time.
/// </summary>
public class radarCameraScript : MonoBehaviour {

	public PlayerScript_main radarOwner;
	public GameObject radarPointer;
	public float myEMPTime = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The camera comes back only after the timer reaches zero or below.
		if(myEMPTime > 0){
			myEMPTime -= Time.deltaTime;	
		} else {
			camera.enabled = true;
		}
	}
	
	
	/// <summary>
	/// A new EMP replaces the remaining time rather than adding to it.
	/// </summary>
	public void getEMPd(float time) {
		myEMPTime = time;
		camera.enabled = false;
	}
}
