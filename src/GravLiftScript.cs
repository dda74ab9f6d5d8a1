/*
 * A jump pad that players pay to activate. Start stores each part's authored rotation, snaps the
 * parts to folded angles and, if isActive, runs gLift_deploy. gLift_deploy rotates each part back
 * at 70 degrees per second and then turns the push zone on. A local player in the trigger can
 * press the use key to spend 100 points, and the server checks and charges before telling all
 * peers to deploy. An EMP broadcast hides the zone, shows effects for the EMP time and pauses
 * deployment.
 */
using UnityEngine;
using System.Collections;

public class GravLiftScript : MonoBehaviour {
	public float myEMPTime;
	
	public string defaultName = "Jump Pad";
	
	public ParticleSystem empVFX;
	public Transform myTrans;
	
	[System.NonSerialized]
	public Quaternion[] liftPartRotations = new Quaternion[4];
	public Transform[] liftPartTransforms = new Transform[4];
	[System.NonSerialized]
	public Vector3[] liftPartDefaultRotations = new Vector3[] {
		new Vector3(-90f, 0f, 0f),
		new Vector3(0f, 0f, -180f),
		new Vector3(90f, 0f, 0f),
		new Vector3(0f, 0f, 0f)
	};
	
	public bool isActive = true;
	public GameObject liftZone;
	
	[System.NonSerialized]
	public string myGuiText = string.Empty;
	GUIStyle tmpGUIStyle;
	
	public _globalGameSetup GAMEManagement_Script;
	
	int activationCost = 100;
	
	Collider interactingCollider;
	
	// Use this for initialization
	void Start () {
		GAMEManagement_Script = GameObject.Find("_GlobalGameSetup").GetComponent("_globalGameSetup") as _globalGameSetup;
		tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
		
		empVFX.enableEmission = false;
		myGuiText = defaultName;
		liftZone.SetActive(false);
		
		// Capture comes before the snap: the stored rotation is the deploy target, and the default
		// angles are the folded start.
		for(int i = 0; i < liftPartTransforms.Length; i++){
			liftPartRotations[i] = liftPartTransforms[i].localRotation;
			liftPartTransforms[i].localEulerAngles = liftPartDefaultRotations[i];
		}
		
		if(isActive){
			StartCoroutine("gLift_deploy");
		}
	}
	
	IEnumerator handleEMPTime(){
		liftZone.SetActive(false);
		empVFX.light.enabled = true;
		empVFX.enableEmission = true;
		
		// The countdown goes in whole seconds, so 2.5 runs 2.5, 1.5, 0.5 and then -0.5, which
		// gives about 3 s of EMP.
		while(myEMPTime > 0){
			myEMPTime -= 1;
			yield return new WaitForSeconds(1f);
		}
		
		liftZone.SetActive(true);
		empVFX.light.enabled = false;
		empVFX.enableEmission = false;
	}
	
	//EMP
	[RPC]
	void getEMPd_GLOBAL(float time){
		myEMPTime = time;
		
		// Restarting resets the countdown to the new time instead of running two coroutines at
		// once.
		StopCoroutine("handleEMPTime");
		StartCoroutine("handleEMPTime");
	}
	
	void getEMPd(float time){
		// Only the server turns a local getEMPd message into the broadcast, so every peer gets the
		// same time.
		if(Network.isServer && empVFX != null){
			networkView.RPC("getEMPd_GLOBAL", RPCMode.All, time);
		}
	}
	
	IEnumerator gLift_deploy(){
		collider.enabled = false;
		
		for(int i = 0; i < liftPartTransforms.Length; i++){
			// Parts move one after another; while myEMPTime is above 0 the loop waits each frame
			// without rotating.
			while(liftPartTransforms[i].localRotation != liftPartRotations[i]){
				if(myEMPTime <= 0){
					liftPartTransforms[i].localRotation = Quaternion.RotateTowards(liftPartTransforms[i].localRotation, liftPartRotations[i], Time.deltaTime * 70f);
				}
				yield return null;
			}
		}
		
		liftZone.SetActive(true); //push force
	}
	
	//RPC called by server on all clients
	[RPC]
	void global_Activate(){
		StartCoroutine("gLift_deploy");
		myGuiText = defaultName;
	}
	
	
	//RPC called by client to server
	[RPC]
	void clientRequestActivation(NetworkViewID playerID){
		PlayerData pData = GAMEManagement_Script.NETManagement_Script.GetPlayerData(playerID);
		// The server checks and charges here; if the player has too few points, nothing is
		// broadcast.
		if(pData.playerPoints >= activationCost){
			pData.playerPoints -= activationCost;
			networkView.RPC("global_Activate", RPCMode.All);
		}
	}
	
	//CLIENT
	void OnTriggerEnter(Collider Col) {
		// The prompt shows only while the zone is off, and only the local player's own collider
		// starts the key listener.
		if(!liftZone.activeSelf){
			myGuiText = "["+PlayerConfiguration.KeyUSE+"] Pay [100] to Activate";
			if(Col.tag == "Player" && Col.networkView.isMine){
				interactingCollider = Col;
				StopCoroutine("WaitForKeyPress");
				StartCoroutine("WaitForKeyPress");
			}
		}
	}
	
	void OnTriggerExit(Collider Col) {
		if(Col == interactingCollider){
			myGuiText = defaultName;
			interactingCollider = null;
		}
	}
	
	
	IEnumerator WaitForKeyPress(){
	// Polls every frame until OnTriggerExit clears interactingCollider; each key press with enough
	// points sends one request.
	while(interactingCollider != null){
		if (Input.GetKeyDown(PlayerConfiguration.KeyUSE)){
			NetworkViewID playerID = interactingCollider.networkView.viewID;
			PlayerData pData = GAMEManagement_Script.NETManagement_Script.GetPlayerData(playerID);
				
				if(pData.playerPoints >= activationCost){
					if(Network.isServer){
						// On the host the request runs directly, because it already is the server.
						clientRequestActivation(playerID);
					}else{
						// A client deducts from its local copy straight away, before the server
						// runs its own check.
						pData.playerPoints -= activationCost;
						networkView.RPC("clientRequestActivation", RPCMode.Server, playerID);
					}
				}
			}
		yield return null;
		}
	}
	
	//CLIENT
	void OnNewPlayerConnect(NetworkViewID newPlayer){
		// Only for remote joiners while the zone is active: the deploy is broadcast again.
		if(newPlayer.isMine || !liftZone.activeSelf){
			return;
		}
		
		networkView.RPC("global_Activate", RPCMode.All);
	}
	
	
	void OnGUI() {
		Vector3 PointInScreen = Camera.mainCamera.WorldToScreenPoint(myTrans.position);
		tmpGUIStyle.alignment =  TextAnchor.MiddleCenter;
		float offsetMax = Screen.height;
		float screwitbut = Screen.width;
		if(myGuiText != string.Empty && PointInScreen.x > 0 && PointInScreen.x < screwitbut && PointInScreen.y > 0 && PointInScreen.y < offsetMax){
			// The label box is sized from screen height and the y axis is flipped for GUI: at 1080
			// px it is 540 wide and 54 high, centred on the point, with a font size of
			// floor(18.36) = 18.
			Rect rect1 = new Rect(PointInScreen.x - 0.25f*offsetMax, (offsetMax - PointInScreen.y) - 0.025f*offsetMax, 0.5f*offsetMax, 0.05f*offsetMax);
			ScriptExtensions.customLabel(rect1, myGuiText, Mathf.FloorToInt(0.017f*offsetMax), tmpGUIStyle);
		}
	}
}
