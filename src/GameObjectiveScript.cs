/*
 * Runs one networked game objective on top of GameObjectPickup, with rules that depend on
 * currentGameType (CTF, KOTH, ERAD, CON, BCN). The server decides outcomes and mirrors each change
 * by calling a method locally and then sending it as an RPC to the other peers. Players register
 * through AddInteractingPlayer and Node_Processed. For CON, the server runs ControlPointProcess
 * once a second to shift teamControl_Weight toward the majority team; for ERAD, Update moves
 * progBar_PercentageValue until the node arms and then drains its health. Taking, dropping,
 * scoring and the timed respawn switch object_ISTaken and the rigidbody; while the object is free,
 * the server streams its physics state, which clients buffer and interpolate. Update waits for
 * both the base Start and the game-data message before it builds the model, and OnGUI draws a
 * screen label and a progress bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectiveScript : GameObjectPickup
{
	/// <summary>
	/// Model instance built from GAMEMODE_ObjectModelType; updateGameObjectiveVisualRep replaces
	/// it, and Update moves it to myTrans each frame.
	/// </summary>
	private GameObject currentWeaponModel;


	[System.NonSerialized]
	public bool object_ISTaken = false;
	
	/// <summary>
	/// Set on every peer by Node_ActivateGlobal and Node_DeactivateGlobal; true when the player
	/// last passed to Node_Processed is not on the node's team, so holding the action key drains
	/// the bar instead of filling it.
	/// </summary>
	public bool isArming = false;
	/// <summary>
	/// Seconds the object may lie untaken more than weapResetDistance units from SpawnLocation
	/// before the server respawns it.
	/// </summary>
	private float weaponResetTime = 30f;
	private float weapResetDistance = 5f;

	
	/// <summary>
	/// 1.0 means no progress and hides the bar; the drawn fill is 1 minus this value, and ERAD
	/// arming counts it down to 0.
	/// </summary>
	private float progBar_PercentageValue = 1.0f;
	/// <summary>
	/// Starts far from any bar value, so the first change check in Update on the server sends an
	/// update.
	/// </summary>
	private float progBar_LastValue = -9.999999E+6f;
	private float varUpdateTimerStamp = -9.999999E+6f;
	
	private float ControlPointTickRate = 1;
	private float ControlPointTickTime;
	/// <summary>
	/// -1 means no team owns the point; 0 and 1 are the owning team index.
	/// </summary>
	private int ControlPointOwner = -1;
	private Vector3 screenPos;
	private Vector3 GuiWayPoint_lastPos;
	public List<PlayerScript_main> currentInteractingPlayers = new List<PlayerScript_main>();
	/// <summary>
	/// Per-team counts of the players in currentInteractingPlayers, indexed by playerTeam, so teams
	/// must be 0 or 1.
	/// </summary>
	private int[] interactingTeamMembers = new int[2];
	public bool atHome = true;
	public float RadarRange = 62.0f;
	public float tmpX_;	
	
	private bool DataInitializationRAN;
	/// <summary>
	/// Set by the OnGameDataReceived message; together with StartFunctionRAN it gates the one-time
	/// setup in Update.
	/// </summary>
	private bool ALL_GameDataReceived;
	
	// Explosion fx object
	public GameObject explosionVFXObj;
	
	//the script of myself and my gameobject
	PlayerScript_main myPlayerScript;
	
	//**************************************************************************************
	//Network Synchronization Manager - BEGIN
	//**************************************************************************************
	//
	float NET_UPDATERATE = 0.1f;
	private float NET_UpdateTimeStamp;
	//
	//Lag compensation
	public double m_InterpolationBackTime = 0.1;
	// Use 500 ms extrapolation
	public double m_ExtrapolationLimit = 0.5;
	
	/// <summary>
	/// One received physics snapshot, tagged with its network send time.
	/// </summary>
	internal struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		internal Vector3 angularVelocity;
	}
	// We store twenty states with "playback" information
	State[] m_BufferedState = new State[20];
	// Keep track of what slots are used
	int m_TimestampCount;
	
	//**************************************************************************************
	//Network Synchronization Manager - END
	//**************************************************************************************
	
	
	public float ResetTime;
	

	void OnGameDataReceived (_globalGameSetup GAMEManager) {
		ALL_GameDataReceived  = true;
	}



	/// <summary>
	/// Runs on every peer: clears Armed, stops the model's sound and clears the node's overheating
	/// visual. Only the server sends the two team messages, so each goes out once.
	/// </summary>
	[RPC]
	void Node_DisArmGlobal(){
		Armed = false;
		currentWeaponModel.audio.Stop();
		EradNodeRepScript.isOverheating=false;
		if (Network.isServer) {
			MESSAGEManagementScript.msg_SendToTeam(gameObjectID,false,93,0);
			// Mathf.Repeat(id+1, 2) picks the other team: id 0 gives 1, and id 1 gives Repeat(2,2)
			// = 0.
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat((float)(gameObjectID+1),2.0F) , false, 96,0);
		}
	}


	[RPC]
	void Node_DeactivateGlobal(){
		isArming = false;
	}
	
	[RPC]
	void Node_ARMGlobal(){
		// Forces the bar to its armed end, so defenders must climb it back to 1.0 to disarm.
		progBar_PercentageValue=0;
		Armed = true;
		currentWeaponModel.audio.Play();
		EradNodeRepScript.isOverheating=true;
		
		if (Network.isServer) {
			MESSAGEManagementScript.msg_SendToTeam(gameObjectID,false,92,0);
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat((float)(gameObjectID+1),2.0F) , false, 95,0);
		}
	}
	
	[RPC]
	void Node_ActivateGlobal(){
		isArming = true;
	}


	/// <summary>
	/// A player on the node's own team sets isArming false and any other player sets it true. The
	/// change is applied locally, then on the other peers, so the server branch in Update sees the
	/// same flag.
	/// </summary>
	public void Node_Processed(PlayerScript_main interactee){
		ownerScript = interactee;
		//I cannot handle my owner team, this method is called on each player screen!
		if (ownerScript.playerTeam == gameObjectID) {
			Node_DeactivateGlobal();
			networkView.RPC("Node_DeactivateGlobal",RPCMode.Others);
		} else {
			Node_ActivateGlobal();
			networkView.RPC("Node_ActivateGlobal",RPCMode.Others);
		}
	}


	
	/// <summary>
	/// Server-only tick, which Update schedules once per ControlPointTickRate seconds. The weight
	/// stays within plus or minus ControlPointCaptureTime. Reaching +limit gives team 1 the point,
	/// reaching -limit gives team 0, and returning to zero releases it. With a limit of 10, a
	/// weight of 10 makes team 1 owner, and team 1 then scores 1 per tick until the weight falls to
	/// 0.
	/// </summary>
	public void ControlPointProcess() {


		// The next tick time is set first, so the early return below still keeps the
		// once-per-second rhythm.
		ControlPointTickTime = ControlPointTickRate + Time.time;

		if ( teamControl_Weight>=ControlPointCaptureTime && ControlPointOwner!=1 ) {
			ControlPointOwner=1;
			MESSAGEManagementScript.msg_SendToTeam(ControlPointOwner , false, gameObjectID+102,0);
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(ControlPointOwner+1,2.0F) , false, gameObjectID+108,0);
		}
		if ( teamControl_Weight<=-ControlPointCaptureTime && ControlPointOwner!=0 ) {
			ControlPointOwner=0;
			MESSAGEManagementScript.msg_SendToTeam(ControlPointOwner , false, gameObjectID+102,0);
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(ControlPointOwner+1,2.0F) , false, gameObjectID+108,0);
		}



		// Ownership drops once the weight reaches or crosses back over zero, after both teams get
		// the loss messages.
		if ( teamControl_Weight<=0 && ControlPointOwner==1 || teamControl_Weight>=0 && ControlPointOwner==0 ){
			MESSAGEManagementScript.msg_SendToTeam(ControlPointOwner , false, gameObjectID+105,0);
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(ControlPointOwner+1,2.0F) , false, gameObjectID+111,0);

			ControlPointOwner=-1;
		}


		if (ControlPointOwner!=-1) {
			SERVERManagement_Script.SERVER_updateTeamScoreGlobal(ControlPointOwner,1);
		}
		
		// The majority decides the direction: more team 0 players push the weight down and more
		// team 1 players push it up. A tie, including an empty point, returns before the weight
		// changes or is sent.
		int CaptContext=2;
		if ( interactingTeamMembers[0]>interactingTeamMembers[1] ) { CaptContext=0; } else
		if ( interactingTeamMembers[0]<interactingTeamMembers[1] ) { CaptContext=1; } else
		if ( interactingTeamMembers[0]==interactingTeamMembers[1] || CaptContext==2 ) { return; }
		
		if (CaptContext==1) {
			if (teamControl_Weight<ControlPointCaptureTime) { teamControl_Weight++; }
		} else {
			if (teamControl_Weight>-ControlPointCaptureTime) { teamControl_Weight--; }
		}

		
		// Clients receive only the weight; their Update derives the CON bar from it.
		networkView.RPC("update_controlPoint_Weight_Global",RPCMode.Others,teamControl_Weight);

	}

	/// <summary>
	/// ERAD shows ACTIVATE to enemies and shows DIFFUSE to defenders only while progress is below
	/// 1.0. CON always shows the capture text. GRAB appears for enemy objectives outside KOTH and
	/// for anyone in BCN. In every other case the label keeps its old value.
	/// </summary>
	public void doPlayerInteraction(bool enemyObective){
		
		if (currentGameType=="ERAD"){
			if (enemyObective) {
				myGuiText = "["+PlayerConfiguration.KeyUSE+"] ACTIVATE";
			} else if (progBar_PercentageValue<1.0f) {
				myGuiText = "["+PlayerConfiguration.KeyUSE+"] DIFFUSE";
			}
		} else if (currentGameType=="CON"){
			myGuiText = "Capturing "+typeOfGameObject;
		} else if ( enemyObective && currentGameType!="KOTH") {
			myGuiText = "["+PlayerConfiguration.KeyUSE+"] GRAB";
		} else if (currentGameType=="BCN"){ 
			myGuiText = "["+PlayerConfiguration.KeyUSE+"] GRAB";
		}
	}

	public void hideInteractableMsg(){
		myGuiText = typeOfGameObject;
	}
	
	void OnGUI() {

		// Nothing is drawn without a label or camera, or for the local player who is carrying this
		// objective.
		if (myGuiText==string.Empty || myGUICam==null || ownerScript!=null && (ownerScript.myNetworkView.isMine && ownerScript.playerHasObjective)) { return; }

		GUI.enabled = false;

		float screenH = Screen.height;
		float screenW = Screen.width;

		tmpGUIStyle.alignment = TextAnchor.MiddleCenter;
	
		Vector3 objectPosition = myTrans.position;
		
		GuiWayPoint_lastPos = screenPos;		
		screenPos = myGUICam.WorldToScreenPoint(objectPosition);
		
		if(Vector3.Dot((camTrans.forward), (objectPosition - camTrans.position)) < 0) // Make a variable containing the camera's forward direction and subtract its position from the waypoints position. Then find the two vectors dot product and check if its negative, if it is it is behind the camera.
		{
			// WorldToScreenPoint mirrors points that lie behind the camera, so the previous
			// frame's screen position is kept instead.
			screenPos = GuiWayPoint_lastPos;		
		}
		
		// Sizes are fractions of the screen height: at 1080 pixels the box is 151.2 wide and about
		// 25.9 tall, centred on the point. y is flipped because screen points count from the
		// bottom and GUI rects from the top.
		Rect posRect = new Rect(screenPos.x - (screenH*0.07f), (screenH - screenPos.y), screenH*0.14f, screenH*0.024f);
		Rect progRect = new Rect(posRect.x, (posRect.y-(screenH*0.024f)), posRect.width, screenH*0.015f);
		// Clamping keeps the label box fully on screen.
		if (posRect.x < 0) { posRect.x = 0; } else if ( posRect.xMax >= screenW ) { posRect.x = screenW-posRect.width; }
		if (posRect.y < 0) { posRect.y = 0; } else if ( posRect.yMax >= screenH ) { posRect.y = screenH-posRect.height; }

		// The background is the GUI colour at half brightness with 0.7 alpha.
		Color postColor = new Color(myGUIColor.r/2, myGUIColor.g/2, myGUIColor.b/2, 0.7f);
		// At a height of 1080 this gives floor(19.44) = 19.
		tmpGUIStyle.fontSize = Mathf.FloorToInt(screenH*0.018f);
		
		ScriptExtensions.belnetecGuiBox(posRect, GAMEManagement_Script.tex_pixelWhite, postColor);
		GUI.DrawTexture(new Rect(posRect.x, posRect.y, posRect.height, posRect.height), GeneralWaypointIcon, ScaleMode.StretchToFill);
		GUI.Label(posRect, myGuiText, tmpGUIStyle);

		
		if (hasProgBar && progBar_PercentageValue<1.0f) {
			ScriptExtensions.belnetecGuiBox(progRect, GAMEManagement_Script.tex_pixelWhite, Color.black);
			// The fill is inset by 20% of the bar height on each side, and its width scales with 1
			// minus progress: at progress 0.25 it covers 75% of the inset width.
			Rect innerProgRect = new Rect(progRect.x+progRect.height*0.2f, progRect.y+progRect.height*0.2f, (progRect.width-progRect.height*0.4f)*(1-progBar_PercentageValue), progRect.height-progRect.height*0.4f);
			ScriptExtensions.belnetecGuiBox(innerProgRect, GAMEManagement_Script.tex_pixelWhite, Color.white);
		}
	}




	/// <summary>
	/// Duplicates are ignored, so each player is counted once in interactingTeamMembers.
	/// </summary>
	public void AddInteractingPlayer(PlayerScript_main Player) {
		int repeats = 0;
		foreach (PlayerScript_main pMain in currentInteractingPlayers) {
			if (Player==pMain) { repeats++; }
		}
		if (repeats==0) { 
			currentInteractingPlayers.Add(Player);
			if (isTeamGame) {
				interactingTeamMembers[Player.playerTeam]++;
			}
		}
	}


	
	public void RemoveInteractingPlayer(PlayerScript_main Player) {
		// Returning right after Remove is needed, because continuing a foreach over a List after
		// changing it throws InvalidOperationException.
		foreach (PlayerScript_main pMain in currentInteractingPlayers) {
			if (Player==pMain) { 
				currentInteractingPlayers.Remove(Player);
				if (isTeamGame) {
					interactingTeamMembers[Player.playerTeam]--;
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Uses gameObjectID as an index into the team icon array; it is skipped when the objective has
	/// no team (-1).
	/// </summary>
	private void enableFlagCloth(){
		Transform cloth = currentWeaponModel.transform.Find("Cloth");
		if (gameObjectID!=-1){
			cloth.renderer.material.mainTexture=GAMEManagement_Script.GAME_teamICONSArr[gameObjectID];
		}
	}

	/// <summary>
	/// Rebuilds the visible model, destroying any earlier one, and returns early when no model type
	/// is set; afterwards the placeholder visualRep is hidden.
	/// </summary>
	void updateGameObjectiveVisualRep(){
		
		if (GAMEMODE_ObjectModelType==null) { return; }
		
		if (currentWeaponModel!=null) {
			Destroy(currentWeaponModel);
		}
		currentWeaponModel = Instantiate(GAMEMODE_ObjectModelType,myTrans.position,visualRep.rotation) as GameObject;
		currentWeaponModel.transform.parent=myTrans.parent;

		if (currentGameType=="CTF"){
			enableFlagCloth();
			//update the collision box, as the flag model could be different from the base model weapon.
			BoxCollider newWeapCollider = currentWeaponModel.GetComponent("BoxCollider") as BoxCollider;
			BoxCollider baseWeaponCollider = GetComponent("BoxCollider") as BoxCollider;
			// The model's collider is converted into this object's local scale: a model size x of
			// 2, with model scale 1 and this scale 0.5, gives 4.
			baseWeaponCollider.size = new Vector3 ( newWeapCollider.size.x*currentWeaponModel.transform.localScale.x/myTrans.localScale.x,
			                                       newWeapCollider.size.y*currentWeaponModel.transform.localScale.y/myTrans.localScale.y,
			                                       newWeapCollider.size.z*currentWeaponModel.transform.localScale.z/myTrans.localScale.z
			);
			baseWeaponCollider.center = new Vector3 ( newWeapCollider.center.x*currentWeaponModel.transform.localScale.x/myTrans.localScale.x,
			                                         newWeapCollider.center.y*currentWeaponModel.transform.localScale.y/myTrans.localScale.y,
			                                         newWeapCollider.center.z*currentWeaponModel.transform.localScale.z/myTrans.localScale.z
			);
		} else if (currentGameType=="ERAD"){
			// Cached here for the arm and disarm methods and for the heat value that Update writes
			// each frame.
			EradNodeRepScript = currentWeaponModel.GetComponent<eradNodeObject>();
		} else if (currentGameType=="KOTH"){
			currentWeaponModel.transform.parent = myTrans;
		}
		visualRep.gameObject.SetActive(false);
	}

	
	[RPC]
	void rpc_GetTaken_Global(NetworkViewID newOwnerNetID) {
		object_ISTaken = true;
		NetworkView networkViewScript1 = NetworkView.Find(newOwnerNetID);
		ownerScript = networkViewScript1.gameObject.GetComponent<PlayerScript_main>();
		gameObjectOwnerNetID = newOwnerNetID;
		if (rigidbody!=null){
			rigidbody.detectCollisions=false;
			rigidbody.useGravity=false;
			rigidbody.isKinematic = true;
		}
	}
	
	/// <summary>
	/// Local call first, then the RPC to others; every state change here uses this pair so that the
	/// calling peer is updated too.
	/// </summary>
	public void GameObject_GetTaken(NetworkViewID newOwnerNetID){
		rpc_GetTaken_Global(newOwnerNetID);
		gameObject.networkView.RPC("rpc_GetTaken_Global", RPCMode.Others, newOwnerNetID);
	}			




	[RPC]
	void rpc_dropWeapon_Global() {
		myTrans.rotation = SpawnRotation;
		if (currentWeaponModel!=null) { currentWeaponModel.transform.rotation = SpawnRotation; }
		Vector3 movementForce = Vector3.zero;
		if (ownerScript!=null) { movementForce = ownerScript.plRigidbody.velocity; }
		ownerScript = null;
		object_ISTaken = false;
		ResetTime = 0;
		
		if (rigidbody!=null){
			rigidbody.detectCollisions=true;
			rigidbody.useGravity=true;
			rigidbody.isKinematic = false;
			rigidbody.AddForce(movementForce/1.4f,ForceMode.VelocityChange);
		}
	}
	

	public void GameObject_GetDropped() {
		object_ISTaken = false;
		rpc_dropWeapon_Global();
		gameObject.networkView.RPC("rpc_dropWeapon_Global", RPCMode.Others);
	}
	
	/// <summary>
	/// Unparents and drops the object on all peers, then moves it to the spawn pose only on the
	/// calling peer.
	/// </summary>
	public void GameObject_GetScored() {
		object_ISTaken = false;
		gameObject.transform.parent=null;
		rpc_dropWeapon_Global();
		gameObject.networkView.RPC("rpc_dropWeapon_Global", RPCMode.Others);
		myTrans.position = SpawnLocation;
		myTrans.rotation = SpawnRotation;
	}

	/// <summary>
	/// For CTF and ERAD the label depends on whether the local player's team equals gameObjectID;
	/// KOTH and BCN show one label to everyone.
	/// </summary>
	void OnMyPlayerDataReceived (PlayerData newPlayerData) {
		
		if (currentGameType=="CTF"){
			if (newPlayerData.playerTeam==gameObjectID) { WayPointScript.WayPointLabel = "protect"; } else { WayPointScript.WayPointLabel = "capture"; }
		} else if (currentGameType=="KOTH"){
			WayPointScript.WayPointLabel = "hold";
		} else if (currentGameType=="ERAD"){
			if (newPlayerData.playerTeam==gameObjectID) { WayPointScript.WayPointLabel = "protect"; } else { WayPointScript.WayPointLabel = "destroy"; }
		} else if (currentGameType=="BCN"){
			WayPointScript.WayPointLabel = "grab";
		}
		
		
	}
	
	
	[RPC]
	void update_NodeData(int health, float percent){
		NodeHealth=health;
		progBar_PercentageValue=percent;
	}
	
	/// <summary>
	/// Brings a joining player up to date and skips this peer's own view ID. The sends go only to
	/// that player's owner: ERAD health and progress, plus the current carrier if the object is
	/// taken.
	/// </summary>
	void OnNewPlayerConnect (NetworkViewID newPlayer) {
		if (newPlayer.isMine) { return;  }

		if (currentGameType=="ERAD"){
			networkView.RPC("update_Health_Global", newPlayer.owner, NodeHealth);
			networkView.RPC("update_progBar_Global", newPlayer.owner, progBar_PercentageValue);
		}
		
		if (object_ISTaken) {
			gameObject.networkView.RPC("rpc_GetTaken_Global", newPlayer.owner, gameObjectOwnerNetID);
		}	
	}	
	

	[RPC]
	void doGlobalExplosion(){
		// Disabling the component stops Update, so the NodeHealth<=0 branch fires only once.
		enabled = false;
		GameObject wpExplosionVFX = Instantiate(explosionVFXObj, myTrans.position, Quaternion.identity) as GameObject;
		
		
		
		GameObject[] ObjectArr = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		foreach (GameObject tmpGO in ObjectArr) {
			// Every GameObject with a NetworkView receives OnEradicationObjectiveDestroy with this
			// team ID; objects without that method are passed over.
			if (tmpGO.networkView!=null) { tmpGO.SendMessage("OnEradicationObjectiveDestroy", gameObjectID, SendMessageOptions.DontRequireReceiver); }
		}

		Destroy(currentWeaponModel);
		cleanupAndDestroyGO();
	}


	[RPC]
	void rpc_respawnWeapon_Global(Vector3 SpawnLocation, Quaternion SpawnRotation){
		myTrans.position = SpawnLocation;
		myTrans.rotation = SpawnRotation;
		if (rigidbody!=null && currentGameType!="KOTH"){
			rigidbody.detectCollisions=true;
			rigidbody.useGravity=true;
			rigidbody.isKinematic = false;
		}
	}
	
	
	[RPC]
	void update_progBar_Global(float val){
		progBar_PercentageValue = val;
	}
	[RPC]
	void update_controlPoint_Weight_Global(float val){
		teamControl_Weight = val;
	}
	[RPC]
	void update_Health_Global(int val){
		// The node's health is stored in this team's entry of the score array.
		GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[gameObjectID]=val;
	}
	

	/// <summary>
	/// Moves to another of three control points by adding 1 or 2 (integer Random.Range excludes 3)
	/// and wrapping past 2 to 0. From 1, a roll of 2 gives 3, which wraps to 0.
	/// </summary>
	void Hill_GetNewPosition() {
		int newLoc = HillLocation + Random.Range(1, 3); if (newLoc>2) { newLoc=0; }
		HillLocation = newLoc;
		myTrans.position = possibleControlPoints[newLoc];
	}
	
	
	void OnMyPlayerInitialized ( PlayerScript_main pScript) {
		
		myPlayerScript = pScript;
		
	}
	
	void Update () {
		
		// A carried object is positioned from its owner further down, so network physics sync runs
		// only while it is free.
		if (!object_ISTaken) {
			DoNetworkSynchronization();
		}
		
		//local data initialization
		
		
		if ( !DataInitializationRAN && StartFunctionRAN && ALL_GameDataReceived) {
			
			// One-time setup after the base Start has run and game data has arrived; the model
			// must exist before the branches below use it.
			initializeNewWeapon();
			updateGameObjectiveVisualRep();
			
			if (CapZoneScript != null ) {
				CapZoneScript.GameObjectScript = this;
			}
			
			
			DataInitializationRAN = true;
			
		}
			
		
		if (currentGameType=="CON"){

			if (teamControl_Weight>0) {
				setColors(Color.blue);
				// Converts the weight to bar progress: with a limit of 10, a weight of 4 or -4
				// both give 0.6, and a full capture gives 0. At weight 0 the value is left as it
				// was.
				progBar_PercentageValue = (teamControl_Weight/ControlPointCaptureTime - 1 ) *-1;
			} else if (teamControl_Weight<0) {
				setColors(Color.red);
				progBar_PercentageValue = teamControl_Weight/ControlPointCaptureTime + 1;
			}
			
			if (Network.isServer && Time.time>=ControlPointTickTime) {
				ControlPointProcess();
			}
			
		} else if(currentGameType=="ERAD") {
			
			//increaseHeat:
			
			if (Network.isServer) {
				// A player counts as arming only if they are the player last passed to
				// Node_Processed, are within 5 units, are holding the action key and are alive.
				bool isPlayerArming=false;
				if (ownerScript!=null && Vector3.Distance(myTrans.position, ((Component)ownerScript).transform.position)<5 && ownerScript.KeyState_ActionKey==1 && ownerScript.playerHealth>0) { isPlayerArming=true; }
				
				// Attackers drain the bar at 0.35 per second, about 2.9 s from 1 to 0; defenders
				// refill it at the same rate.
				if (isArming && isPlayerArming) {
					if (progBar_PercentageValue>0) {
						progBar_PercentageValue-=Time.deltaTime*0.35f;
					}
				} else if (progBar_PercentageValue<1.0f && isPlayerArming ) {
					
					progBar_PercentageValue+=Time.deltaTime *0.35f;
				}
			
			
				// Arming and disarming fire only at the ends of the bar and only when Armed
				// differs from the target, so each happens once per crossing.
				if ( !Armed && isArming && progBar_PercentageValue<=0) {
					Node_ARMGlobal();
					networkView.RPC("Node_ARMGlobal", RPCMode.Others);
				}

				if ( Armed && !isArming && progBar_PercentageValue>=1.0f) {
					Node_DisArmGlobal();
					networkView.RPC("Node_DisArmGlobal",RPCMode.Others);
				}
				if (Armed) {
					
					// While armed, health drops by 1 per second on the server, both locally and in
					// the server's per-team node table, and each change is pushed to clients.
					if (Time.time-nodeTimerStamp >= 1 && NodeHealth>0) {
						NodeHealth--;
						SERVERManagement_Script.ERAD_TeamNodeHealth[gameObjectID]--;
						update_Health_Global(NodeHealth);
						networkView.RPC("update_Health_Global",RPCMode.Others, NodeHealth);
						nodeTimerStamp = Time.time;
					}
					
				}
					
			}

			if (Network.isServer &&  NodeHealth<=0) {
				// The RPC goes out before the local call disables this component and removes the
				// model.
				networkView.RPC("doGlobalExplosion",RPCMode.Others);
				doGlobalExplosion();
				MESSAGEManagementScript.msg_SendToTeam(gameObjectID , false, 97, 0);
				MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat((float)(gameObjectID+1),2.0F)  , false, 98, 0);
			}
			
			
		}

		
		
		//Network update
		if (Network.isServer && Time.time>varUpdateTimerStamp && progBar_LastValue!=progBar_PercentageValue && currentGameType!="CON"){
			// The server pushes the bar at most every 0.2 s and only when it has changed; CON is
			// left out because clients rebuild its bar from the weight.
			networkView.RPC("update_progBar_Global", RPCMode.Others, progBar_PercentageValue);
			
			progBar_LastValue = progBar_PercentageValue;
			varUpdateTimerStamp = Time.time+0.2f;
		}
		
		
		if (currentGameType=="KOTH"){
			if (Time.time>HillPositionTime) { HillPositionTime = Time.time+45f; }
		}
		
		
		
		if (currentGameType!="ERAD" && ownerScript!=null) {
			
			// Outside ERAD, a carried objective is pinned to the carrier's holder transform every
			// frame.
			myTrans.position = ownerScript.plObjectiveHolder.position;
			currentWeaponModel.transform.rotation=ownerScript.plObjectiveHolder.rotation;
		}	

		if (currentWeaponModel!=null) {
			currentWeaponModel.transform.position = myTrans.position;
		}		
		
		if (hasProgBar && currentGameType=="ERAD"){
			// Node heat is the inverse of bar progress: progress 0.25 shows heat 0.75.
			EradNodeRepScript.heatPercentage = 1.0f-progBar_PercentageValue;
		}

		// Leaving a 5-unit radius around SpawnLocation marks the object as away from home.
		if ( Vector3.Distance(myTrans.position,SpawnLocation)>weapResetDistance )  {
			atHome=false;
		} else { atHome=true; }


		
		if (!atHome & !object_ISTaken) {
			ResetTime += Time.deltaTime;
		}


	
		// After 30 s away and untaken, the server respawns the object and sends the spawn pose to
		// clients.
		if (Network.isServer && ResetTime>weaponResetTime) {
			ResetTime=0.0f;
			object_ISTaken = false;
			rpc_respawnWeapon_Global(SpawnLocation,SpawnRotation); //We are the Network server, nothing occured here, have to send this manually
			gameObject.networkView.RPC("rpc_respawnWeapon_Global", RPCMode.Others, SpawnLocation, SpawnRotation);
		}

	}


	/// <summary>
	/// The server sends its rigidbody state every NET_UPDATERATE seconds and returns. Clients
	/// render m_InterpolationBackTime in the past from the buffered states, with the newest in slot
	/// 0.
	/// </summary>
	void DoNetworkSynchronization() {
		
		// The server shouldn't do any extrapolation / interpolation;
		if (Network.isServer && (rigidbody!=null) ) {
			if (Time.time>NET_UpdateTimeStamp) {
				networkView.RPC("global_PositionalUpdate",RPCMode.Others,rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
				NET_UpdateTimeStamp = Time.time+NET_UPDATERATE;
			}
			return;
		}

		double InterpolationTime = Network.time - m_InterpolationBackTime;
		// We have a window of interpolationBackTime where we basically play
		// By having interpolationBackTime the average ping, you will usually use interpolation.
		// And only if no more data arrives we will use extrapolation
		if (m_BufferedState[0].timestamp > InterpolationTime)
		{
			for (int i=0;i<m_TimestampCount;i++) {
				// Takes the newest state at or before the target time, or the oldest stored state,
				// and blends toward the next newer slot: states at 1.00 and 1.10 with a target of
				// 1.04 give t = 0.4.
				if (m_BufferedState[i].timestamp <= InterpolationTime || i == m_TimestampCount-1) {
					// The state one slot newer (<100ms) than the best playback state
					State rhs = m_BufferedState[Mathf.Max(i-1, 0)];
					// The best playback state (closest to 100 ms old (default time))
					State lhs = m_BufferedState[i];
					
					// Use the time between the two slots to determine if interpolation is necessary
					double length = rhs.timestamp - lhs.timestamp;
					float t = 0.0F;
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is only used
					if (length > 0.0001)
						t = (float)((InterpolationTime - lhs.timestamp) / length);
					
					// if t=0 => lhs is used directly
					myTrans.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
					myTrans.localRotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
					
					return;
				}
			}
			
		}
		else
		{
			State latest = m_BufferedState[0];
			
			float extrapolationLength = (float)(InterpolationTime - latest.timestamp);
			// Don't extrapolation for more than 500 ms, you would need to do that carefully
			if (extrapolationLength < m_ExtrapolationLimit)
			{
				// Without fresh data, the newest state is projected forward by its velocity and
				// rotated about its angular velocity axis by elapsed seconds times angular speed,
				// converted to degrees; past m_ExtrapolationLimit nothing moves.
				float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
				Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);
				
				rigidbody.position = latest.pos + latest.velocity * extrapolationLength;
				rigidbody.rotation = angularRotation * latest.rot;
				rigidbody.velocity = latest.velocity;
				rigidbody.angularVelocity = latest.angularVelocity;
			}
		}
		
	}
	
	// Lag compensation
	[RPC]
	void global_PositionalUpdate (Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info)
	{
		// Shift the buffer sideways, deleting state 20
		for (int i=m_BufferedState.Length-1;i>=1;i--)
		{
			// Each state moves one slot older, and the state in the last slot is dropped.
			m_BufferedState[i] = m_BufferedState[i-1];
		}
		
		// Record current state in slot 0
		State state;
		state.timestamp = info.timestamp;
		state.pos = pos;
		state.velocity = velocity;
		state.rot = rot;
		state.angularVelocity = angularVelocity;
		m_BufferedState[0] = state;
		
		// Update used slot count, however never exceed the buffer size
		// Slots aren't actually freed so this just makes sure the buffer is
		// filled up and that uninitalized slots aren't used.
		m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
		
		// Check if states are in order, if it is inconsistent you could reshuffel or 
		// throw them away. Usually this should never happen but can happen if ex:
		// the send rate is too high
		for (int i=0;i<m_TimestampCount-1;i++)
		{
			// Out-of-order timestamps are only logged; the buffer keeps them as received.
			if (m_BufferedState[i].timestamp < m_BufferedState[i+1].timestamp)
				Debug.Log("State inconsistent");
		}
	}

}
