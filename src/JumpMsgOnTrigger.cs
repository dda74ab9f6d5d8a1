/*
 * Shows the jump hint with announcement 28 while the player is inside this trigger, and parks the
 * banner when they leave.
 */
using UnityEngine;

public class JumpMsgOnTrigger : MonoBehaviour {
	
	private BootCampManager BCMScript;

	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText("Jump[" + PlayerConfiguration.KeyJUMP + "] to next area", 28);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText(string.Empty,-1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
