/*
 * Shows the beacon hint with announcement 37 while the player is inside this trigger, and parks
 * the banner on exit.
 */
using UnityEngine;

public class RadarMsgOnTrigger : MonoBehaviour {
	
	private BootCampManager BCMScript;

	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText("Take [BEACON] \n to point on [RADAR]", 37);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText(string.Empty,-1);
		}
	}
}
