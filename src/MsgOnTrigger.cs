/*
 * Shows the msg and announcement set on the component while the player is inside, and parks the
 * banner on exit. msg may also be one of the keywords changeTutorialText handles.
 */
using UnityEngine;

public class MsgOnTrigger : MonoBehaviour {
	
	public string msg;
	public int announcement;
	
	private BootCampManager BCMScript;

	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText(msg, announcement);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
		{
			BCMScript.changeTutorialText(string.Empty,-1);
		}
	}
	
	void Update () {
	}
}
