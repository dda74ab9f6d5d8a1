/*
 * Moves the blip to a fixed height of -280 while keeping its x and z, applies blipTexture when one
 * is set, and stores the local player's transform when that message arrives.
 */
using UnityEngine;

public class worldRadarBlip : MonoBehaviour {
	
	private Transform myTrans;
	private Transform playerTransform;
	public Texture2D blipTexture;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
			myTrans.position = new Vector3(myTrans.position.x, -280f, myTrans.position.z);	
		
		if(blipTexture != null){
			renderer.material.mainTexture = blipTexture;
		}
		
	}

	
	void OnMyPlayerDataReceived(PlayerData newPlayerData) {
		playerTransform = newPlayerData.playerScript.transform;
	}
	
}
