/*
 * Opens the bridge when an explosion reaches this trigger. The collider is destroyed so this
 * happens once, and the parent bridge eases toward z = -134.7 every frame. The frag medal is
 * issued only if exactly one frag was tossed, and the message zone and barrier are destroyed.
 */
using UnityEngine;

public class BridgeOnNade : MonoBehaviour {
	
	private BootCampManager BCMScript;

	bool bridgeOpen = false;
	// Use this for initialization
	Transform Bridge;
	void Start () {
		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
		Bridge = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		if (bridgeOpen)
		{
			Bridge.position = Vector3.Lerp(Bridge.position , new Vector3(Bridge.position.x, Bridge.position.y, -134.7f), Time.deltaTime*2f);
		}
	}
	
	void openBridge()
	{
		Destroy(collider);
		bridgeOpen = true;
        if (BCMScript.fragsTossed == 1)
            BCMScript.issueMedal((int)Medals.BC_frag);
		
		GameObject gameObj = transform.Find("MsgZone").gameObject;
		gameObj.transform.position = Vector3.zero;
		Destroy(gameObj);
		
		gameObj = GameObject.Find("bridgeBarrier");
		Destroy(gameObj);
	}
	
	void OnHitByExplosion(Vector3 Pos)
	{
		openBridge();
	}
}
