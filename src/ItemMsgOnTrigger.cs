/*
 * Shows the frag hint with announcement 36 while the player is in this zone and parks the banner
 * on exit. Equipment-key presses are counted into fragsTossed. playerTouchedTrigger is never
 * cleared, so presses made after leaving still count.
 */
using UnityEngine;

public class ItemMsgOnTrigger : MonoBehaviour {
	
	private BootCampManager BCMScript;

	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	private bool playerTouchedTrigger;
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			playerTouchedTrigger = true;
			BCMScript.changeTutorialText("Toss Frag[" + PlayerConfiguration.KeyUSEEQUIP + "] \n into building", 36);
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
		if (Input.GetKeyDown(PlayerConfiguration.KeyUSEEQUIP) && playerTouchedTrigger)
        {
		    BCMScript.fragsTossed++;
        }
		
	}
}
