/*
 * Shows the melee hint with announcement 29 while the player is inside, and parks the banner on
 * exit.
 */
using UnityEngine;

public class MeleeMsgOnTrigger : MonoBehaviour {
	
	private BootCampManager BCMScript;

	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	private bool triggerd;
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			if (!triggerd)
			{
				// On the first entry the jump medal is issued unless jumpFailed is already set;
				// jumpFailed is then set so no other path issues it, and triggerd stops this check
				// on later entries.
				if (!BCMScript.jumpFailed)
				{
					BCMScript.issueMedal((int)Medals.BC_jump);
                    BCMScript.jumpFailed = true;
				}
				triggerd = true;
			}
			BCMScript.changeTutorialText("Melee[" + PlayerConfiguration.KeyMELEE + "] door \n to proceed", 29);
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
