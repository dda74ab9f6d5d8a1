/*
 * A dropped resource canister that players can pick up. Init must be called first: it stores the
 * game setup script, attaches the visual model and, on the server, starts a coroutine that sends
 * the rigidbody state to every other peer each frame. Pickups are always resolved on the server,
 * which hands out the canister and destroys this object over the network. Local trigger events
 * swap the floating label between the default text and a key prompt, and OnGUI draws it.
 */
using UnityEngine;
using System.Collections;

public class ext_CanisterScript : MonoBehaviour {
	
	public Transform myTrans;
	public Camera myGUICam;
	[System.NonSerialized] public GUIStyle tmpGUIStyle;

	/// <summary>
	/// Empty until Init runs, and OnGUI draws nothing while it is empty.
	/// </summary>
	[System.NonSerialized] private string myGuiText = string.Empty;
	private string defaultName = "GRAB";
	
	private _globalGameSetup GAMEManagerScript;
	
	[System.NonSerialized] public float Health = 100;		

	public void Init (_globalGameSetup gScript) {
		GAMEManagerScript = gScript;
		
		tmpGUIStyle = gScript.GUIstyle_Empty;
		
		//attach the visual model
		GameObject crate = Instantiate (GAMEManagerScript.WEAPONManagement_Script.ext_CanisterVisObj, 
			transform.position, transform.rotation ) as GameObject;
		crate.transform.parent = transform;
		
		//MOVEMENT server
	    if (Network.isServer) { 
			// Only the server simulates the canister; clients copy its state through
			// send_PositionalUpdate.
			StartCoroutine("inovUpdate"); 
		}
		
		myGuiText = defaultName;	//gui
		myGUICam = Camera.mainCamera;
    }
	
	//net to the clients
	IEnumerator inovUpdate () {
		// Runs every frame for the life of the object, so each remote peer gets one update per
		// server frame.
		while (true) {
			networkView.RPC ("send_PositionalUpdate", RPCMode.Others, 
			                 rigidbody.position, rigidbody.rotation, 
			                 rigidbody.velocity, rigidbody.angularVelocity);
			yield return null;
		}		
	}
	//reconnect a new client
	[RPC]
	void OnNewPlayerConnect (NetworkViewID newPlayer) {		
		//spawn a new one for this remote player
		if (!newPlayer.isMine) {
			NetworkViewID drop_globalID = Network.AllocateViewID();			
			GAMEManagerScript.networkView.RPC ("GLOBAL_dropResourceCanister", RPCMode.All, 
				drop_globalID, myTrans.position, myTrans.rotation);
		}
	}
	
	//client requests a pickup
	[RPC]
	void client_RequestPickup (NetworkViewID playerID) {
		PlayerData crrntPlayerData = GAMEManagerScript.NETManagement_Script.GetPlayerData ( playerID );							//--get this player's data
		// Unknown players are ignored. A known player who already has a canister gets nothing, but
		// the pickup is still destroyed.
		if (crrntPlayerData != null) {
			if (!crrntPlayerData.playerScript.playerHasCanister) {															//--IF this player doesn't have one
				crrntPlayerData.playerScript.myNetworkView.RPC ( "client_GetCanisterGlobal", RPCMode.All);					//--give the player one
	   		}
			
			Network.Destroy (gameObject);																					//--Destroy THIS pickup
        }
	}
	
	/// <summary>
	/// The server handles the request directly; a client forwards it to the server by RPC.
	/// </summary>
	public void attemptPickup (NetworkViewID playerID) {
		if (Network.isServer) {
			client_RequestPickup (playerID);																				//--SERVER REQUEST pickup, pickup
			} else {
			networkView.RPC ("client_RequestPickup", RPCMode.Server, playerID);												//--CLIENT grabbed
        }
    }
	
	//CLIENT only: controlling GUI trigger texts
	void OnTriggerEnter (Collider collider) {
		GameObject tmpPlayerGO = collider.gameObject;
		
		// Only the locally owned player changes the text, so each machine shows the prompt for its
		// own player alone.
		if (tmpPlayerGO.networkView != null && collider.gameObject.networkView.isMine) {
			myGuiText = "press [" + PlayerConfiguration.KeyUSE  + "] to pickup ";	//--set gui display text (use/unuse only display in options at main menu boot)
        }
	}
	void OnTriggerExit (Collider collider) {
		GameObject tmpPlayerGO = collider.gameObject;
		
		if (tmpPlayerGO.networkView != null && collider.gameObject.networkView.isMine) {
			myGuiText = defaultName;
		}
    }
	
	//used to keep dropped canister in-sync w//clients
	[RPC]
	void send_PositionalUpdate (Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info) {
		rigidbody.position = pos;
		rigidbody.rotation = rot;
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = angularVelocity;
	}
	
	//custom GUI label floating over head
	void OnGUI () {
		
		if (myGuiText == string.Empty || myGUICam == null) {																//--skip this if no GUITEXT assigned, or no GUICAM assigned
			return;
		}
		
		float hx = Screen.height;
		float hy = Screen.height;
		
		//only draw the GUI-text if the GUI-cam is looking
		Vector3 target = myGUICam.WorldToScreenPoint (myTrans.position);
		// WorldToScreenPoint measures y from the bottom, so the rect below flips it with hx minus
		// target.y.
		if (target.x > 0 && target.x < hy && target.y > 0 && target.y < hx) {												//--if this GUI text is within the height of the screen
			
			tmpGUIStyle.alignment = TextAnchor.MiddleCenter;																//--set GUI alignment
			
			// Sizes follow the screen height: at 1000 pixels the label is 500 by 50, centred on
			// the point, with font size 17.
			ScriptExtensions.customLabel(new Rect (target.x - 0.25f*hx, hx - target.y - (0.025f*hx), 0.5f*hx, 0.05f*hx), myGuiText,
				Mathf.FloorToInt(0.017f*hx), tmpGUIStyle);																	//--draw the label
        }
    }
	
}
