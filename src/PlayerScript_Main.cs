using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript_main : characterScript
	{
	private cam_CameraDynamics CAMERAManagement_Script;
	public GameObject GameManagement_Object;
	public weapons_manager WEAPONSManagerScript;
	public gamemodes_manager MODESManagementScript;
	public AbilityCore ABILITYManagement_Script;
	private _NetworkManagement NETManagement_Script;
	public pickupsManager PICKUPSManagementScript;
	public char_aux_audio AUDIOManagement_Script;
	private GameObject ServerManagement_Object;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	private _NetworkMessagesScript MESSAGEManagementScript;
	private radarCameraScript RADARScript;
	public GameObject RADARObject;
	/// <summary>
	/// Set on the owning peer by rpc_updateLives_Global. The death section of Update offers a
	/// respawn only while this is above zero, and otherwise shows the spectating message.
	/// </summary>
	public int myNumOfLives;
	public PlayerData killerDataEntry;
	public PlayerData killedDataEntry;
	public int playerPoints;
	public bool ScoreInLead;
	public int killsThisLife;
	/// <summary>
	/// Deadline of the kill-medal window: once Time.time passes it, Update resets lastKillMedal to
	/// -1 on every frame.
	/// </summary>
	public float lastKillTime;
	public int lastKillMedal = -1;
	public int vehicleKillsThisLife;
	public int trollKillsThisLife;					//Forced Deaths
	public int teamKillStrikes;
	public GameObjectiveScript currentlyHeldObjectiveScript;
	/// <summary>
	/// Death counter used by dropAllOwnedEquipment. Each death takes one off; the cosmetic item
	/// drop happens only on the death that brings it to zero, after which it goes back to 4. So a
	/// drop comes every fourth death, e.g. 4, 3, 2, 1, then 0 drops and resets.
	/// </summary>
	public int livesTillDrop = 4;
	/// <summary>
	/// Despite the name, this holds a Time.time stamp: the server adds a King of the Hill point
	/// when Time.time passes it and then pushes it one second ahead.
	/// </summary>
	public float playerTimeInHill;
	public bool playerTeam_isInHill;
	/// <summary>
	/// Team id of the objective being carried, or -1 while nothing is carried;
	/// client_RequestObjectivePickup sets it and client_SERVER_CarrierLoseObjective clears it.
	/// </summary>
	public int playerObjectiveHeld_TeamOwner = -1;
	/// <summary>
	/// Next Time.time at which the server gives a Bomb Carrier point; pushed one second ahead after
	/// each award, so a carrier earns one point per second.
	/// </summary>
	public float playerObjectiveHoldTime;
	/// <summary>
	/// While true, FixedUpdate ignores movement keys, the crosshair target is not moved, and the
	/// relax check turns canUseWeaps off. The coop shop and death menus set it.
	/// </summary>
	[System.NonSerialized]
	public bool player_inMenu;
	public NetworkPlayer netOwner;
	public bool localPlayer;
	public Ray ray;
	private RaycastHit hit;
	public GameObject targetDir;
	[System.NonSerialized]
	public Vector3 LastCrosshairPosition;
	public GameObject targetPos;
	public string thisName = "Bugged name";
	/// <summary>
	/// Seconds during which FixedUpdate won't overwrite the rigidbody velocity. getForce,
	/// getExpForce and getImpulseForce set it to 0.2 so knockback isn't replaced by input movement
	/// on the next physics step.
	/// </summary>
	private float canApplyUserMovement;
	/// <summary>
	/// Set in Update when the jump key is pressed on the ground, and used up in FixedUpdate. The
	/// flag carries a one-frame key press over to the physics step, which can run at a different
	/// rate.
	/// </summary>
	private bool doJump;
	private float movementSpeed;
	[System.NonSerialized]
	public bool isRespawning;
	public float respawningDelayTimer;
	public float playersRespawnTime;
	private Vector3 screenMovementForward;
	private Vector3 screenMovementRight;
	/// <summary>
	/// Key states are 0 or 1. The owner fills them from input each frame, and
	/// synchronize_localStateData sends them to other peers only when they change.
	/// </summary>
	public int PrimaryFire_KeyState;
	public int SecondaryFire_KeyState;
	public int KeyState_ActionKey;
	public int Jump_KeyState;
	public Vector3 myCrosshairTarget;
	public Transform plObjectiveHolder;
	public GameObject plRight_Weapon;
	public int currentWeapon;
	public int secondaryWeapon;
	public int playerInVehicle_seat;
	public float pl_lookY;
	public float pl_lookZ;
	public Quaternion pl_lookDirection;
	public Transform plSpineMain;
	public Vector3 tmp_targetDist;
	public LayerMask levelOnlyCollisionMask;
	public LayerMask CrosshairsOnlyCollisionMask;
	/// <summary>
	/// Left at its default and passed as the NetworkMessageInfo argument when the server calls one
	/// of its own RPC handlers directly instead of through the network.
	/// </summary>
	private NetworkMessageInfo unused;
	private float data_UPDATERATE = 0.2f;
	private float data_UpdateTimeStamp = -9999999.0f;
	[System.NonSerialized]
	public bool RespawnIsReady = true;
	public float rotationSpeed = 1000;
	[System.NonSerialized]
	public float walkSpeed = 11.0f;
	public float jumpHeight = 22.0f;
	public float pl_Gravity = 90000f;
	[System.NonSerialized]
	public float sprintSpeed = 17.0f;
	public float moveCutoffDistance = 2.0f;
	private bool avatarCreated;
	public Transform targetDirTrans;
	public Transform targetPosTrans;
	private Quaternion screenMovementSpace = Quaternion.identity;
	private Vector3 nextRespawnPosition;
	/// <summary>
	/// Set when the respawn key press reaches the server (global_getRespawnKeyPress) and cleared
	/// when the player respawns. The server respawns a dead player only while it is set.
	/// </summary>
	private bool RespawnRequestSent;
	/// <summary>
	/// Set once by Update after Start has run and all player data has arrived. Most of Update and
	/// all of OnGUI do nothing until then.
	/// </summary>
	public bool DataInitializationRAN;
	public bool ALL_PlayerDataReceived;
	/// <summary>
	/// Set at the end of Start. initializePlayerDefaults waits on it because avatar creation needs
	/// targetDirTrans and targetPosTrans, which Start creates.
	/// </summary>
	public bool StartFunctionRAN;
	private Quaternion targetRot;
	private Quaternion actualRot;
	private float Tilt;
	private Quaternion spineRotation;
	private float currentSpineTilt;
	private float UseKeyResetTime;
	private float UseKeyDelay = 0.4f;
	public bool canUseWeaps = true;
	public bool isSprinting = true;
	public bool canDealMeleeDamage = true;
	public bool canTossItem = true;
	private int lastEquipment = -99;
	private bool canBoardVehicle = true;
	public string pl_groundName;
	private float lastGroundDist;
	private int MoveHORIZONTAL;
	private int MoveVERTICAL;
	private bool lastCullingState;
	public Vector3 my_CrosshairPosition;
	private int tansFXLayer = 2;
	private int ignoreRaycastLayer = 4;
	private int projInitLayer = 1024;
	private int projFinalLayer = 2048;
	private int localPlayerLayer = 256;
	private int otherPlayersLayer = 512;
	private int vehiclesLayer = 4096;
	private int crosshairColliderLayer = 65536;
	private int mapLitNoTraceLayer = 524288;
	/// <summary>
	/// -1 means no pending team change. A team id here makes the next initializePlayerDefaults run
	/// tear down and rebuild the avatar for the new team, then put it back to -1.
	/// </summary>
	public int teamChanged_newTeam = -1;
	/// <summary>
	/// Degrees taken off the yaw that LateUpdate applies to the spine of a player in vehicle seat
	/// 2, on the owner and on remote peers alike.
	/// </summary>
	public float cyclePassengerAimlookOFFSET = 87f;
	/// <summary>
	/// The LastSentState fields start at -1 so that the first comparison in
	/// synchronize_localStateData differs from any real state and sends it.
	/// </summary>
	private int LastSentState_UpperBody = -1;
	private int LastSentState_LowerBody = -1;
	private float upperBodySendDelay;
	private int LastSentState_Fire_Key = -1;
	private int LastSentState_Alt_Key = -1;
	private int LastSentState_ActionKey = -1;
	/// <summary>
	/// Interval between the owner's position and crosshair RPCs in Update: 0.05 s gives about
	/// twenty updates per second.
	/// </summary>
	[System.NonSerialized]
	public float position_UPDATERATE = 0.05f;
	[System.NonSerialized]
	public float position_UpdateTimeStamp;
	/// <summary>
	/// Switched on by unhide_ThisPlayer and player_UnmountVehicle and off by hide_ThisPlayer. While
	/// it is off, the owner sends no position updates and remote copies don't interpolate.
	/// </summary>
	public bool interpolation_isEnabled;
	/// <summary>
	/// Remote copies are drawn this many seconds behind Network.time, so at twenty updates per
	/// second there are usually two buffered states on either side of the time being drawn.
	/// </summary>
	public double m_InterpolationBackTime = 0.2;
	/// <summary>
	/// How far past the newest buffered state, in seconds, interpolationUpdate will extrapolate.
	/// Beyond this the remote copy stays where it last was.
	/// </summary>
	public double m_ExtrapolationLimit = 0.5;
	/// <summary>
	/// One received snapshot of a remote player, stamped with the sender's network time.
	/// </summary>
	internal struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		internal Vector3 angularVelocity;
	}
	
	/// <summary>
	/// Ring of received snapshots with the newest at index 0. global_PositionalUpdate shifts older
	/// entries toward the end, so 20 entries hold about one second of history at 0.05 s intervals.
	/// </summary>
	private State[] m_BufferedState = new State[20];
	/// <summary>
	/// Number of valid entries in m_BufferedState, capped at its length of 20.
	/// </summary>
	private int m_TimestampCount;
	private bool LevelWasLoaded;
	public float tmpW_ = 0.01f;
	public float tmpX_ = 0.01f;
	public float tmpY_ = 0.01f;
	public float tmpZ_ = 0.01f;
	/// <summary>
	/// Counts down by 0.5 per second while the match-mode banner is shown, so a value of 1.0 shows
	/// it for two seconds.
	/// </summary>
	private float MATCH_GameModeAnnoucementTime = 1.0f;
	/// <summary>
	/// Health to give on the next spawn. Only the server applies it. Clients get the value through
	/// the health sync in Update.
	/// </summary>
	private float nextRespawnHealth = -999999.0f;
	/// <summary>
	/// Colour of the full-screen flash: Update sets it on each health change and OnGUI fades its
	/// alpha toward 0.35.
	/// </summary>
	private Color screenHealthFlash;
	public Texture2D HUDtex_healthFlash;
	public Texture2D HUDtex_abilityBox;
	public Texture2D HUDtex_inclipIcon;
	public Texture2D HUDtex_carriedIcon;
	public Texture2D HUDtex_ABLoad;
	public Texture2D HUDtex_ABReload;
	public Texture2D HUDtex_ABAim;
	public Texture2D HUDtex_ABMelee;
	public Texture2D HUDtex_ABSprint;
	public Texture2D HUDtex_ABJump;
	public GUIStyle GUIstyle_playerHud;
	public string playerCurrentOnscreenMessage = string.Empty;
	public Texture2D HUDtex_itemInfoBg;
	public Texture2D HUDtex_weaponInfoBg;
	public Texture2D HUDtex_lwrDrk_brdrs;
	public Texture2D HUDtex_healthBG;
	public Texture2D HUDtex_healthBAR;
	public Texture2D HUDtex_matchInfoBg;
	private float killCamTime;
	private float killCam_msgFade = 0.0f;
	public Texture2D HUDtex_killCamBox;
	private float killConfirmMsgTime;
	private float killCon_msgFade = 0.0f;
	public Texture2D HUDtex_killConfirmBox;
	public Texture2D HUDtex_scorePrevSolo;
	public Texture2D HUDtex_scorePrevTeam;									
	private float killCam_gestOffset;
	private float killConfirm_gestOffset;
	private float rotAngle;
	private float ScreenWidth;
	private float ScreenHeight;
	public bool CoopMenu_Displayed;
	public bool playerIsInTrigger;
	public GameObjectiveScript interactableObjectiveScript;
	/// <summary>
	/// Trigger colliders in reach that the player may use: vehicle seats, weapon pickups and
	/// canisters. Filled in OnTriggerEnter, emptied in OnTriggerExit, pickup RPCs and
	/// hide_ThisPlayer. Null entries are removed while searching.
	/// </summary>
	public List<Collider> interactableObjects = new List<Collider>();
	private float ControlPointTakeTime;
	public LayerMask playerInteractablesLayer;
	private string my_interactionMessage = string.Empty;
	public float currentWeaponReloadTime = -1;
	public float currentWeaponReloadSpeed;
	public float equipmentChargeTime;
	private float SERVER_ItemTossTime = 0.2f;
	public float ControlPointTakeRate = 0.3f;

	/// <summary>
	/// Runs before Start: caches its own components, links to the shared manager scripts on the
	/// setup object, and picks the hosted game mode.
	/// </summary>
	void Awake()
	{
		// Starts far below zero so that health-gated code (input, abilities, the HUD) treats the
		// player as not alive until a respawn gives real health.
		playerHealth = -999999.0f;
		plTrans = transform;
		plRigidbody = rigidbody;
		myNetworkView = networkView;
		// Physics may not tip the body over; FixedUpdate and LateUpdate set its rotation
		// themselves.
		rigidbody.freezeRotation = true;
		// The scene must hold an object named exactly "_GlobalGameSetup"; every manager reference
		// below is read from it.
		GameManagement_Object = GameObject.Find("_GlobalGameSetup");
		SERVERManagement_Script = GameManagement_Object.GetComponent<_NetworkServerEvents_Script>();
		// Only the peer that owns this view registers itself as the local player with the
		// server-events script.
		if (myNetworkView.isMine)
			{
			SERVERManagement_Script.myPlayerScript = this;
			}
		MESSAGEManagementScript = GameManagement_Object.GetComponent<_NetworkMessagesScript>();
		GAMEManagement_Script = GameManagement_Object.GetComponent<_globalGameSetup>();
		tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
		WEAPONSManagerScript = GAMEManagement_Script.WEAPONManagement_Script;
		// The game mode is looked up by index, so currentGameMode must be a valid index into
		// gameModeArray.
		hostedGameMode = GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode];
		MODESManagementScript = GAMEManagement_Script.MODESManagementScript;
		NETManagement_Script = GAMEManagement_Script.NETManagement_Script;
		PICKUPSManagementScript = GAMEManagement_Script.PICKUPSManagementScript;
		OBJECTSManagerScript = GAMEManagement_Script.OBJECTSManagerScript;
		ABILITYManagement_Script = GetComponent<AbilityCore>();
		ABILITYManagement_Script.PLAYERObject_Script = this;
		ABILITYManagement_Script.GAMEManagement_Script = GAMEManagement_Script;
		GAME_isDEDICATED = GAMEManagement_Script.GAME_isDEDICATED;
		// A dedicated server has no listener, so the audio helper is removed.
		if (GAME_isDEDICATED)
			{
			Destroy(AUDIOManagement_Script); 
			}
	}

	/// <summary>
	/// Moves the crosshair target onto the player's own position.
	/// </summary>
	public void resetCrosshairPosition(float distance)
	{
		targetDirTrans.position = transform.position;
	}

	void OnGameDataReceived(_globalGameSetup GAMEManager)
	{
	}
	
	/// <summary>
	/// Copies the player-data name into the name shown on screen and renames the GameObject to
	/// match.
	/// </summary>
	void setup_localName()
	{
		PlayersName = SCRIPTplayerData.playerName;
		myGuiText = PlayersName;
		setPlayerGAMEOBJECTName();
	}
	
	/// <summary>
	/// Final stage of a respawn on every peer: stores the spawn position and health and starts the
	/// initialization process. Peers reach it through rpcGLOBAL_respawnPlayer.
	/// </summary>
	[RPC]
	public void getGlobalRespawn(Vector3 newSpawnPos, float newHealth)
	{
		nextRespawnPosition = newSpawnPos;
		nextRespawnHealth = newHealth;
		init_PlayerInitializationProcess();
	}
	
	/// <summary>
	/// Respawn entry point that gives the fixed 100 health; the server calls it directly and other
	/// peers receive it by RPC.
	/// </summary>
	[RPC]
	void rpcGLOBAL_respawnPlayer(Vector3 newSpawnPos)
	{
		getGlobalRespawn(newSpawnPos, 100.0f);
	}
	
	/// <summary>
	/// Server only. Asks the spawn manager for a position for the team, runs the respawn locally,
	/// then sends the same position to all other peers so every copy spawns at the same point.
	/// </summary>
	public void SERVER_respawnPlayer(int RequestedTeam)
	{
		Vector3 newSpawnPos = GAMEManagement_Script.SPAWNManagement_Script.GetSpawnPosNRot(RequestedTeam);
		rpcGLOBAL_respawnPlayer(newSpawnPos);
		networkView.RPC("rpcGLOBAL_respawnPlayer", RPCMode.Others, newSpawnPos);
	}
	
	/// <summary>
	/// Runs on the server, directly when hosting or by RPC from a client. It marks that the dead
	/// player asked to respawn, which the death section of Update waits for.
	/// </summary>
	[RPC]
	public void global_getRespawnKeyPress()
	{
		RespawnRequestSent = true;
	}
	
	/// <summary>
	/// A respawn that arrives while the game is still in the lobby state destroys this player
	/// object instead of spawning it.
	/// </summary>
	public void init_PlayerInitializationProcess()
	{
		if (GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Lobby)
			{
			Destroy(this.gameObject);
			return;
			}
		StartCoroutine(initializePlayerDefaults());
	}
	
	/// <summary>
	/// Spawn setup coroutine. It yields once per frame until Start has run, builds the avatar on
	/// first spawn or after a team change, then resets all per-life state and places the body at
	/// the spawn point.
	/// </summary>
	IEnumerator initializePlayerDefaults()
	{
		while(!StartFunctionRAN)
			{
			yield return null;
			}
		
		// The avatar, its animations, colour, abilities and equipment are built only once; later
		// respawns reuse them.
		if (!avatarCreated)
			{
			ability_Initialize();
			equipment_Initialize();
			createAnimEnt();
			pl_setupPlayerColor();
			
			if (myNetworkView.isMine)
				{
				GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_playing;
				}
			}
		
		// Team change: the new team gets a different armour model, so the avatar is rebuilt with
		// the new team's prefab before the per-life reset.
		if (teamChanged_newTeam != -1)
			{
			SCRIPTplayerData.playerTeam = teamChanged_newTeam;
			playerTeam = teamChanged_newTeam;
			// The new armour gets a new weapon system from the prefab; the old avatar, its weapon system and camera go.
			if (myNetworkView.isMine) {Destroy(weaponSysScript.CameraHelper);}
			DestroyImmediate(AnimEnt);
			// createAnimEnt replaces plRight_Weapon with the instance it creates, so the field is
			// set back to the prefab's weapon reference before it is instantiated again.
			plRight_Weapon = GAMEManagement_Script.SPAWNManagement_Script.playerPrefab.GetComponent<PlayerScript_main>().plRight_Weapon;
			// Cleared so that the rebuilt avatar doesn't add its renderers to lists that still
			// hold the destroyed avatar's.
			playerRendererList.Clear(); pl_crrnt_RendererList.Clear();
			createAnimEnt();
			pl_setupPlayerColor();
			teamChanged_newTeam = -1;
			}
		
		avatarCreated = true;
		
		if (myNetworkView.isMine)
			{
			weaponSysScript.currentCamTargetDist = weaponSysScript.CameraDefaultDist;
			}
		playerCurrentOnscreenMessage = string.Empty;
		playersRespawnTime = GAMEManagement_Script.MATCH_RespawnTime;
		setup_localName();
		// deathBolt_ID equal to the player's own view ID means an ordinary death;
		// GLOBAL_doLocalDeath spawns a bolted ragdoll only when another ID has been stored here.
		deathBolt_ID = networkView.viewID;
		this.AnimEventScript.PICKUPSManagementScript = PICKUPSManagementScript;
		ScoreInLead = false;
		killsThisLife = 0;
		lastKillTime = 0.0f;
		lastKillMedal = -1;
		vehicleKillsThisLife = 0;
		trollKillsThisLife = 0;
		playerHasObjective = false;
		playerObjectiveHoldTime = 0.0f;
		playerTimeInHill = 0.0f;
		isRespawning = false;
		playerAbilityBoosting = false;
		myEMPTime = 0;
		playerInVehicle_seat = 0;
		if (weaponSysScript != null)
			{
			// The loop runs up to numOfWeaps inclusive, so weapArray needs at least numOfWeaps + 1
			// entries. Every slot starts empty and unowned before the loadout is given.
			for(int weapIndexer = 0 ; weapIndexer < weaponSysScript.numOfWeaps + 1 ; weapIndexer ++)
				{
				weaponSysScript.weapArray[weapIndexer].inclipAmmo = 0;
				weaponSysScript.weapArray[weapIndexer].carriedAmmo = 0;
				weaponSysScript.weapArray[weapIndexer].Owned = false;
				}
			// Only the server and the owner set up the loadout; other peers learn currentWeapon
			// from rpc_updateEquipment_Global.
			if (Network.isServer || myNetworkView.isMine)
				{
				currentWeapon = GAMEManagement_Script.currentStartWeap;
				weaponSysScript.weapArray[currentWeapon].inclipAmmo = WEAPONSManagerScript.weapArray[currentWeapon].weapClipSize;
				weaponSysScript.weapArray[currentWeapon].carriedAmmo = WEAPONSManagerScript.weapArray[currentWeapon].weapMaxCarriedAmmo;
				weaponSysScript.weapArray[currentWeapon].Owned = true;
				secondaryWeapon = GAMEManagement_Script.currentSecondaryWeap;
				// The secondary weapon gets a full clip but keeps the carried ammo of zero set by
				// the loop above, while the primary gets both.
				weaponSysScript.weapArray[GAMEManagement_Script.currentSecondaryWeap].inclipAmmo = WEAPONSManagerScript.weapArray[GAMEManagement_Script.currentSecondaryWeap].weapClipSize;
				weaponSysScript.weapArray[GAMEManagement_Script.currentSecondaryWeap].Owned = true;
				currentUpperBody_AnimState = weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState;
				// Setting both to -1 makes the animation code see a change on the next Update and
				// play the weapon's hold pose again.
				previousUpperBody_AnimState = -1;
				stampUpperBody_AnimState = -1;
				}
			}
		
		// hide_ThisPlayer destroys the accessory at death, so each respawn creates it again.
		if (pl_EquippedAccessory == null)
			{
			createAccessory();
			}
		
		plRigidbody.position = nextRespawnPosition;
		// Health is authoritative on the server; clients get the new value when Update's health
		// sync sends rpc_updateHealth_Global.
		if (Network.isServer)
			{
			playerHealth = nextRespawnHealth;
			}
		isRespawning = false;
		// Cleared so a later death needs a new key press before the server respawns this player.
		RespawnRequestSent = false;
		rigidbody.isKinematic = false;
		collider.enabled = true;	
		SCRIPTplayerData.spectatorAvatar = transform;
		weaponSysScript.spectatedPlayer = SCRIPTplayerData;
		if (networkView.isMine)
			{
			// Tells every GameObject in the scene that the local player exists (see
			// broadcastMyPlayersExistenceToGOs).
			broadcastMyPlayersExistenceToGOs();
			}
		unhide_ThisPlayer();
		// Gravity is turned on here only for the owner on a non-dedicated server, that is, the
		// host's own player.
		if (Network.isServer && !GAMEManagement_Script.GAME_isDEDICATED && myNetworkView.isMine)
			{
			plRigidbody.useGravity = true;
			}
		if (myNetworkView.isMine && !GAMEManagement_Script.Game_isBOOTCAMP)
			{
			MODESManagementScript.doMatchModeAnnoucement(playerTeam, GAMEManagement_Script.currentGameMode);
			}
		
		GAMEManagement_Script.disableMouse();
		if (GAMEManagement_Script.GAME_isCOOP)
			{
			disableCoopMenu();
			}		
	}

	/// <summary>
	/// Instantiates the accessory model chosen by the player's accessoryType and hands this player
	/// to every accessoryManager under it. A null slot in the accessory array means no accessory.
	/// </summary>
	void createAccessory()
	{
		if (GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType] != null)
			{
			pl_EquippedAccessory = Instantiate(GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType],transform.position,Quaternion.identity) as GameObject;
			accessoryManager[] AccessoryScriptArr = pl_EquippedAccessory.GetComponentsInChildren<accessoryManager>();
			foreach (accessoryManager Script in AccessoryScriptArr)
				{
				Script.init(this);
				}
			}
	}
	
	/// <summary>
	/// Receives a player's name; askName sends it to the peer that asked only.
	/// </summary>
	[RPC]
	void setName(string name)
	{
		thisName = name;
	}
	
	[RPC]
	void askName(NetworkPlayer asker)
	{
		networkView.RPC("setName", asker, thisName);
	}
	
	void OnNetworkInstantiate (NetworkMessageInfo msg) 
	{
		
	}
	
	/// <summary>
	/// Creates the objects this player needs before spawning: the radar for the owner in non-pure
	/// matches, a radar blip, the crosshair target for the owner and a movement target for
	/// everyone. The owner also sends its initial data to the server.
	/// </summary>
	void Start()
	{
		if (networkView.isMine)
			{
			MATCH_GameModeAnnoucementTime = 1.0f;
			if (!hostedGameMode.pureMatch)
				{
				// The prefab field is overwritten with its clone, so from here RADARObject refers
				// to this player's radar.
				RADARObject = Instantiate(RADARObject,RADARObject.transform.position,RADARObject.transform.rotation) as GameObject;
				RADARScript = RADARObject.GetComponentInChildren<radarCameraScript>();
				RADARScript.radarOwner = this;
				}
			else
				{
				RADARObject = null;
				}
			}
		else
			{
			RADARObject = null;
			}
		// Removes this object's own renderer; the visible body is the separately instantiated
		// AnimEnt.
		Destroy(renderer);
		gameRadarBlip = Instantiate(gameRadarBlip,transform.position,transform.rotation) as GameObject;
		// In coop the blip stays visible; elsewhere LateUpdate hides it once gameRadarOnTime runs
		// out.
		if (GAMEManagement_Script.GAME_isCOOP)
			{
			gameRadarBlip.renderer.enabled = true;
			}
		if (networkView.isMine)
			{
			gameObject.layer = 8;
			targetDir = Instantiate(targetDir,transform.position,transform.rotation) as GameObject;
			targetDirTrans = targetDir.transform;
			// The owner sends position updates rather than interpolating; unhide_ThisPlayer turns
			// the flag on once the avatar shows.
			interpolation_isEnabled = false;
			}
		// The owner's rigidbody is simulated locally and smoothed between physics steps; remote
		// copies use extrapolation.
		if (networkView.isMine)
			{
			rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		else
			{
			rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
			}
		targetPos = Instantiate(targetPos,transform.position,transform.rotation) as GameObject;
		targetPosTrans = targetPos.transform;
		// Parented to the player so it moves with it; FixedUpdate puts it ahead along the movement
		// direction, and Update reads it to choose the leg animation.
		targetPosTrans.parent = transform;
		if (networkView.isMine)
			{
			GAMEManagement_Script.SPAWNManagement_Script.cl_SendInitialDataToServer(networkView.viewID);
			}
		StartFunctionRAN = true;
	}

	/// <summary>
	/// Builds the armour avatar for the current ability and team, finds the bones and helper
	/// objects it needs by name, sets up animations and the weapon system, and leaves the avatar
	/// hidden.
	/// </summary>
	private void createAnimEnt()
	{
		// The armour index starts at the ability type. In team games team 1 adds 4 and switches to
		// ragdoll type 1; in free-for-all the faction type is added; in coop it stays as is. For
		// example ability 2 on team 1 uses armour 6.
		FactionArmorType = SCRIPTplayerData.abilityType;
		if (!GAMEManagement_Script.GAME_isCOOP)
			{
			if (hostedGameMode.teamGame)
				{
				if (playerTeam == 1)
					{
					FactionArmorType += 4;
					myRagdollType = 1;
					}
				}
			else
				{
				FactionArmorType += SCRIPTplayerData.factionType;
				}		
			}
		AnimEnt = Instantiate(GAMEManagement_Script.PICKUPSManagementScript.abilityArmors[FactionArmorType]
							 ,plTrans.position
							 ,plTrans.rotation) as GameObject;
		if (networkView.isMine)
			{
			// The owner's avatar keeps animating when off-screen, so its bones still exist in the
			// pose that LateUpdate aims from.
			AnimEnt.animation.cullingType = AnimationCullingType.AlwaysAnimate;
			}
		AnimEnt.transform.parent = plTrans;
		this.AnimEventScript = AnimEnt.GetComponent<AnimEventScript>();
		this.AnimEventScript.GAMEManagement_Script = GAMEManagement_Script;
		// Scans every child transform by exact name. A bone with a different name leaves its field
		// unset, and the code that uses that field later fails.
		Transform[] T = GetComponentsInChildren<Transform>();
		foreach (Transform tf in T)
			{
			if (tf.name == "healthBar")
				{
				Destroy(tf.gameObject);
				}
			// The crosshair collider is removed only on the owning peer; remote players keep
			// theirs.
			if (networkView.isMine && tf.name == "CrosshairCollider")
				{
				Destroy(tf.gameObject);
				}
			if (tf.name == "head")
				{
				pl_headTrans = tf;
				}
			if (tf.name == "spine2")
				{
				plSpineMain = tf;
				}
			if (tf.name == "BaseModel")
				{
				pl_AvatarRenderer = tf.renderer;
				}
			if (tf.name == "R_palm")
				{
				plRight_hand = tf;
				}
			if (tf.name == "L_hand")
				{
				plLeft_hand = tf;
				}
			if (tf.name == "R_ankle")
				{
				plRight_foot = tf;
				}
			if (tf.name == "L_ankle")
				{
				plLeft_foot = tf;
				}
			if (tf.name == "spine1")
				{
				upperBodyAnimsTransform = tf;
				}
			if (tf.name == "FullBody_Ctrl")
				{
				lowerBodyAnimsTransform = tf;
				}
			if (tf.name == "objectiveHoldPoint")
				{
				plObjectiveHolder = tf;
				}
			if (tf.name == "flameBurn")
				{
				myVFX_burn = tf.particleSystem;
				GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, false);
				}
			if (tf.name == "empElec")
				{
				myVFX_shock = tf.particleSystem;
				myVFX_shock.enableEmission = false;
				}
			// Accessory-tagged parts are stored together with their original materials, alongside
			// the current-renderer list.
			if (tf.tag == "accessory")
				{
				playerRendererList.Add(new CS_pl_defRenderers(tf,tf.renderer.materials));
				pl_crrnt_RendererList.Add(tf.renderer);
				}
			}
		// Must run after the scan, since the clips are masked to the spine1 and FullBody_Ctrl
		// bones found above.
		initializePlayerAnimations();
		plTrans.rotation = Quaternion.identity;

		// The prefab reference is replaced by the instance, which is why a team change puts the
		// prefab back first.
		plRight_Weapon = Instantiate(plRight_Weapon
									,plRight_hand.position
									,plRight_hand.rotation) as GameObject;
		plRight_Weapon.transform.parent = plRight_hand;
		weaponSysScript = plRight_Weapon.GetComponent<weaponCore>();
		weaponSysScript.ownerTargetTrans = targetDirTrans;
		this.AnimEventScript.enabled = true;
		// Uses anm_ItemToss.length, so initializePlayerAnimations must already have run.
		this.AnimEventScript.init(SCRIPTplayerData.equipmentType,plLeft_hand, anm_ItemToss.length);
		playerRendererList.Add(new CS_pl_defRenderers(pl_AvatarRenderer.transform,pl_AvatarRenderer.materials));
		pl_crrnt_RendererList.Add(pl_AvatarRenderer);
		if (networkView.isMine)
			{   
			CAMERAManagement_Script = weaponSysScript.CameraHelper.GetComponent<cam_CameraDynamics>();
			CAMERAManagement_Script.camTarget = plTrans;
			CAMERAManagement_Script.camOwner = this.gameObject;
			}										
		// The new avatar starts hidden and without physics; the rest of initializePlayerDefaults
		// shows it again once it is placed.
		hide_ThisPlayer();
	}
	
	/// <summary>
	/// Sets up every clip on AnimEnt with its layer, speed, blend and wrap mode. Layers keep the
	/// parts apart: 0 for leg locomotion, 2 for weapon hold poses, 3 for recoil and bow, 4 for
	/// sprint and hit, 5 for melee and reload, 6 and 1 for bikes, and 10 for item toss and flag
	/// melee. Higher layers take priority over lower ones.
	/// </summary>
	void initializePlayerAnimations()
	{
		anm_PistolHold = AnimEnt.animation["SmlEquip"];
		// The mixing transform limits the hold pose to spine1 and the bones under it, so the legs
		// stay free for the locomotion layer.
		anm_PistolHold.AddMixingTransform(upperBodyAnimsTransform);
		anm_PistolHold.speed = 2.5f;
		anm_PistolHold.layer = 2;
		anm_PistolHold.blendMode = AnimationBlendMode.Blend;
		anm_PistolHold.wrapMode = WrapMode.ClampForever;
		
		anm_RifleHold = AnimEnt.animation["MedEquip"];
		anm_RifleHold.AddMixingTransform(upperBodyAnimsTransform);
		anm_RifleHold.speed = 2.0f;
		anm_RifleHold.layer = 2;
		anm_RifleHold.blendMode = AnimationBlendMode.Blend;
		anm_RifleHold.wrapMode = WrapMode.ClampForever;
		
		anm_HeavyHold = AnimEnt.animation["LrgEquip"];
		anm_HeavyHold.AddMixingTransform(upperBodyAnimsTransform);
		anm_HeavyHold.speed = 1.5f;
		anm_HeavyHold.layer = 2;
		anm_HeavyHold.blendMode = AnimationBlendMode.Blend;
		anm_HeavyHold.wrapMode = WrapMode.ClampForever;
		
		anm_SwordHold = AnimEnt.animation["SwrdEquip"];
		anm_SwordHold.AddMixingTransform(upperBodyAnimsTransform);
		anm_SwordHold.speed = 1.5f;
		anm_SwordHold.layer = 2;
		anm_SwordHold.blendMode = AnimationBlendMode.Blend;
		anm_SwordHold.wrapMode = WrapMode.ClampForever;
		
		anm_BowHold = AnimEnt.animation["BowEquip"];
		anm_BowHold.AddMixingTransform(upperBodyAnimsTransform);
		anm_BowHold.speed = 0.75f;
		anm_BowHold.layer = 2;
		anm_BowHold.blendMode = AnimationBlendMode.Blend;
		anm_BowHold.wrapMode = WrapMode.ClampForever;		
		
		anm_SmlRecoil = AnimEnt.animation["SmlShot"];
		anm_SmlRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_SmlRecoil.speed = 0.4f;
		anm_SmlRecoil.layer = 3;
		anm_SmlRecoil.time = 0;
		anm_SmlRecoil.blendMode = AnimationBlendMode.Blend;
		anm_SmlRecoil.wrapMode = WrapMode.Once;
		
		anm_MedRecoil = AnimEnt.animation["MedShot"];
		anm_MedRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_MedRecoil.speed = 0.3f;
		anm_MedRecoil.layer = 3;
		anm_MedRecoil.time = 0;
		anm_MedRecoil.blendMode = AnimationBlendMode.Blend;
		anm_MedRecoil.wrapMode = WrapMode.Once;
		
		anm_ShotgunRecoil = AnimEnt.animation["ShotgunShot"];
		anm_ShotgunRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_ShotgunRecoil.speed = 0.4f;
		anm_ShotgunRecoil.layer = 3;
		anm_ShotgunRecoil.time = 0;
		anm_ShotgunRecoil.blendMode = AnimationBlendMode.Blend;
		anm_ShotgunRecoil.wrapMode = WrapMode.Once;

		anm_SniperRecoil = AnimEnt.animation["SniperShot"];
		anm_SniperRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_SniperRecoil.speed = 0.4f;
		anm_SniperRecoil.layer = 3;
		anm_SniperRecoil.time = 0;
		anm_SniperRecoil.blendMode = AnimationBlendMode.Blend;
		anm_SniperRecoil.wrapMode = WrapMode.Once;
		
		anm_SwordSlash = AnimEnt.animation["SwrdMelee"];
		anm_SwordSlash.AddMixingTransform(upperBodyAnimsTransform);
		anm_SwordSlash.speed = 0.5f;
		anm_SwordSlash.layer = 5;
		anm_SwordSlash.time = 0;
		anm_SwordSlash.blendMode = AnimationBlendMode.Blend;
		anm_SwordSlash.wrapMode = WrapMode.Once;

		anm_BowPull = AnimEnt.animation["BowPull"];
		anm_BowPull.AddMixingTransform(upperBodyAnimsTransform);
		// With speed 0 the bow pull does not play on its own; only setting its time moves the
		// pose. Its length is kept in bowPullAnimLength.
		anm_BowPull.speed = 0.0f;
		anm_BowPull.layer = 3;
		anm_BowPull.blendMode = AnimationBlendMode.Blend;
		bowPullAnimLength = anm_BowPull.length;
		
		anm_BowShot = AnimEnt.animation["BowShot"];
		anm_BowShot.AddMixingTransform(upperBodyAnimsTransform);
		anm_BowShot.speed = 1.5f;
		anm_BowShot.layer = 3;
		anm_BowShot.blendMode = AnimationBlendMode.Blend;
		
		anm_PistolMelee = AnimEnt.animation["SmlMelee"];
		anm_PistolMelee.AddMixingTransform(upperBodyAnimsTransform);
		anm_PistolMelee.speed = 0.5f;
		anm_PistolMelee.layer = 5;
		anm_PistolMelee.time = 0;
		anm_PistolMelee.blendMode = AnimationBlendMode.Blend;
		anm_PistolMelee.wrapMode = WrapMode.Once;
		
		anm_RifleMelee = AnimEnt.animation["MedMelee"];
		anm_RifleMelee.AddMixingTransform(upperBodyAnimsTransform);
		anm_RifleMelee.speed = 0.5f;
		anm_RifleMelee.layer = 5;
		anm_RifleMelee.time = 0;
		anm_RifleMelee.blendMode = AnimationBlendMode.Blend;
		anm_RifleMelee.wrapMode = WrapMode.Once;
		
		// The toss clip's name comes from the equipped item, so equipment_Initialize must run
		// first, as initializePlayerDefaults does.
		anm_ItemToss = AnimEnt.animation[equipmentArray[0].animName];
		anm_ItemToss.AddMixingTransform(upperBodyAnimsTransform);
		anm_ItemToss.speed = 1f;
		anm_ItemToss.layer = 10;
		anm_ItemToss.time = 0;
		anm_ItemToss.blendMode = AnimationBlendMode.Blend;
		anm_ItemToss.wrapMode = WrapMode.Once;

		anm_FlagMelee = AnimEnt.animation["FlagMelee"];
		anm_FlagMelee.AddMixingTransform(upperBodyAnimsTransform);
		anm_FlagMelee.speed = 0.5f;
		anm_FlagMelee.layer = 10;
		anm_FlagMelee.time = 0;
		anm_FlagMelee.blendMode = AnimationBlendMode.Blend;
		anm_FlagMelee.wrapMode = WrapMode.Once;
		
		// A general reload clip; remote_doReloadAnim replaces anm_Reload with the current weapon's
		// own reload clip.
		anm_Reload = AnimEnt.animation["SmlReload"];
		anm_Reload.AddMixingTransform(upperBodyAnimsTransform);
		anm_Reload.layer = 5;
		anm_Reload.time = 0;
		anm_Reload.blendMode = AnimationBlendMode.Blend;
		anm_Reload.wrapMode = WrapMode.Once;

		anm_Sprint = AnimEnt.animation["SmlSprint"];
		// Sprint mixes from the avatar root, so it covers the whole body rather than just the
		// upper half.
		anm_Sprint.AddMixingTransform(AnimEnt.transform);
		anm_Sprint.speed = 2f;
		anm_Sprint.layer = 4;
		anm_Sprint.time = 0;
		anm_Sprint.blendMode = AnimationBlendMode.Blend;
		anm_Sprint.wrapMode = WrapMode.Loop;
		
		// Not every armour has a SpeedSlide clip; if the clip is missing, anm_SpeedBoost keeps its
		// earlier value.
		if (AnimEnt.animation["SpeedSlide"] != null)
			{
			anm_SpeedBoost = AnimEnt.animation["SpeedSlide"];
			anm_SpeedBoost.AddMixingTransform(AnimEnt.transform);
			anm_SpeedBoost.speed = 1f;
			anm_SpeedBoost.layer = 1;
			anm_SpeedBoost.time = 0;
			anm_SpeedBoost.blendMode = AnimationBlendMode.Blend;
			anm_SpeedBoost.wrapMode = WrapMode.Once;
			}
		
		anm_TakeDmg =  AnimEnt.animation["gotHit"];
		anm_TakeDmg.AddMixingTransform(AnimEnt.transform);
		anm_TakeDmg.speed = 1f;
		anm_TakeDmg.layer = 4;
		anm_TakeDmg.time = 0;
		// Additive blending lays the hit flinch over whatever is playing instead of replacing it.
		anm_TakeDmg.blendMode = AnimationBlendMode.Additive;
		anm_Stand = AnimEnt.animation["Stand"];
		anm_Stand.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Stand.speed = 0.5f;
		anm_Stand.layer = 0;
		anm_Stand.time = 0;
		anm_Stand.wrapMode = WrapMode.PingPong;
		
		anm_Jump = AnimEnt.animation["Jump"];
		anm_Jump.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Jump.speed = 1f;
		anm_Jump.layer = 0;
		anm_Jump.time = 0;
		anm_Jump.wrapMode = WrapMode.PingPong;
		
		anm_Frun = AnimEnt.animation["Frun"];
		anm_Frun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Frun.speed = 1f;
		anm_Frun.layer = 0;
		anm_Frun.time = 0;
		anm_Frun.wrapMode = WrapMode.Loop;
		
		// The diagonal runs get no fixed speed here; handleAnimStates_MainBody sets their speed
		// each time, negative for the mirrored backward diagonals.
		anm_FRrun = AnimEnt.animation["FRrun"];
		anm_FRrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_FRrun.layer = 0;
		anm_FRrun.time = 0;
		anm_FRrun.wrapMode = WrapMode.Loop;
		
		anm_FLrun = AnimEnt.animation["FLrun"];
		anm_FLrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_FLrun.layer = 0;
		anm_FLrun.time = 0;
		anm_FLrun.wrapMode = WrapMode.Loop;

		anm_Rrun = AnimEnt.animation["Strafe"];
		anm_Rrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Rrun.speed = 1f;
		anm_Rrun.layer = 0;
		anm_Rrun.time = 0;
		anm_Rrun.wrapMode = WrapMode.Loop;
		
		anm_bikeDrive = AnimEnt.animation["bikeDrive"];
		anm_bikeDrive.AddMixingTransform(AnimEnt.transform);
		anm_bikeDrive.speed = 0.7f;
		anm_bikeDrive.layer = 6;
		anm_bikeDrive.time = 0;
		anm_bikeDrive.blendMode = AnimationBlendMode.Blend;
		anm_bikeDrive.wrapMode = WrapMode.ClampForever;

		anm_bikeRide = AnimEnt.animation["bikeRide"];
		anm_bikeRide.AddMixingTransform(AnimEnt.transform);
		anm_bikeRide.speed = 0.6f;
		anm_bikeRide.layer = 1;
		anm_bikeRide.time = 0;
		anm_bikeRide.blendMode = AnimationBlendMode.Blend;
		anm_bikeRide.wrapMode = WrapMode.ClampForever;
		
		anm_bikeJack = AnimEnt.animation["bikeJack"];
		anm_bikeJack.AddMixingTransform(AnimEnt.transform);
		anm_bikeJack.speed = 0.6f;
		anm_bikeJack.layer = 1;
		anm_bikeJack.time = 0;
		anm_bikeJack.blendMode = AnimationBlendMode.Blend;
		anm_bikeJack.wrapMode = WrapMode.ClampForever;
	}
	
	/// <summary>
	/// Runs after the animation update, so spine rotations set here override the animated pose for
	/// this frame. The owner aims the spine and then sends its state; remote copies rotate the
	/// spine from the received look direction. It also keeps the radar and blip on the player.
	/// </summary>
	void LateUpdate ()
	{
		if (AnimEnt != null)
			{
			if (this.networkView.isMine)
				{
				if (this.playerInVehicle_seat == 0)
					{
					// Aims from the head toward the crosshair target, but not when they are within
					// 0.1 units, where the direction would be unstable; targetRot then keeps its
					// previous value.
					if (Vector3.Distance(targetDirTrans.position,pl_headTrans.position) > 0.1f)
						{
						targetRot = Quaternion.LookRotation(targetDirTrans.position - pl_headTrans.position);
						}
					// While sprinting the look follows the body's facing instead of the crosshair.
					if (isSprinting)
						{
						targetRot = plTrans.rotation;
						}
					pl_lookDirection.eulerAngles = new Vector3(targetRot.eulerAngles.x + 1f,base.transform.eulerAngles.y,0);
					
					// The spine tilt wanted is the spine's animated z angle minus the look pitch.
					// If the change is more than 180 degrees, the current value is moved by 360 so
					// the lerp takes the short way round. For example, current 350 and target 10
					// give a change of -340, so current becomes -10 and the lerp goes from -10 up
					// to 10.
					float targetSpineTilt = plSpineMain.eulerAngles.z - pl_lookDirection.eulerAngles.x;
					float deltaSpineTilt = targetSpineTilt - currentSpineTilt;
					if (deltaSpineTilt > 180f)
						{
						currentSpineTilt += 360f;
						}
					if (deltaSpineTilt < -180f)
						{
						currentSpineTilt -= 360f;
						}
					// Closes about ten times the remaining gap per second, so the spine eases
					// toward the aim instead of snapping.
					currentSpineTilt = Mathf.Lerp (currentSpineTilt,targetSpineTilt,Time.deltaTime * 10f);
					spineRotation.eulerAngles = new Vector3(plSpineMain.eulerAngles.x,plSpineMain.eulerAngles.y, currentSpineTilt);
					plSpineMain.rotation = spineRotation;
					
					}
				// Passenger seat 2: the spine is turned from the aim direction relative to the
				// parent vehicle's yaw, less the fixed offset.
				if (this.playerInVehicle_seat == 2)
					{
					targetRot = Quaternion.LookRotation(targetDirTrans.position - this.transform.position);
					pl_lookDirection.eulerAngles = new Vector3(targetRot.eulerAngles.z ,targetRot.eulerAngles.y, -targetRot.eulerAngles.x);
					Quaternion tmpRot = Quaternion.identity;
					float targetSpineRot = -pl_lookDirection.eulerAngles.y - cyclePassengerAimlookOFFSET + plTrans.parent.eulerAngles.y;
					tmpRot.eulerAngles = new Vector3(targetSpineRot,0,-pl_lookDirection.eulerAngles.x);
					plSpineMain.Rotate(tmpRot.eulerAngles);
					}
				// Seat 5 only records a look direction opposite to the vehicle's yaw, for sending
				// to other peers.
				if (this.playerInVehicle_seat == 5)
					{
					pl_lookDirection.eulerAngles = new Vector3(0,- plTrans.parent.eulerAngles.y,0);
					}
				if (this.networkView.isMine)
					{
					// Sending from LateUpdate picks up the animation and key states that Update
					// decided in this frame.
					synchronize_localStateData();
					}
				}
			else
				{
				// Remote copies add a roll from the received look pitch on top of the animated
				// pose on every frame.
				if (this.playerInVehicle_seat == 0)
					{
					Quaternion tmpRot = Quaternion.identity;
					tmpRot.eulerAngles = new Vector3(0,0,-pl_lookDirection.eulerAngles.x);
					plSpineMain.Rotate(tmpRot.eulerAngles);
					}
				if (this.playerInVehicle_seat == 2)
					{
					Quaternion tmpRot = Quaternion.identity;
					float targetSpineRot = -pl_lookDirection.eulerAngles.y - cyclePassengerAimlookOFFSET + plTrans.parent.eulerAngles.y;
					tmpRot.eulerAngles = new Vector3(targetSpineRot,0,-pl_lookDirection.eulerAngles.x);
					plSpineMain.Rotate(tmpRot.eulerAngles);
					}
				}
			if (RADARObject != null)
				{
				// The radar follows the player in x and z but keeps its own height.
				RADARObject.transform.position = new Vector3(plTrans.position.x,RADARObject.transform.position.y,plTrans.position.z);
				}
			if (!GAMEManagement_Script.GAME_isCOOP)
				{
				// Outside coop, the blip shows while gameRadarOnTime is above zero, counting down
				// at myBlipFadeTime per second.
				if (gameRadarOnTime > 0)
					{
					gameRadarOnTime -= myBlipFadeTime * Time.deltaTime;
					}
				else
					{
					gameRadarBlip.renderer.enabled = false;
					}
				}
			else
				{
				// In coop the blip follows the player at the fixed height of -201.
				gameRadarBlip.transform.position = new Vector3(plTrans.position.x,-201.0f,plTrans.position.z);
				}
			}
	}

	/// <summary>
	/// Physics step. It sphere-casts down for ground, and for the owner while playing, alive and on
	/// foot, it turns toward the crosshair, sorts out grounded and airborne state with jump and
	/// land sounds, turns keys into movement, and sets the rigidbody velocity.
	/// </summary>
	void FixedUpdate()
	{
		if ((playerHealth > 0 || avatarCreated))
			{
			// A 1.5-radius sphere is cast up to 100 units below the body against level geometry
			// only. The hit normal gives the ground slope, and the collider's name tells the
			// animation events which surface is underfoot.
			Physics.SphereCast(plTrans.position, 1.5f, -plTrans.up, out hit, 100.0f,levelOnlyCollisionMask);
			pl_groundSlope = hit.normal;
			if(hit.collider != null)
				{
				this.AnimEventScript.belowGroundSurface = hit.collider.name;
				}
			if (networkView.isMine
					&& (GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing)
						&& !isRespawning
							&& playerInVehicle_seat == 0)
				{
				MoveHORIZONTAL = 0;
				MoveVERTICAL = 0;
				float tmpGroundDist = hit.distance;
				// In third person the body turns only around y to face the crosshair target,
				// closing about 20 times the gap per second; in first-person mode the facing is
				// left to the camera.
				if (!weaponSysScript.doFPS)
					{
					if (Vector3.Distance(targetDirTrans.position,plTrans.position) > 0.1f)
						{
						targetRotation = Quaternion.LookRotation(targetDirTrans.position - plTrans.position);
						}
					plTrans.rotation = Quaternion.Slerp(plTrans.rotation,
														Quaternion.Euler(new Vector3(0,targetRotation.eulerAngles.y,0)),
														Time.deltaTime * 20);
					}
				// More than 1.5 units to the ground, or no hit at all, counts as airborne. Leaving
				// the ground while the distance grew by over 0.2 plays the jump sound, e.g. from
				// 0.9 to 2.0. Landing while the distance shrank by over 0.2 plays the fall sound.
				if (tmpGroundDist > 1.5f || hit.transform == null)
					{
					if (isGrounded == 1)
						{
						if (lastGroundDist - tmpGroundDist < -0.2f)
							{
							this.AnimEventScript.animEvent_doJumpSound();
							}
						}
					isGrounded = 0;
					}
				else
					{
					if (isGrounded == 0)
						{
						if (lastGroundDist - tmpGroundDist > 0.2f)
							{
							this.AnimEventScript.animEvent_doFallSound();
							}
						}
					isGrounded = 1;
					}
				lastGroundDist = tmpGroundDist;
				
				distanceToMovePos = Vector3.Distance(targetDirTrans.position,plTrans.position);
				#region assign key inputs
				if (!player_inMenu)
					{
					if (!weaponSysScript.doFPS)
					 	{
						// In third person, input uses fixed world axes (forward is -z, right is
						// -x) whatever the camera does; in first person it follows the main
						// camera, flattened onto the ground plane.
						screenMovementForward = -Vector3.forward;
						screenMovementRight = -Vector3.right;
					 	}
					else
					 	{
						screenMovementForward = Camera.mainCamera.transform.forward;
						screenMovementRight = Camera.mainCamera.transform.right;	
						
						screenMovementForward.y = 0;
						screenMovementRight.y = 0;
					 	}

					// Opposite keys don't cancel: right overrides left and down overrides up,
					// because the later test wins.
					if(Input.GetKey(PlayerConfiguration.KeyLEFT))
						{
						MoveHORIZONTAL = -1;
						}
					if(Input.GetKey(PlayerConfiguration.KeyRIGHT))
						{
						MoveHORIZONTAL = 1;
						}
					if (Input.GetKey(PlayerConfiguration.KeyUP))
						{
						MoveVERTICAL = 1;
						}
					if (Input.GetKey(PlayerConfiguration.KeyDOWN))
						{
						MoveVERTICAL = -1;
						}
					// Sprint forces forward movement. The speed is raised only when no objective
					// or canister is carried; otherwise movementSpeed keeps its last value. In
					// third person the sprint direction is straight toward the crosshair target on
					// the horizontal plane.
					if (Input.GetKey(PlayerConfiguration.KeySPRINT))
						{
						MoveVERTICAL = 1;
						if (!playerHasObjective && !playerHasCanister)
							{
							movementSpeed = sprintSpeed;
							}
						if (!weaponSysScript.doFPS)
					 		{ // Strafing Adjustments
							moveDirection = new Vector3(targetDirTrans.position.x,plTrans.position.y,targetDirTrans.position.z) - plTrans.position; 
					 		}
						else
						 	{
							moveDirection = (MoveVERTICAL * screenMovementForward);
						 	}
						}
					else
						{
						movementSpeed = walkSpeed;
						moveDirection = MoveHORIZONTAL * screenMovementRight + MoveVERTICAL * screenMovementForward;
						}
					}
				#endregion
				// On the ground the factor (1 × 0.5 + 0.5) is 1, so the velocity is the normalized
				// direction times walk speed 11 or sprint speed 17.
				if (isGrounded == 1)
					{
					moveDirection = moveDirection.normalized * movementSpeed * ((isGrounded * 0.5f) + 0.5f);	
					}
				else// Air Control 
					{
					// Air control: a force of AirControlForce in the key direction, plus a
					// downward term of pl_Gravity × step time; with a 0.02 s step that is -1800.
					moveDirection = MoveHORIZONTAL * screenMovementRight + MoveVERTICAL * screenMovementForward;
					moveDirection = moveDirection.normalized * AirControlForce;
					moveDirection.y = -pl_Gravity * Time.deltaTime;
					plRigidbody.AddForce(moveDirection);
					}

				if (!weaponSysScript.doFPS)
					{
					// The movement target is placed five times the movement vector ahead; Update's
					// leg-animation code reads its offset from the body.
					targetPosTrans.position = plTrans.position + moveDirection * 5;
					}
				
				// The vertical part is taken from the rigidbody so gravity and falling carry on;
				// only a jump replaces it.
				moveDirection.y = plRigidbody.velocity.y;	
				if (isGrounded == 1 && doJump)    
					{
					moveDirection.y = jumpHeight;
					doJump = false;
					}
				
				// While an outside force's grace time is running, and in the air or during an
				// ability boost, the velocity isn't overwritten, so knockback and boosts keep
				// their effect.
				if(canApplyUserMovement > 0)
					{
					canApplyUserMovement = canApplyUserMovement - Time.deltaTime;
					}
				else if (isGrounded == 1 && !playerAbilityBoosting)
					{
					plRigidbody.velocity = moveDirection;	
					}
				}
			}
	}
	
	/// <summary>
	/// Sends OnMyPlayerInitialized to every GameObject in the scene. DontRequireReceiver lets
	/// objects without that method ignore it, and the cost grows with the number of objects.
	/// </summary>
	private void broadcastMyPlayersExistenceToGOs()
	{
		GameObject[] objectListWithScripts = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject OBJ in objectListWithScripts)
			{
			OBJ.SendMessage("OnMyPlayerInitialized",this,SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// Server-side in coop deaths: every GameObject in the scene gets OnTargetDeath with this
	/// player's object.
	/// </summary>
	private void broadcastPlayersDeathToGOs()
	{
		GameObject[] objectListWithScripts = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject OBJ in objectListWithScripts)
			{
			OBJ.SendMessage("OnTargetDeath",this.gameObject,SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// Closes the coop menu: hides the mouse and gives input back to the player.
	/// </summary>
	private void disableCoopMenu()
	{
		GAMEManagement_Script.disableMouse();
		CoopMenu_Displayed = false;
		player_inMenu = false;
	}
	
	private void enableCoopMenu()
	{
		player_inMenu = true;
		GAMEManagement_Script.enableMouse();
		CoopMenu_Displayed = true;
	}
	
	/// <summary>
	/// Per-frame logic. It covers first spawn, status effects, server scoring, owner input,
	/// animation states, the crosshair and position sync, melee, equipment and reload timing,
	/// weapon switching, death and respawn, and health sync. Nearly all of it waits for
	/// DataInitializationRAN.
	/// </summary>
	void Update()
	{
		// Runs once, when Start has run and all player data has arrived. The server then sends the
		// first spawn, and the RespawnRequestSent guard keeps it from sending twice.
		if (StartFunctionRAN 
				&& ALL_PlayerDataReceived 
						&& !DataInitializationRAN)
			{
			if (Network.isServer && !RespawnRequestSent)
				{
				RespawnRequestSent = true;
				SERVER_respawnPlayer(playerTeam);
				}
			DataInitializationRAN = true;
			}
		if(DataInitializationRAN)
			{
			// A client whose avatar is still hidden while server-sent health is positive runs the
			// spawn setup again; once Start has run the coroutine completes on its first step and
			// shows the avatar.
			if (Network.isClient && !pl_AvatarRenderer.enabled && playerHealth > 0)
				{
				StartCoroutine(initializePlayerDefaults());
				}
			#region EMPexec
			// The EMP shock effect and its light are switched only when the state changes, not on
			// every frame.
			if (myEMPTime > 0)
				{
				myEMPTime -= Time.deltaTime;
				if(!myVFX_shock.enableEmission)
					{
					myVFX_shock.enableEmission = true;
					myVFX_shock.light.enabled = true;
					}
				}
			else
				{
				if(myVFX_shock.enableEmission)
					{
					myVFX_shock.enableEmission = false;
					myVFX_shock.light.enabled = false;
					}
				}
			#endregion
			#region KillsStrks2Rst
			if (Time.time > lastKillTime)
				{
				lastKillMedal = -1;
				}
			#endregion
			#region ServerObjectiveCap
			if (Network.isServer)
				{
				// Bomb Carrier on the server: a carrier scores one point per second during play
				// outside boot camp, and in team games the team scores too.
				if (playerHasObjective
						&& hostedGameMode.Type == "BCN" //Bomb Carrier
						&& !GAMEManagement_Script.Game_isBOOTCAMP
						&& GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing
						&& Time.time > playerObjectiveHoldTime)
					{
					if (hostedGameMode.teamGame)
						{
						SERVERManagement_Script.SERVER_updateTeamScoreGlobal(playerTeam,1);
						}
					SERVERManagement_Script.SERVER_updatePointsGlobal(myNetworkView.viewID,1);
					SERVERManagement_Script.doScoreAddition(this,hostedGameMode.expGain);
					playerObjectiveHoldTime = Time.time + 1.0f;
					}
				// King of the Hill on the server: standing in any objective trigger gives one
				// personal point per second; team score and experience are added only in team
				// games.
				if(interactableObjectiveScript != null
						&& Time.time > playerTimeInHill
							&& hostedGameMode.Type == "KOTH") //King of the Hill
					{
					if (hostedGameMode.teamGame)
						{
						SERVERManagement_Script.SERVER_updateTeamScoreGlobal(playerTeam,1);
						SERVERManagement_Script.doScoreAddition(this,hostedGameMode.expGain);
						}
					SERVERManagement_Script.SERVER_updatePointsGlobal(networkView.viewID,1);
					playerTimeInHill = Time.time + 1.0f;
					}
				}
			#endregion
			if (networkView.isMine)
				{
				#region objectiveDrop
				// Dropping a carried objective or canister needs the use key outside any trigger.
				// The 0.4 s UseKeyResetTime it sets also makes the interaction check below fail in
				// the same frame, so one press cannot both drop and interact.
				if ((playerHasObjective || playerHasCanister) 
						&& Input.GetKeyDown(PlayerConfiguration.KeyUSE)
							&& Time.time > UseKeyResetTime
								&& !playerIsInTrigger)
					{
					UseKeyResetTime = UseKeyDelay + Time.time;
					ext_CanisterDrop();
					}
				#endregion
				#region objectiveInteraction
				if (Input.GetKeyDown(PlayerConfiguration.KeyUSE) 
						&& playerHealth > 0
							&& interactableObjectiveScript != null
								&& Time.time > UseKeyResetTime)
					{
					UseKeyResetTime = UseKeyDelay + Time.time;
					interactWithObjective();
					}
				#endregion
				#region jumpKeyExec
				// Jump presses count only on the ground; FixedUpdate uses doJump up on its next
				// grounded step.
				if (Input.GetKeyDown(PlayerConfiguration.KeyJUMP)
						&& isGrounded == 1)
					{
					doJump = true;
					}
				#endregion
				#region abilityMngmt
				// Abilities are blocked while dead, under EMP, or carrying an objective or
				// canister.
				if ( playerHealth > 0 
						&& myEMPTime <= 0 
							&& !playerHasObjective
								&& !playerHasCanister)
					{
					handleAbilityUseage();
					}
				#endregion
				#region KeyInteractSearch
				if (playerHealth > 0 && interactableObjects.Count > 0)
					{
					doInteractablesSearch();
					}
				else
					{
					my_interactionMessage = string.Empty;
					}
				#endregion			
				#region GUIkeys
				// The shop key toggles the coop menu, but opens it only when no other menu has the
				// player.
				if (GAMEManagement_Script.GAME_isCOOP && Input.GetKeyDown(PlayerConfiguration.KeySHOP))
					{
					if (CoopMenu_Displayed)
						{
						disableCoopMenu();
						}
					else if (!player_inMenu)
						{
						enableCoopMenu();
						}
					}
				#endregion
				}
			if (!GAME_isDEDICATED && playerHealth > 0)
				{
				handleAnimStates_MainBody();
				}
			#region FireDamage
			// Burning: the effect starts once, and on the server the fire damage repeats every
			// fireDmgDelay seconds while the burn time counts down. When the burn time drops below
			// zero, the server tells other peers to stop burning.
			if (fireBurnTime > 0f)
				{
				if (!myVFX_burn.enableEmission)
					{
					GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, true);
					myVFX_burn.light.enabled = true;
					}
				if (Network.isServer)
					{
					if (Time.time > fireDmgTimer)
						{
						SERVERManagement_Script.SERVER_dealInstantDamage_player(fireDamageOwner,
																				myNetworkView.viewID,
																				fireCause,
																				fireBurnDamage);
						fireDmgTimer = Time.time + fireDmgDelay;
						}
					fireBurnTime -= Time.deltaTime;
					if (fireBurnTime < 0f)
						{
						myNetworkView.RPC("rpc_setBurnState_Global",RPCMode.Others,0);
						}
					}
				}
			else
				{
				if (myVFX_burn.enableEmission)
					{
					GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, false);
					myVFX_burn.light.enabled = false;
					}
				}
			#endregion
			#region RelaxCheck
			// Weapons may be used only when no toss, reload or melee clip is running, no menu is
			// open, the player is not in seat 1 and no canister is carried.
			if ( !anm_ItemToss.enabled 
					&& !anm_Reload.enabled
						&& !anm_PistolMelee.enabled 
							&& !anm_RifleMelee.enabled 
								&& !player_inMenu
									&& playerInVehicle_seat != 1
										&& !playerHasCanister)
				{
				canUseWeaps = true;
				}
			else
				{
				canUseWeaps = false;
				}
			// isSprinting follows whether the sprint clip is enabled, so LateUpdate's aim override
			// lasts through the sprint's wind-down.
			if (!anm_Sprint.enabled)
				{
				isSprinting = false;
				}
			else
				{
				isSprinting = true;
				}
			#endregion
			#region positionUpdate
			// While interpolation is on, the owner sends crosshair and body state every
			// position_UPDATERATE seconds, and remote copies move toward the buffered states
			// instead of simulating their own physics.
			if (interpolation_isEnabled && playerHealth >= 0)
				{
				if(networkView.isMine)
					{
					if (Time.time > position_UpdateTimeStamp)
					{
					networkView.RPC("global_getCrosshairPosition",
									RPCMode.Others,
									my_CrosshairPosition);
					networkView.RPC("global_PositionalUpdate",
									RPCMode.Others,
									plRigidbody.position,
									plRigidbody.velocity,
									plRigidbody.rotation,
									pl_lookDirection);
					position_UpdateTimeStamp = position_UPDATERATE + Time.time;
					}
					}
				else
					{
					interpolationUpdate();
					}
				}
			#endregion
			// Owner crosshair and controls, run only while playing and not respawning.
			if (networkView.isMine
					&& GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing
						&& !isRespawning)
				{
				if (!weaponSysScript.doFPS)
					{
					my_CrosshairPosition = targetDirTrans.position;
					}
				
				// The cursor position comes from PlayerConfiguration in screen pixels;
				// ScreenPointToRay turns it into a world ray from the main camera.
				Vector3 screenCenter = new Vector3(PlayerConfiguration.GAME_CursorPositionX,
													PlayerConfiguration.GAME_CursorPositionY,
													0.0f);
				ray = Camera.main.ScreenPointToRay(screenCenter);
				#region CrosshairTargeting
				if (!weaponSysScript.doFPS)
					{
					ray = Camera.main.ScreenPointToRay(screenCenter);
					Physics.Raycast(ray, out hit,10000f,CrosshairsOnlyCollisionMask);
					}
				else
					{
					Physics.Raycast(Camera.mainCamera.transform.position, Camera.mainCamera.transform.forward, out hit,10000f,CrosshairsOnlyCollisionMask);
					}
				// tmp_targetDist briefly holds the raw hit point here, before the leg-animation
				// code below reuses it as an offset vector.
				tmp_targetDist = hit.point;
				if(hit.collider != null)
					{
					targetDirTrans.eulerAngles = new Vector3(0,targetDirTrans.eulerAngles.y,targetDirTrans.eulerAngles.z);
					my_CrosshairPosition = hit.point;
					// In third person the aim point is raised by targetAboveGround unless the ray
					// hit a crosshairHitbox, so shots aim above the floor rather than into it.
					if (!weaponSysScript.doFPS && hit.collider.gameObject.tag != "crosshairHitbox")
						{
						my_CrosshairPosition[1] += targetAboveGround;				
						}
					}
				else if ( weaponSysScript.doFPS)
					{
					// In first person a miss aims at a point 10000 units straight ahead of the
					// camera.
					my_CrosshairPosition = Camera.mainCamera.transform.TransformPoint(0f,0f,10000f);
					}
				if (!player_inMenu)
					{
					if (!weaponSysScript.doFPS)
						{
						// In third person the target goes to the raw hit point without the height
						// offset; in first person it goes to the final aim point.
						targetDirTrans.position = tmp_targetDist;
						}
					else
						{
						targetDirTrans.position = my_CrosshairPosition;
						}
					}
				#endregion
				if (playerInVehicle_seat != 1)
					{
					#region ActionKeys
					if (Input.GetKey(PlayerConfiguration.KeyPRI))
						{
						PrimaryFire_KeyState = 1;
						}
					else
						{
						PrimaryFire_KeyState = 0;
						}
					if (Input.GetKey(PlayerConfiguration.KeySEC))
						{
						SecondaryFire_KeyState = 1;
						}
					else
						{
						SecondaryFire_KeyState = 0;
						}
					if (Input.GetKey(PlayerConfiguration.KeyUSE))
						{
						KeyState_ActionKey = 1;
						}
					else
						{
						KeyState_ActionKey = 0;
						}
					#endregion
					#region AimCamManagement
					// Holding the right mouse button with weapon index 3 puts the camera on the
					// crosshair target instead of the player.
					if (Input.GetMouseButton(1) && currentWeapon == 3)
						{
						CAMERAManagement_Script.camTarget = targetDirTrans;
						}
					else
						{
						CAMERAManagement_Script.camTarget = plTrans;
						}
					#endregion
					#region AnimStatesUpperBody
					// Chooses the upper-body state when no toss, reload or melee is running. For
					// each carry type the hold pose is set while its melee clip is at time 0, and
					// a melee key press switches to the matching melee state and forces an
					// immediate send to other peers.
					if ( !anm_ItemToss.enabled 
						  	&& !anm_Reload.enabled
						  		&& !anm_PistolMelee.enabled
									&& !anm_RifleMelee.enabled
										&& !player_inMenu
											&& (playerInVehicle_seat != 1) )
						{
						// A canister carrier uses the large-weapon pose and the medium melee
						// swing, whatever weapon is selected.
						if (playerHasCanister)
							{
							if (anm_RifleMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_LrgEquip;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
									&& anm_RifleMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_MedMelee;
								UpperBody_ForceSend = true;
								}
							}
						
						else if(weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState == anmStateUpper_SmlEquip)
							{
							if (anm_PistolMelee.time == 0 && anm_Reload.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_SmlEquip;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
								&& anm_PistolMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								UpperBody_ForceSend =true;
								}
							}
						else if(weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState == anmStateUpper_MedEquip)
							{
							if ( anm_RifleMelee.time == 0 && anm_Reload.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_MedEquip;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
								&& anm_RifleMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_MedMelee;
								UpperBody_ForceSend =true;
								}
							}
						else if(weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState == anmStateUpper_LrgEquip)
							{
							if (anm_RifleMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_LrgEquip;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
								&& anm_RifleMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_MedMelee;
								UpperBody_ForceSend =true;
								}
							}
						else if(weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState == anmStateUpper_SwrdIdle)
							{
							if (anm_SwordSlash.time == 0 && anm_PistolMelee.time == 0 && anm_SwordSlash.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_SwrdIdle;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
									&& anm_SwordSlash.time == 0 && anm_PistolMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								UpperBody_ForceSend =true;
								}
							}
						else if(weaponSysScript.weapArray[currentWeapon].WeapCarryAnimState == anmStateUpper_BowEquip)
							{
							if (anm_PistolMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_BowEquip;
								}
							if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) 
								&& anm_PistolMelee.time == 0)
								{
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								UpperBody_ForceSend =true;
								}
							}
						}
					// A carried flag has its own melee, which also stops any reload.
					if (currentUpperBody_AnimState == anmStateUpper_FlagEquip )
						{//flagEquip_Override
						if (Input.GetKeyDown(PlayerConfiguration.KeyMELEE) && anm_FlagMelee.time == 0)
							{
							stopReloading();
							currentUpperBody_AnimState = anmStateUpper_FlagMelee;
							UpperBody_ForceSend =true;
							}
						}
					// The equipment key starts the item toss unless a melee is running. A carried
					// canister is dropped on the same press.
					if (Input.GetKeyDown(PlayerConfiguration.KeyUSEEQUIP) && anm_ItemToss.time == 0 && char_EQUIPMENTTime <= 0)
						{
						if ( anm_PistolMelee.time == 0 && anm_RifleMelee.time == 0 && anm_FlagMelee.time == 0)
							{
							stopReloading();
							currentUpperBody_AnimState = anmStateUpper_ItemToss;
							UpperBody_ForceSend =true;
							}
						if (playerHasCanister)
							{
							ext_CanisterDrop();
							}
						}
					if(previousUpperBody_AnimState != currentUpperBody_AnimState)
						{
						previousUpperBody_AnimState = currentUpperBody_AnimState;
						}
					#endregion
					#region AnimStatesLowerBody			
					// Picks the leg animation from input in first person, or, in third person,
					// from the movement target's offset projected on the body's forward and right
					// axes. Sprint and airborne states override both.
					if (playerInVehicle_seat == 0 && !playerAbilityBoosting)
						{
						tmp_targetDist = targetPosTrans.position - plTrans.position;
						// For third-person walking straight ahead at speed 11, the offset is 55
						// units along forward and about 0 to the right, so the forward dot exceeds
						// 2 and the right dot is inside ±3, giving Frun.
						float plPosDot = Vector3.Dot(plTrans.forward,tmp_targetDist);
						float plPosDotRight = Vector3.Dot(plTrans.right,tmp_targetDist);
						if (isGrounded == 1)
							{// FPS SETUP
							if (!Input.GetKey(PlayerConfiguration.KeySPRINT))
								{
								if (weaponSysScript.doFPS)
									{
									if ( MoveHORIZONTAL != 0 || MoveVERTICAL != 0)
										{
										if (MoveVERTICAL > 0)
											{
											if (MoveHORIZONTAL == 0)
												{
												currentLowerBody_AnimState = anmStateLower_Frun;
												}
											if (MoveHORIZONTAL > 0)
												{
												currentLowerBody_AnimState = anmStateLower_FRrun;
												}
											if (MoveHORIZONTAL < 0)
												{
												currentLowerBody_AnimState = anmStateLower_FLrun;
												}
											}
										else if (MoveVERTICAL < 0)
											{
											// In first person, backward running straight uses the
											// stored movement-target offset, while the backward
											// diagonals follow the horizontal key.
											if (plPosDotRight > -3 && plPosDotRight < 3)
												{
												currentLowerBody_AnimState = anmStateLower_Brun;
												}
											if (MoveHORIZONTAL > 0)
												{
												currentLowerBody_AnimState = anmStateLower_BRrun;
												}
											if (MoveHORIZONTAL < 0)
												{
												currentLowerBody_AnimState = anmStateLower_BLrun;
												}
											}
								
										else if (MoveHORIZONTAL > 0 )
											{
											currentLowerBody_AnimState = anmStateLower_Rrun;
											}
										else
											{
											currentLowerBody_AnimState = anmStateLower_Lrun;
											}
										}
									else
										{
										currentLowerBody_AnimState = anmStateLower_Stand;	
										}
									}
								else// STRAFING
									{
									if ( MoveHORIZONTAL != 0 || MoveVERTICAL != 0)
										{
										if (plPosDot > 2)
											{
											if (plPosDotRight > -3 && plPosDotRight < 3)
												{
												currentLowerBody_AnimState = anmStateLower_Frun;
												}
											if (plPosDotRight > 3)
												{
												currentLowerBody_AnimState = anmStateLower_FRrun;
												}
											if (plPosDotRight < -3)
												{
												currentLowerBody_AnimState = anmStateLower_FLrun;
												}
											}
										// Forward dot within ±2 means sideways movement: the right
										// strafe if the right dot exceeds 1, otherwise the left
										// strafe.
										if (plPosDot < 2 && plPosDot > -2 )
											{
											if (plPosDotRight > 1)
												{
												currentLowerBody_AnimState = anmStateLower_Rrun;
												}
											else
												{
												currentLowerBody_AnimState = anmStateLower_Lrun;
												}
											}
										if (plPosDot < -2)
											{
											if (plPosDotRight > -3 && plPosDotRight < 3)
												{
												currentLowerBody_AnimState = anmStateLower_Brun;
												}
											if (plPosDotRight > 3)
												{
												currentLowerBody_AnimState = anmStateLower_BRrun;
												}
											if (plPosDotRight < -3)
												{
												currentLowerBody_AnimState = anmStateLower_BLrun;
												}
											}
										}
									else
										{
										currentLowerBody_AnimState = anmStateLower_Stand;
										}
									}
								}
							else
								{
								currentLowerBody_AnimState = anmStateLower_Sprint;
								}
							}
						else
							{
							currentLowerBody_AnimState = anmStateLower_Jump;
							}
						}
					#endregion
					}
				}
			#region vehicleActivation
			// In a vehicle the use key asks the server to let the player out, with the same 0.4 s
			// debounce as other use actions.
			if ( networkView.isMine 
					&& playerInVehicle_seat != 0
						&& Input.GetKeyDown(PlayerConfiguration.KeyUSE)
							&& Time.time > UseKeyResetTime)
				{
				UseKeyResetTime = UseKeyDelay + Time.time;
				SERVERManagement_Script.client_VehicleExitRequest(networkView.viewID,1);
				canBoardVehicle = false;
				}
			#endregion
			#region meleeMngmt
			// Melee damage is dealt once per swing, at 0.15 s into the pistol or rifle clip or
			// 0.20 s into the sword clip. canDealMeleeDamage comes back only when all three clips
			// are back at time 0.
			if (anm_PistolMelee.time > 0.15f || anm_RifleMelee.time > 0.15f)
				{
				if (canDealMeleeDamage)
					{
					weaponSysScript.meleeUse_Global(this.networkView.viewID);
					canDealMeleeDamage = false;
					}
				}
			if (anm_SwordSlash.time > 0.20f)
				{
				if (canDealMeleeDamage)
					{
					weaponSysScript.swordUse_Global(this.networkView.viewID);
					canDealMeleeDamage = false;
					}
				}
			if (anm_PistolMelee.time == 0 && anm_RifleMelee.time == 0 && anm_SwordSlash.time == 0)
				{
				canDealMeleeDamage = true;
				}
			#endregion
			#region equipmentUse
			// The owner throws the item once the toss clip passes 44 percent of its length, e.g.
			// 0.44 s into a 1 s clip; canTossItem comes back when the clip returns to time 0.
			if (anm_ItemToss.time > anm_ItemToss.length * 0.44f && networkView.isMine && canTossItem)
				{
				clientTriggeredEquipment();
				canTossItem = false;
				}
			if (anm_ItemToss.time == 0 && networkView.isMine && !canTossItem)
				{
				canTossItem = true;
				}
			#endregion
			#region weaponReload
			// Server reload timing. currentWeaponReloadTime is -1 when idle, and otherwise
			// advances at the weapon's reload speed. The ammo is refilled once when it reaches
			// 0.7, e.g. after 0.5 s at speed 1.4, and the timer goes back to -1 when it passes the
			// clip length.
			if (Network.isServer)
				{
				float reloadStampTime = 0.7f;
				
				if (currentWeaponReloadTime != -1)
					{
					currentWeaponReloadTime += currentWeaponReloadSpeed * Time.deltaTime;
					if (currentWeaponReloadTime > anm_Reload.length)
						{
						currentWeaponReloadTime = -1;
						}
					}
					
				if (currentWeaponReloadTime >= reloadStampTime && !isReloading)
					{
					weaponSysScript.ReloadCurrentWeapon();
					isReloading = true;
					}
				if (currentWeaponReloadTime == -1 && isReloading)
					{
					isReloading = false;
					}
				}
			#endregion
			#region animExec
			// Plays the upper-body state. Hold poses are cross-faded on every frame, which has no
			// effect while they are already playing. Melee, toss and flag states rewind and start
			// their clip only when stampUpperBody_AnimState shows they haven't started yet.
			if (currentWeapon != -1 && !GAME_isDEDICATED && playerHealth > 0)
				{
				if(currentUpperBody_AnimState == anmStateUpper_SmlEquip)
					{
					AnimEnt.animation.CrossFade("SmlEquip");
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_SmlMelee
						&& stampUpperBody_AnimState != anmStateUpper_SmlMelee)
					{
					anm_PistolMelee.time = 0;
					AnimEnt.animation.CrossFade("SmlMelee",0.15f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				
				else if(currentUpperBody_AnimState == anmStateUpper_MedEquip)
					{
					AnimEnt.animation.CrossFade("MedEquip");
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_MedMelee
						&& stampUpperBody_AnimState != anmStateUpper_MedMelee)
					{
					anm_RifleMelee.time = 0;
					AnimEnt.animation.CrossFade("MedMelee",0.15f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_LrgEquip)
					{
					AnimEnt.animation.CrossFade("LrgEquip");
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				
				else if(currentUpperBody_AnimState == anmStateUpper_LrgMelee
							&& stampUpperBody_AnimState != anmStateUpper_LrgMelee)
					{
					anm_RifleMelee.time = 0;
					AnimEnt.animation.CrossFade("MedMelee",0.15f);
					}

				else if(currentUpperBody_AnimState == anmStateUpper_SwrdIdle)
					{
					AnimEnt.animation.CrossFade("SwrdEquip");
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_BowEquip)
					{
					AnimEnt.animation.CrossFade("BowEquip");
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_SwrdAtck
					&& stampUpperBody_AnimState != anmStateUpper_SwrdAtck)
					{
					anm_SwordSlash.time = 0;
					AnimEnt.animation.CrossFade("SwrdMelee",0.05f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_ItemToss
							&& stampUpperBody_AnimState != anmStateUpper_ItemToss)
					{
					anm_ItemToss.time = 0;
					AnimEnt.animation.CrossFade(anm_ItemToss.name,0.05f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_FlagEquip
							&& stampUpperBody_AnimState != anmStateUpper_FlagEquip)
					{
					AnimEnt.animation.CrossFade("FlagEquip",0.05f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				else if(currentUpperBody_AnimState == anmStateUpper_FlagMelee
							&& stampUpperBody_AnimState != anmStateUpper_FlagMelee)
					{
					anm_FlagMelee.time = 0;
					AnimEnt.animation.CrossFade("FlagMelee",0.05f);
					stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
				// While no reload is playing, the state falls back to previousUpperBody_AnimState,
				// which the owner's input block keeps equal to the last state it chose.
				if(anm_Reload.time == 0)
					{
					currentUpperBody_AnimState = previousUpperBody_AnimState;
					}
				}
			#endregion
			#region weapEquip
			// A weapon change stops any reload and is sent on. A client tells the server; the
			// server, whose remote copy then sees a changed currentWeapon, passes it on to every
			// other peer.
			if (lastEquipment != currentWeapon)
				{
				stopReloading();
				if(Network.isClient)
					{
					myNetworkView.RPC("rpc_updateEquipment_Global",RPCMode.Server,currentWeapon);
					}
				else if(Network.isServer)
					{
					myNetworkView.RPC("rpc_updateEquipment_Global",RPCMode.Others,currentWeapon);
					}
				lastEquipment = currentWeapon;
				}
			#endregion
			#region deathClientProcess
			// Death handling. The owner shows a countdown or respawn prompt and sends respawn key
			// presses to the server; every peer runs the local death once; the server respawns
			// when the delay is over, lives remain and a request has come in.
			if (playerHealth <= 0)
				{
				float tmpRespawnTime = respawningDelayTimer - Time.time;
				// Rounds the seconds left to tenths for the message, e.g. 3.4567 becomes 34.567,
				// rounds to 35, and shows 3.5.
				tmpRespawnTime = Mathf.Round(tmpRespawnTime * 10) / 10f;
				if (myNetworkView.isMine)
					{
					if (myNumOfLives > 0)
						{
						if (tmpRespawnTime > 0)
							{
							playerCurrentOnscreenMessage = "Seconds to RESPAWN:   " + tmpRespawnTime;
							}
						else
							{
							playerCurrentOnscreenMessage = "press ["+PlayerConfiguration.KeyJUMP+"] to respawn";
							}
						}
					else
						{
						playerCurrentOnscreenMessage = "[spectating] No more lives";
						}
					if (Input.GetKeyDown(PlayerConfiguration.KeyJUMP))
						{
						if (Network.isServer)
							{
							global_getRespawnKeyPress();
							}
						else
							{
							networkView.RPC("global_getRespawnKeyPress",RPCMode.Server);
							}
						}
					}
				// The local death runs once per death, because isRespawning stays true until the
				// next spawn, and not while health sits exactly at the clamp floor of -9999999.
				if (!isRespawning && playerHealth != -9999999)
					{
					isRespawning = true;
					GLOBAL_doLocalDeath();
					respawningDelayTimer = Time.time + playersRespawnTime;
					}
				if (Network.isServer && (Time.time > respawningDelayTimer) 
						&& myNumOfLives > 0 && RespawnRequestSent)
					{
					RespawnRequestSent = false;
					SERVER_respawnPlayer(playerTeam);
					}
				}
			#endregion
			#region healthSyncToClients
			// Runs once for each health change. Health is capped at 100, the screen flashes green
			// on a gain or red on a loss, and a drop of more than 15 or to below zero plays the
			// hit reaction. The server also stores the value and sends it to other peers.
			if (lastHealth != playerHealth)
				{
				playerHealth = Mathf.Clamp(playerHealth,-9999999.0f,100.0f);
				if (!GAME_isDEDICATED)
					{
					if (playerHealth >= lastHealth)
						{
						screenHealthFlash = new Color(0.5f,1.0f,0.5f,0.8f);
						}
					else
						{
						screenHealthFlash = new Color(1.0f,0.0f,0.0f,0.8f);
						}
					if (lastHealth - playerHealth > 15 || playerHealth < 0 )
						{
						anm_TakeDmg.time = 0;
						AnimEnt.animation.CrossFade("gotHit",0.08f);
						GameObject hitSplatter = GAMEManagement_Script.VFXManagementScript.char_BloodSplash;
						Instantiate(hitSplatter, plTrans.position, hitSplatter.transform.rotation);
						this.AnimEventScript.playerEvent_doHurtSound();
						}
					}
				if (Network.isServer)
					{
					SCRIPTplayerData.playerHealth = playerHealth;
					myNetworkView.RPC("rpc_updateHealth_Global",RPCMode.Others,playerHealth);
					}
				lastHealth = playerHealth;
				}
			#endregion
			}
	}
	
	/// <summary>
	/// Takes the player out of the world on death or creation: renderers other than VFX are
	/// switched off, the collider and physics are disabled, interpolation stops, the accessory is
	/// destroyed, animation stops and interactables and the objective text are cleared.
	/// </summary>
	public void hide_ThisPlayer()
	{
		interactableObjects.Clear();
		Transform[] T = GetComponentsInChildren<Transform>();
		foreach (Transform tf in T)
			{
			if (tf.tag != "VFX" && tf.renderer != null)
				{
				tf.renderer.enabled = false;
				}
			}
		collider.enabled = false;
		plRigidbody.isKinematic = true;
		interpolation_isEnabled = false;
		if(pl_EquippedAccessory != null)
			{
			Destroy(pl_EquippedAccessory);
			pl_EquippedAccessory = null;
			}
		AnimEnt.animation.Stop();
		MESSAGEManagementScript.currentObjective = string.Empty;
	}
	
	/// <summary>
	/// Shows the player again, except for renderers tagged Player or VFX and the weapon holder
	/// clone. Then it turns physics and interpolation back on and lets the weapon system decide
	/// which weapon model shows. In coop the server adds the player as an AI target.
	/// </summary>
	public void unhide_ThisPlayer()
	{
		Transform[] T = GetComponentsInChildren<Transform>();
		foreach (Transform tf in T)
			{
			if (tf.renderer != null && tf.tag != "Player" && tf.name != "rightWeapHolder(Clone)"
				&& tf.tag != "VFX")
				{		
					tf.gameObject.renderer.enabled = true;
				}
			}
		myGuiText = string.Empty;
		plRigidbody.isKinematic = false;
		interpolation_isEnabled = true;
		weaponSysScript.updateCurrentWeaponModel();
		if (Network.isServer && GAMEManagement_Script.GAME_isCOOP)
			{
			GAMEManagement_Script.EXTScript.AI_ManagementScript.ai_addNewTarget(this.gameObject);	
			}
	}
	
	void handleAbilityUseage()
	{
		// char_ABILITYTime must have counted down to minus the recharge time before the ability
		// can be used, e.g. -10 or lower for a 10 s recharge. It is set to exactly that value
		// before the ability starts.
		if (Input.GetKeyDown(PlayerConfiguration.KeyABILITY) && char_ABILITYTime <= -abilityArray[0].abilityRechargeTime)
			{
			char_ABILITYTime = -abilityArray[0].abilityRechargeTime;
			global_ActiveAbility_and_sendRequest();
			}
	}
	
	/// <summary>
	/// Server death cleanup: children whose names start with "Sticky" get a getDetachd message.
	/// </summary>
	void SERVER_CleanupPlayerOnDeath()
	{
		Transform extraObject = null;
		Transform[] T = GetComponentsInChildren<Transform>();
		foreach (Transform tf in T)
			{
			#region TritFlash
			if (tf.gameObject.name.StartsWith("Sticky"))
				{
				tf.gameObject.SendMessage("getDetachd");	
				}
			#endregion
			}
	}
	
	/// <summary>
	/// Death on every peer. The owner opens the coop menu when other players are present and leaves
	/// any vehicle. The body is hidden and fire and EMP are cleared. The server drops equipment,
	/// tells coop listeners, and spawns the ragdoll on all peers.
	/// </summary>
	public void GLOBAL_doLocalDeath()
	{	
		if (networkView.isMine)
			{
			if (GAMEManagement_Script.GAME_isCOOP && NETManagement_Script.playerList.Count > 1)//Dont want coop menu by myself
				{
				enableCoopMenu();
				}
			if (playerInVehicle_seat != 0)
				{
				SERVERManagement_Script.client_VehicleExitRequest(networkView.viewID,0);
				}
			}
		hide_ThisPlayer();
		weaponSysScript.CrosshairZoom_Reset = true;
		if (fireBurnTime > 0)
			{
			fireBurnTime = 0;
			}
		if (myEMPTime > 0)
			{
			myEMPTime = 0;
			}
		if (Network.isServer)
			{
			dropAllOwnedEquipment();
			if (GAMEManagement_Script.GAME_isCOOP)
				{
				broadcastPlayersDeathToGOs();
				}
			SERVER_CleanupPlayerOnDeath();
			// An ordinary death spawns a free ragdoll. A stored bolt ID spawns a ragdoll pinned by
			// that bolt, and the ID is then set back to the player's own.
			if (deathBolt_ID == this.gameObject.networkView.viewID)
				{
				rpcGLOBAL_spawnRagdoll(plTrans.position,plTrans.rotation,plRigidbody.velocity,networkView.viewID);
				networkView.RPC("rpcGLOBAL_spawnRagdoll",RPCMode.Others,plTrans.position,plTrans.rotation,plRigidbody.velocity,networkView.viewID);
				}
			else
				{
				// Integer Random.Range leaves out the upper bound, so the joint index is 0 to 11.
				int randJoint = Mathf.Abs(UnityEngine.Random.Range(0,12));
				rpcGLOBAL_spawnBoltedRagdoll(deathBolt_ID,plTrans.rotation,randJoint,networkView.viewID);
				networkView.RPC("rpcGLOBAL_spawnBoltedRagdoll",RPCMode.Others,deathBolt_ID,plTrans.rotation,randJoint,networkView.viewID);
				deathBolt_ID = this.gameObject.networkView.viewID;
				}
			}
	}
	
	/// <summary>
	/// Rewinds all four recoil clips, then cross-fades to the one named by recoilType, which must
	/// match a clip name such as "SmlShot".
	/// </summary>
	public void doRecoilAnim(string recoilType)
	{
		anm_SmlRecoil.time = 0;
		anm_MedRecoil.time = 0;
		anm_ShotgunRecoil.time = 0;
		anm_SniperRecoil.time = 0;
		AnimEnt.animation.CrossFade(recoilType,0.08f);
	}
	
	/// <summary>
	/// Plays the current bike clip again: driving from its start, riding and hijacking jumped to
	/// their end pose.
	/// </summary>
	private void BUGFIXAnimStates_UpdateCurrentPlaying()
	{
		if (currentLowerBody_AnimState == anmStateFull_bikeDriveIn)
			{
			anm_bikeDrive.time = 0;
			AnimEnt.animation.Play(anm_bikeDrive.name);
			}
		if (currentLowerBody_AnimState == anmStateFull_bikeRideIn)
			{
			AnimEnt.animation.Play(anm_bikeRide.name);
			anm_bikeRide.time = anm_bikeRide.length;
			}
		if (currentLowerBody_AnimState == anmStateFull_bikeHijack)
			{
			AnimEnt.animation.Play(anm_bikeJack.name);
			anm_bikeJack.time = anm_bikeJack.length;
			}
	}
	
	/// <summary>
	/// Plays the leg state. Backward runs use the forward clips at negative speed, backward
	/// diagonals use the opposite forward diagonal reversed, and the left strafe is the strafe clip
	/// reversed. Bike states flip the clip speed to play entry or exit, and the end of an exit or
	/// hijack unmounts the player.
	/// </summary>
	private void handleAnimStates_MainBody()
	{
		if (currentLowerBody_AnimState == anmStateLower_Stand)
			{
			AnimEnt.animation.CrossFade("Stand",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_Jump)
			{
			AnimEnt.animation.CrossFade("Jump",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_Frun)
			{
			AnimEnt.animation["Frun"].speed = generalAnimSpeed;
			AnimEnt.animation.CrossFade("Frun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_FRrun)
			{
			AnimEnt.animation["FRrun"].speed = generalAnimSpeed;
			AnimEnt.animation.CrossFade("FRrun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_FLrun)
			{
			AnimEnt.animation["FLrun"].speed = generalAnimSpeed;
			AnimEnt.animation.CrossFade("FLrun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_Rrun)
			{
			AnimEnt.animation.CrossFade("Strafe",0.2f);
			AnimEnt.animation["Strafe"].speed = generalAnimSpeed;
			}
		else if (currentLowerBody_AnimState == anmStateLower_Lrun)
			{
			AnimEnt.animation.CrossFade("Strafe",0.2f);
			AnimEnt.animation["Strafe"].speed = -generalAnimSpeed;
			}
		else if (currentLowerBody_AnimState == anmStateLower_Brun)
			{
			AnimEnt.animation["Frun"].speed = - generalAnimSpeed;
			AnimEnt.animation.CrossFade("Frun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_BRrun)
			{
			AnimEnt.animation["FLrun"].speed = - generalAnimSpeed;
			AnimEnt.animation.CrossFade("FLrun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_BLrun)
			{
			AnimEnt.animation["FRrun"].speed = - generalAnimSpeed;
			AnimEnt.animation.CrossFade("FRrun",0.2f);
			}
		else if (currentLowerBody_AnimState == anmStateLower_Sprint)
			{
			sprintNeedsReset = true;
			anm_Sprint.wrapMode = WrapMode.Loop;
			AnimEnt.animation.CrossFade(anm_Sprint.name,0.2f);			
			}
		else if (currentLowerBody_AnimState == anmStateLower_SpdBoost)
			{
			AnimEnt.animation.CrossFade("SpeedSlide",0.05f);
			}
		else if (currentLowerBody_AnimState == anmStateFull_bikeDriveIn)
			{
			// Driving in plays forward from no later than the clip's end; driving out only flips
			// the speed negative, so the same clip plays back toward time 0.
			if (anm_bikeDrive.speed < 0)
				{
				anm_bikeDrive.speed = anm_bikeDrive.speed * -1;
				}
			if (anm_bikeDrive.time > anm_bikeDrive.length)
				{
				anm_bikeDrive.time = anm_bikeDrive.length;
				}
			AnimEnt.animation.CrossFade(anm_bikeDrive.name);
			}
		else if (currentLowerBody_AnimState == anmStateFull_bikeDriveOut)
			{
			if (anm_bikeDrive.speed > 0)
				{
				anm_bikeDrive.speed = anm_bikeDrive.speed * -1;
				}
			}
		else if (currentLowerBody_AnimState == anmStateFull_bikeRideIn)
			{
			if (anm_bikeRide.speed < 0)
				{
				anm_bikeRide.speed = anm_bikeRide.speed * -1;
				}
			if (anm_bikeRide.time > anm_bikeRide.length)
				{
				anm_bikeRide.time = anm_bikeRide.length;
				}
			AnimEnt.animation.CrossFade(anm_bikeRide.name);
			}
		else if (currentLowerBody_AnimState == anmStateFull_bikeRideOut)
			{
			if (anm_bikeRide.speed > 0)
				{
				anm_bikeRide.speed = anm_bikeRide.speed * -1;
				}
			}
		else if (currentLowerBody_AnimState == anmStateFull_bikeHijack)
			{
			AnimEnt.animation.CrossFade(anm_bikeJack.name);
			// At 30 percent of the hijack clip everyone in the target vehicle is thrown out once;
			// the reference is then cleared so it doesn't repeat.
			if (currentLowerBody_AnimState == anmStateFull_bikeHijack
					&& anm_bikeJack.time >= anm_bikeJack.length * 0.3f
						&& VehicleAmBoardingScript != null)
				{
				VehicleAmBoardingScript.kick_AllPassengers();
				VehicleAmBoardingScript = null;
				}
			}
		// Unmounts when an exit clip has played back to time 0, when the hijack clip ends, or at
		// once on a sudden exit.
		if ( (currentLowerBody_AnimState == anmStateFull_bikeDriveOut && anm_bikeDrive.time <= 0 )
				 || (currentLowerBody_AnimState == anmStateFull_bikeRideOut && anm_bikeRide.time <= 0)
				  	|| (currentLowerBody_AnimState == anmStateFull_bikeHijack && anm_bikeJack.time >= anm_bikeJack.length)
						 || (currentLowerBody_AnimState == anmStateFull_bikeDriveOut && veh_SuddenExit)
						  		|| (currentLowerBody_AnimState == anmStateFull_bikeRideOut && veh_SuddenExit))
			{
			Debug.Log("Vehicle left");
			player_UnmountVehicle();
			}
		// Sprint wind-down: when the state leaves sprint, the clip plays once. On its first frame
		// it jumps to 0.6 s so it eases out, and then it stops when it reaches its end.
		if (currentLowerBody_AnimState != anmStateLower_Sprint && AnimEnt.animation.IsPlaying(anm_Sprint.name))
			{
			anm_Sprint.wrapMode = WrapMode.Once;
			if (sprintNeedsReset)
				{
				anm_Sprint.time = 0.6f;
				sprintNeedsReset = false;
				}
			else if (anm_Sprint.time >= anm_Sprint.length)
				{
				AnimEnt.animation.Stop(anm_Sprint.name);
				}
			}
	}
	
	/// <summary>
	/// Takes the player off a vehicle. It stops the bike clips, moves the root to the animated hip
	/// so the body doesn't jump, turns physics and collisions with the vehicle back on, unparents,
	/// puts back interpolation and makes the x scale positive again.
	/// </summary>
	public void player_UnmountVehicle()
	{
		if (AnimEnt != null)
			{
			AnimEnt.animation.Stop(anm_bikeDrive.name);
			AnimEnt.animation.Stop(anm_bikeRide.name);
			AnimEnt.animation.Stop(anm_bikeJack.name);	
			}		
		currentLowerBody_AnimState = anmStateLower_Jump;
		Transform playerHip = AnimEnt.transform.Find("FullBody_Ctrl/Hip_Control");
		transform.position = playerHip.position;
		this.plTrans.collider.enabled = true;
		plRigidbody.isKinematic = false; plRigidbody.useGravity = true;
		if (this.plTrans.parent != null)
			{
			Collider[] vehcollArr = this.plTrans.parent.gameObject.GetComponentsInChildren<Collider>();
			foreach (Collider col in vehcollArr)
				{
				if (col.enabled && col != this.plTrans.collider)
					{
					// Passing false to IgnoreCollision turns collisions back on between the player
					// and each enabled vehicle collider.
					Physics.IgnoreCollision(this.plTrans.collider,col,false);
					}
				}
			this.plTrans.parent = null;
			}
		veh_SuddenExit = false;
		playerInVehicle_seat = 0;
		interpolation_isEnabled = true;
		if (this.networkView.isMine)
			{
			plRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		else
			{
			plRigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
			}
		if (this.plTrans.localScale.x < 0)
			{
			this.plTrans.localScale = new Vector3(this.plTrans.localScale.x * -1,this.plTrans.localScale.y,this.plTrans.localScale.z);
			}
	}
	
	/// <summary>
	/// RPC setters that store the owner's sent states on remote copies; Update and LateUpdate play
	/// them back.
	/// </summary>
	[RPC]
	void global_getUpprBdy_AnmState(int newState)
	{
		currentUpperBody_AnimState = newState;
	}
	
	[RPC]
	void global_getLowrBdy_AnmState(int newState)
	{
		currentLowerBody_AnimState = newState;
	}
	
	[RPC]
	void global_getPrimary_KeyPress(int newState)
	{
		PrimaryFire_KeyState = newState;
	}
	
	[RPC]
	void global_getSecondary_KeyPress(int newState)
	{
		SecondaryFire_KeyState = newState;
	}

	[RPC]
	void global_getActionKeyPress(int newState)
	{
		KeyState_ActionKey = newState;
	}
	
	[RPC]
	void global_getCrosshairPosition(Vector3 pos)
	{
		my_CrosshairPosition = pos;
	}

	/// <summary>
	/// Sends the owner's changed states to other peers. The upper-body state goes at most once per
	/// 0.1 s, and only when it changed or a melee forced it. Leg and fire-key states go whenever
	/// they change. The action key goes only from a client to the server, but on a host it is still
	/// marked as sent.
	/// </summary>
	private void synchronize_localStateData()
	{
		if (Time.time > upperBodySendDelay + 0.1f)
			{
			if (LastSentState_UpperBody != currentUpperBody_AnimState || UpperBody_ForceSend)
				{
				networkView.RPC("global_getUpprBdy_AnmState",RPCMode.Others,currentUpperBody_AnimState);
				LastSentState_UpperBody = currentUpperBody_AnimState;
				if (UpperBody_ForceSend)
					{
					UpperBody_ForceSend = false;
					}
				upperBodySendDelay = Time.time;
				}
			}
		if (LastSentState_LowerBody != currentLowerBody_AnimState)
			{
			networkView.RPC("global_getLowrBdy_AnmState",RPCMode.Others,currentLowerBody_AnimState);
			LastSentState_LowerBody = currentLowerBody_AnimState;
			}
		if (LastSentState_Fire_Key != PrimaryFire_KeyState)
			{
			networkView.RPC("global_getPrimary_KeyPress",RPCMode.Others,PrimaryFire_KeyState);
			LastSentState_Fire_Key = PrimaryFire_KeyState;
			}
		if (LastSentState_Alt_Key != SecondaryFire_KeyState)
			{
			networkView.RPC("global_getSecondary_KeyPress",RPCMode.Others,SecondaryFire_KeyState);
			LastSentState_Alt_Key = SecondaryFire_KeyState;
			}
		if (LastSentState_ActionKey != KeyState_ActionKey)
			{
			if (Network.isClient)
				{
				networkView.RPC("global_getActionKeyPress",RPCMode.Server,KeyState_ActionKey);
				}
			LastSentState_ActionKey = KeyState_ActionKey;
			}	
	}

	/// <summary>
	/// Stores a remote player's snapshot. Entries shift one place toward the end, dropping the
	/// oldest, and the new state goes at index 0 with the sender's timestamp. A timestamp order
	/// check only logs.
	/// </summary>
	[RPC]
	void global_PositionalUpdate(Vector3 pos,Vector3 velocity,Quaternion rot,Quaternion lookDir,NetworkMessageInfo info)
	{
	pl_lookDirection = lookDir;
	for (int i = m_BufferedState.Length - 1; i >= 1; i--)
		{
		m_BufferedState[i] = m_BufferedState[i - 1];
		}
	State state;
	state.timestamp = info.timestamp;
	state.pos = pos;
	state.velocity = velocity;
	state.rot = rot;
	// No angular velocity is sent, so it is stored as zero and extrapolation leaves the rotation
	// as it was.
	state.angularVelocity = Vector3.zero;
	m_BufferedState[0] = state;
	m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
	for (int i = 0; i < m_TimestampCount - 1; i++)
		{
		if (m_BufferedState[i].timestamp < m_BufferedState[i + 1].timestamp)
			{
			Debug.Log("State inconsistent");
			}
		}
	}

	/// <summary>
	/// Moves a remote copy to where it was m_InterpolationBackTime ago. If newer states exist, it
	/// lerps between the two around that time; otherwise it extrapolates from the newest state by
	/// its velocity for up to m_ExtrapolationLimit seconds.
	/// </summary>
	private void interpolationUpdate()
	{
	double interpolationTime = Network.time - m_InterpolationBackTime;
	if (m_BufferedState[0].timestamp > interpolationTime)
		{
		for (int i=0;i<m_TimestampCount;i++)
	        {	
			// The first state at or before the target time is the older side of the pair. If none
			// qualifies, the oldest valid entry is used. For example, with target 9.80 and states
			// at 9.90 and 9.75, t = (9.80 − 9.75) / 0.15 = 0.33 of the way from the older to the
			// newer.
			if(m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount -1)
				{
				State lhs = m_BufferedState[Mathf.Max(i-1, 0)];
				State rhs = m_BufferedState[i];
				double length = lhs.timestamp - rhs.timestamp;
				float t = 0.0f;
				// If the two timestamps are within 0.0001 s of each other, t stays 0 and the older
				// state is used, so there is no division by a near-zero length.
				if (length > 0.0001)
					{
					t = (float)((interpolationTime - rhs.timestamp) / length);	
					}
				transform.localPosition = Vector3.Lerp(rhs.pos, lhs.pos, t);
				transform.localRotation = Quaternion.Slerp(rhs.rot, lhs.rot, t);
				return;
				}
			}
		}
	else
		{
		State latest = m_BufferedState[0];
		// Extrapolation length is how far the target time lies past the newest state; under 0.5 s
		// the body goes to newest position plus velocity times that length.
		float extrapolationLength = (float)(interpolationTime - latest.timestamp);
		if (extrapolationLength < m_ExtrapolationLimit)
			{
			float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
			Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);
			transform.position = latest.pos + latest.velocity * extrapolationLength;
			transform.rotation = angularRotation * latest.rot;
			rigidbody.velocity = latest.velocity;
			return;
	    	}
		}
	}

	/// <summary>
	/// Copies the first three material colours of the avatar onto the ragdoll's renderer, which
	/// must have at least three materials.
	/// </summary>
	public void RD_setupRagdollColor(Renderer dollRenderer)
	{
		if ((pl_AvatarRenderer == null) || (pl_AvatarRenderer == null))
			{
			return;
			}
		
		dollRenderer.materials[0].color = pl_AvatarRenderer.materials[0].color;
		dollRenderer.materials[1].color = pl_AvatarRenderer.materials[1].color;
		dollRenderer.materials[2].color = pl_AvatarRenderer.materials[2].color;
	}
	
	/// <summary>
	/// Spawns the plain death ragdoll at the body's position. Each ragdoll rigidbody copies the
	/// pose of the avatar bone with the same name and takes on the body's velocity. The "godFather"
	/// joint becomes what spectators follow.
	/// </summary>
	[RPC]
	void rpcGLOBAL_spawnRagdoll(Vector3 dollPosition,
										Quaternion dollRotation,
											Vector3 dollVelocity,
												NetworkViewID ragdollOwner)
	{
		GameObject DeathDoll = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType], plTrans.position, dollRotation) as GameObject;
			RD_setupRagdollColor(DeathDoll.transform.Find("Renderer").renderer);
		
		Transform AnimEntJoint = null;
		Rigidbody[] RagdollJoints = DeathDoll.GetComponentsInChildren<Rigidbody>() as Rigidbody[];
		
		foreach (Rigidbody joint in RagdollJoints)
			{
			AnimEntJoint = null;
			AnimEntJoint = Extensions.Search(AnimEnt.transform, joint.gameObject.name); 
			if (joint.gameObject.name == "godFather")
				{
				SCRIPTplayerData.spectatorAvatar = joint.transform;
				}
			if (AnimEntJoint != null)
				{
				joint.rigidbody.position = AnimEntJoint.position;
				joint.rigidbody.rotation = AnimEntJoint.rotation;
				}
			joint.rigidbody.velocity = dollVelocity;
			}
	}
	
	/// <summary>
	/// Spawns a ragdoll pinned by a bolt. Rigidbodies are counted from 1, and the one whose count
	/// equals BoltedDoll_Joint is handed to the ragdoll script with the bolt's ID. The owning peer
	/// hides its body first.
	/// </summary>
	[RPC]
	void rpcGLOBAL_spawnBoltedRagdoll(NetworkViewID deathBolt_ID,
										Quaternion dollRotation,
											int BoltedDoll_Joint,
												NetworkViewID ragdollOwner)
	{
		if (ragdollOwner.isMine)
			{
			hide_ThisPlayer();
			}
			
		GameObject DeathDoll = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType], transform.position, dollRotation) as GameObject;
			RD_setupRagdollColor(DeathDoll.transform.Find("Renderer").renderer);
		
		ragdoll_Script boltScript = DeathDoll.GetComponent<ragdoll_Script>();
		int i = 0;
		Rigidbody[] RagdollJoints = DeathDoll.GetComponentsInChildren<Rigidbody>() as Rigidbody[];
		foreach (Rigidbody joint in RagdollJoints)
			{
			i++;
			if (i == BoltedDoll_Joint)
				{
				boltScript.BoltID = deathBolt_ID;
				boltScript.JointAttachedBy = joint;
				}
			}
	}
	
	/// <summary>
	/// Passes damage to the server-events script, with this player's view as the victim.
	/// </summary>
	public void SERVER_dealDamageToObject(NetworkViewID attckrID,int dmgType, float dmgDealth)
	{
		SERVERManagement_Script.SERVER_dealInstantDamage_player(attckrID,networkView.viewID,dmgType,dmgDealth);
	}
	
	/// <summary>
	/// Remote weapon change. The owner ignores it, and an index is taken only while the weapon
	/// system doesn't exist yet or the index is inside its weapon array.
	/// </summary>
	[RPC]
	void rpc_updateEquipment_Global(int weap)
	{
		if (!networkView.isMine
				&& (weaponSysScript == null || isIndexInRange(weaponSysScript.weapArray, weap)))
			{
			currentWeapon = weap;
			}
	}
	
	/// <summary>
	/// True for a non-null collection whose valid index range includes index; used to check weapon
	/// and shop indices that come in over the network.
	/// </summary>
	private static bool isIndexInRange(ICollection items, int index)
	{
		return items != null && index >= 0 && index < items.Count;
	}
	
	/// <summary>
	/// Only the peer that owns playerID stores the lives count.
	/// </summary>
	[RPC]
	void rpc_updateLives_Global(NetworkViewID playerID, int lives)
	{
		if (playerID.isMine)
			{
			myNumOfLives = lives;
			}
	}
	
	/// <summary>
	/// Server-sent health; also copied into the shared player data used by coop stats and the
	/// scoreboard.
	/// </summary>
	[RPC]
	void rpc_updateHealth_Global(float health)
	{
		playerHealth = health;
		SCRIPTplayerData.playerHealth = playerHealth;
	}

	void OnNetworkLoadedLevel(_globalGameSetup GAMEManager)
	{
		GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_playing;
		LevelWasLoaded = true;
	}

	/// <summary>
	/// Draws the game-mode banner near the top, with its width set by the texture's aspect ratio
	/// and the mode name centred on it; the timer falls by 0.5 per second while it shows.
	/// </summary>
	void displayMatchModeAnnoucement()
	{
		MATCH_GameModeAnnoucementTime -= 0.5f * Time.deltaTime;
		Rect BCarrierBannerRect = new Rect(0,ScreenHeight * 0.13f,0,0);
		BCarrierBannerRect.width = ScreenWidth * 0.098f 
									* ((float)GAMEManagement_Script.BANNERbackground.width 
											/ (float)GAMEManagement_Script.BANNERbackground.height);
		BCarrierBannerRect.height = ScreenWidth * 0.098f;
		GUI.DrawTexture(BCarrierBannerRect,
						GAMEManagement_Script.BANNERbackground,
						ScaleMode.StretchToFill,
						true,
						1.0f);
		GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
		BCarrierBannerRect.customLabel(hostedGameMode.name,Mathf.FloorToInt(0.05f * ScreenWidth),GUIstyle_playerHud);
		GUIstyle_playerHud.alignment = TextAnchor.MiddleLeft;
	}
	
	/// <summary>
	/// All three force methods set the 0.2 s grace period before pushing the body, so FixedUpdate
	/// doesn't overwrite the push with input movement.
	/// </summary>
	public void getForce(Vector3 Force, ForceMode Fmode)
	{
		canApplyUserMovement = 0.2f;
		plRigidbody.AddForce(Force,Fmode);
	}
	
	public void getExpForce(float power, Vector3 expPos, float radius,float upwardForce)
	{
		canApplyUserMovement = 0.2f;
		// The impulse is (position − blast point) × power / 15, so it grows with distance from the
		// blast point; e.g. power 30 at 4 units gives an impulse of 8.
		plRigidbody.AddForce((plTrans.position - expPos) * power/15, ForceMode.Impulse);
	}
	
	public void getImpulseForce(float power, Vector3 expPos,float radius, float upwardForce)
	{
		canApplyUserMovement = 0.2f;
		plRigidbody.AddExplosionForce(power, expPos,radius,upwardForce,ForceMode.Impulse);
	}
	
	/// <summary>
	/// Starts an EMP of the given length, with the radar and, on the owner, the camera also
	/// disturbed.
	/// </summary>
	void getEMPd(float time)
	{
		myEMPTime = time;
		if (RADARObject != null)
			{
			RADARScript.getEMPd(time);
			}
		if (myNetworkView.isMine)
			{
			weaponSysScript.CAMManager.getEMPd(time);
			}
	}
	
	#region CombatLog
	/// <summary>
	/// Runs on the victim's owning peer. Starts the kill-cam box, shown for the respawn time capped
	/// at 6 s, with it sliding in from the left, and turns the spectator camera onto the killer.
	/// </summary>
	[RPC]
	void GlobalGetKillerData(NetworkViewID killerID)
	{
		killCam_msgFade = 0.0f;
		killCam_gestOffset = -Screen.width;
		killCamTime = Time.time + Mathf.Clamp(playersRespawnTime,0,6);
		killerDataEntry = NETManagement_Script.GetPlayerData(killerID);
		weaponSysScript.spectatedPlayer = killerDataEntry;
		weaponSysScript.specCam_topDown = false;
	}
	
	/// <summary>
	/// Runs the kill-cam setup here, and if another peer owns this player, sends it to that owner
	/// too.
	/// </summary>
	public void getKillerData(NetworkViewID killerID)
	{
		GlobalGetKillerData(killerID);
		if (networkView.owner != Network.player)
			{
			networkView.RPC("GlobalGetKillerData",networkView.owner,killerID);
			}		
	}

	/// <summary>
	/// Starts the kill-confirm box for two seconds, sliding in from the right, with the victim's
	/// details.
	/// </summary>
	[RPC]
	void GlobalGetVictimData(NetworkViewID killerID)
	{
		killCon_msgFade = 0.0f;
		killConfirm_gestOffset = Screen.width;
		killConfirmMsgTime = Time.time + 2.0f;
		killedDataEntry = NETManagement_Script.GetPlayerData(killerID);
	}
	
	public void getVictimData(NetworkViewID killerID)
	{
		GlobalGetVictimData(killerID);
		if (networkView.owner != Network.player)
			{
			networkView.RPC("GlobalGetVictimData",networkView.owner,killerID);
			}
	}
	#endregion 
	
	#region onGUI_HUD
	/// <summary>
	/// Draws the loading ring spinning at 100 degrees per second around its centre. The GUI matrix
	/// is rotated back afterwards so later GUI calls aren't rotated.
	/// </summary>
	private void doHudLoading(float posX,float posY, float Size)
	{
		rotAngle += Time.deltaTime * 100;
		Vector2 posVec2 = new Vector2(posX,posY);
		GUIUtility.RotateAroundPivot(rotAngle,posVec2);
			GUI.DrawTexture(new Rect(posX - Size / 2.0f,posY - Size / 2.0f,Size,Size),
									HUDtex_ABLoad,
									ScaleMode.ScaleToFit,
									true,
									1.0f);
		GUIUtility.RotateAroundPivot(-rotAngle,posVec2);
	}

	/// <summary>
	/// Draws the HUD. The owner gets the damage flash, messages, kill boxes, coop panels and, while
	/// alive, the crosshair, health, weapon, ammo, equipment and ability icons and match score.
	/// Other players get a name tag over their head.
	/// </summary>
	void OnGUI()
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		if (DataInitializationRAN)
			{
			if (networkView.isMine)
				{
				#region generalUsages
				int initFontSize = GUIstyle_playerHud.fontSize;
				float yPos = ScreenHeight * 0.585f;
				#endregion
				#region tookDMGFlash
				// The flash fades toward an alpha of 0.35 and is drawn only while above it, so
				// each hit shows as a short flash.
				if (screenHealthFlash.a > 0.35f)
					{
					screenHealthFlash = Color.Lerp(screenHealthFlash,
											new Color(0,0,0,0.35f),
												Time.deltaTime * 1.0f);
					ScriptExtensions.belnetecGuiBox(new Rect(0,0,ScreenWidth,ScreenHeight),
										HUDtex_healthFlash,
										screenHealthFlash);
					}
				GUI.enabled = true;
				#endregion
				#region messages
			 	// Messages, kill-confirm and kill-cam boxes stack down from 58.5 percent of screen
			 	// height, each moving yPos below itself.
			 	if (playerCurrentOnscreenMessage != string.Empty)
					{
					Rect msgRect = new Rect(ScreenWidth/2 - ScreenHeight * 0.2f
										,yPos
											,ScreenHeight * 0.4f
												,ScreenHeight * 0.03f);
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.026f * ScreenHeight);
					GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
					ScriptExtensions.belnetecGuiBox(msgRect,
								GAMEManagement_Script.tex_pixelWhite,
									new Color(0,0,0,0.8f));
					GUI.Label(msgRect,playerCurrentOnscreenMessage,GUIstyle_playerHud);
					GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					
					yPos += ScreenHeight * 0.031f;
					}
				#endregion
				#region killConfirmbox
				if (Time.time < killConfirmMsgTime)
					{
					// Fades in at about half the remaining gap per second and slides from the
					// screen-width offset toward its resting position.
					killCon_msgFade = Mathf.Lerp(killCon_msgFade,1.0f,Time.deltaTime / 2.0f);
					GUI.color = new Color(1.0f,1.0f,1.0f,killCon_msgFade);
					killConfirm_gestOffset = Mathf.Lerp(killConfirm_gestOffset,0,Time.deltaTime * 2);
					float GUI_width = 	ScreenHeight * 0.150f
										* ((float)HUDtex_killConfirmBox.width 
												/ (float)HUDtex_killConfirmBox.height);
					float xPos = ScreenWidth * 0.5f - GUI_width / 2;
					Rect drawRect;
					drawRect = new Rect(new Rect(xPos+killConfirm_gestOffset
												,yPos
													,200
														,ScreenHeight * 0.03f));
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.026f * ScreenHeight);
					GUI.DrawTexture(new Rect(drawRect.x,
											drawRect.y
											,GUI_width
											,ScreenHeight * 0.15f),
											HUDtex_killConfirmBox,
											ScaleMode.StretchToFill,
											true,
											1.0f);
						drawRect.x += GUI_width * 0.02f;
						drawRect.y += GUI_width * 0.02f;
						GUI.Label(new Rect(drawRect.x,
										drawRect.y,
										ScreenHeight * 0.35f,
										ScreenHeight * 0.03f),
										 "KILLED",GUIstyle_playerHud);
						GUI.Label(new Rect(drawRect.x + ScreenHeight * .11f,
										drawRect.y,
										ScreenHeight * 0.25f,
										ScreenHeight * 0.03f),
										 killedDataEntry.playerName,GUIstyle_playerHud);
						drawRect.y += ScreenHeight * 0.040f;
						GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
						GUIstyle_playerHud.fontStyle = FontStyle.Normal;
							GUI.Label(new Rect(drawRect.x,
											drawRect.y,
											drawRect.width,
											drawRect.height),
											"EMBLEM",GUIstyle_playerHud);
							Rect iconRect = new Rect(drawRect.x,drawRect.y + 0.03f * ScreenHeight,
											0.05f * ScreenHeight,0.05f * ScreenHeight);
							GUI.color = GAMEManagement_Script.GAME_playerColorArr[killedDataEntry.iconBGColor];
							GUI.DrawTexture(iconRect,
											GAMEManagement_Script.GAME_IconsBackGrnd[killedDataEntry.iconBackground]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.color = GAMEManagement_Script.GAME_playerColorArr[killedDataEntry.iconFGColor];
							GUI.DrawTexture(iconRect,
											GAMEManagement_Script.GAME_IconsForeGrnd[killedDataEntry.iconForeground]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.color = Color.white;	
							GUI.Label(new Rect(drawRect.x + ScreenHeight * .11f,
											drawRect.y,
											ScreenHeight * 0.25f,
											ScreenHeight * 0.03f),
											 ".MODULE",GUIstyle_playerHud);
							GUI.DrawTexture(new Rect(drawRect.x + ScreenHeight * .11f,
											drawRect.y + ScreenHeight * 0.03f,
											ScreenHeight * 0.05f,
											ScreenHeight * 0.05f),
											GAMEManagement_Script.PICKUPSManagementScript.GAME_abilityIcons[killedDataEntry.abilityType]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.Label(new Rect(drawRect.x + ScreenHeight * .22f,
											drawRect.y,
											ScreenHeight * 0.25f,
											ScreenHeight * 0.03f),
											 ".EQUIPMENT",GUIstyle_playerHud);
							GUI.DrawTexture(new Rect(drawRect.x + ScreenHeight * .22f,
											drawRect.y + ScreenHeight * 0.03f,
											ScreenHeight * 0.05f,
											ScreenHeight * 0.05f),
											GAMEManagement_Script.PICKUPSManagementScript.GAME_equipmentIcons[killedDataEntry.equipmentType]
											,ScaleMode.StretchToFill,
											true,
											1.0f);	
							GUIstyle_playerHud.fontStyle = FontStyle.Bold;
							GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					yPos += ScreenHeight * .151f;
					GUI.color = Color.white;
					}
				#endregion
				#region killCamCheck
				if (playerHealth <= 0 && killerDataEntry != null && Time.time < killCamTime)
					{
					killCam_msgFade = Mathf.Lerp(killCam_msgFade,1.0f,Time.deltaTime / 2.0f);
					GUI.color = new Color(1.0f,1.0f,1.0f,killCam_msgFade);
					killCam_gestOffset = Mathf.Lerp(killCam_gestOffset,0,Time.deltaTime * 2);
					// The box is 19 percent of screen height tall and as wide as the texture's
					// aspect ratio allows, centred by subtracting half that width.
					float GUI_width = 	ScreenHeight * 0.190f
										* ((float)HUDtex_killCamBox.width 
												/ (float)HUDtex_killCamBox.height);
					float xPos = ScreenWidth * 0.5f - GUI_width / 2;
					Rect drawRect;		
					drawRect = new Rect(new Rect(xPos+killCam_gestOffset
												,yPos
													,200
														,ScreenHeight * 0.03f));
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.026f * ScreenHeight);
					GUI.DrawTexture(new Rect(drawRect.x,
											drawRect.y
											,GUI_width
											,ScreenHeight * 0.19f),
											HUDtex_killCamBox,
											ScaleMode.StretchToFill,
											true,
											1.0f);
						drawRect.x += GUI_width * 0.02f;
						drawRect.y += GUI_width * 0.02f;
						GUI.Label(new Rect(drawRect.x,
										drawRect.y,
										ScreenHeight * 0.45f,
										ScreenHeight * 0.03f),
										 "KILLED BY",GUIstyle_playerHud);
						GUI.Label(new Rect(drawRect.x + ScreenHeight * .135f,
										drawRect.y,
										ScreenHeight * 0.25f,
										ScreenHeight * 0.03f)
									   ,killerDataEntry.playerName,GUIstyle_playerHud);
						
						drawRect.y += ScreenHeight * 0.040f;
						GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
						GUIstyle_playerHud.fontStyle = FontStyle.Normal;
							GUI.Label(new Rect(drawRect.x,
											drawRect.y,
											drawRect.width,
											drawRect.height),
											"EMBLEM",GUIstyle_playerHud);
							Rect iconRect = new Rect(drawRect.x,drawRect.y + 0.03f * ScreenHeight,
											0.05f * ScreenHeight,0.05f * ScreenHeight);
							GUI.color = GAMEManagement_Script.GAME_playerColorArr[killerDataEntry.iconBGColor];
							GUI.DrawTexture(iconRect,
											GAMEManagement_Script.GAME_IconsBackGrnd[killerDataEntry.iconBackground]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.color = GAMEManagement_Script.GAME_playerColorArr[killerDataEntry.iconFGColor];
							GUI.DrawTexture(iconRect,
											GAMEManagement_Script.GAME_IconsForeGrnd[killerDataEntry.iconForeground]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.color = Color.white;	
							GUI.Label(new Rect(drawRect.x + ScreenHeight * .11f,
											drawRect.y,
											ScreenHeight * 0.25f,
											ScreenHeight * 0.03f),
											 ".MODULE",GUIstyle_playerHud);
							GUI.DrawTexture(new Rect(drawRect.x + ScreenHeight * .11f,
											drawRect.y + ScreenHeight * 0.03f,
											ScreenHeight * 0.05f,
											ScreenHeight * 0.05f),
											GAMEManagement_Script.PICKUPSManagementScript.GAME_abilityIcons[killerDataEntry.abilityType]
											,ScaleMode.StretchToFill
											,true
											,1.0f);
							GUI.Label(new Rect(drawRect.x + ScreenHeight * .22f,
											drawRect.y,
											ScreenHeight * 0.25f,
											ScreenHeight * 0.03f),
											 ".EQUIPMENT",GUIstyle_playerHud);
							GUI.DrawTexture(new Rect(drawRect.x + ScreenHeight * .22f,
											drawRect.y + ScreenHeight * 0.03f,
											ScreenHeight * 0.05f,
											ScreenHeight * 0.05f),
											GAMEManagement_Script.PICKUPSManagementScript.GAME_equipmentIcons[killerDataEntry.equipmentType]
											,ScaleMode.StretchToFill,
											true,
											1.0f);	
							GUIstyle_playerHud.fontStyle = FontStyle.Bold;
							GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					GUI.color = Color.white;
					}
				#endregion
				else
					{
					#region COOP
					// Normal HUD, drawn when no kill cam is active: banner, coop panels and
					// interaction prompt first, then, for living players only, the combat HUD.
					Color bblock = new Color(0,0,0,0.25f);
					Color avgblock = new Color(0,0,0,0.75f);
					if (MATCH_GameModeAnnoucementTime > 0)
						{
						displayMatchModeAnnoucement();
						}
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
					if (GAMEManagement_Script.GAME_isCOOP)
						{
						displayCoopPlayerStats(ScreenHeight * 0.095f);
						if (playerHealth > 0)
							{
							displayCoopPrompt(ScreenHeight * 0.095f);
							if (CoopMenu_Displayed)
								{
								displayBuyMenu(ScreenHeight * 0.095f);
								}
							}
						else
							{
							if (CoopMenu_Displayed)
								{
								displayDeathMenu(ScreenHeight * 0.095f);
								}
							}						
						}
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.018f * ScreenHeight);
					if (my_interactionMessage != string.Empty)
						{
						displayInteractiveMessage();
						}
					#endregion
					if (playerHealth <= 0)
						{
						return;
						}
					// Under EMP the rest of the HUD is drawn faded and its controls disabled.
					if (myEMPTime > 0)
						{
						GUI.color = new Color (1.0f,1.0f,1.0f,0.25f);
						GUI.enabled = false;
						}
					
					float iconSize = ScreenHeight * 0.07f;
					float xPos = ScreenWidth * 0.5f - iconSize * 3f / 2f;
					yPos = ScreenHeight * 0.85f;
					//current player hud
					//crosshair
					if (!player_inMenu)
						{
						if (!weaponSysScript.doFPS)
							{
							// Third-person crosshair at the cursor. GUI y runs from the top while
							// screen y runs from the bottom, hence ScreenHeight minus the cursor
							// y.
							GUI.DrawTexture(new Rect(PlayerConfiguration.GAME_CursorPositionX - ScreenHeight *0.017f
										,ScreenHeight - PlayerConfiguration.GAME_CursorPositionY - ScreenHeight *0.017f
												,ScreenHeight * 0.032f,ScreenHeight * 0.032f)
											,GAMEManagement_Script.GAME_IconsBackGrnd[13]
												,ScaleMode.StretchToFill,true,1.0f);
							}
						else
							{
							GUI.DrawTexture(new Rect(Screen.width/2 - ScreenHeight *0.017f
										,ScreenHeight/2 - ScreenHeight *0.017f
												,ScreenHeight * 0.032f,ScreenHeight * 0.032f)
											,GAMEManagement_Script.GAME_IconsBackGrnd[13]
												,ScaleMode.StretchToFill,true,1.0f);
							}
						}
					
					// The health bar's full width is 1.03 times the bar texture's scaled width at
					// 100 health, e.g. 50 health draws 0.515 of it.
					float bannerHeight = ScreenHeight * 0.03f*((float)HUDtex_healthBG.width/(float)HUDtex_healthBG.height);
					GUI.DrawTexture(new Rect(xPos + ScreenHeight * 0.098f,yPos - ScreenHeight * 0.028f,bannerHeight,ScreenHeight * 0.03f),HUDtex_healthBG,ScaleMode.StretchToFill,true,1.0f);
				
					bannerHeight = ScreenHeight * 0.02f*((float)HUDtex_healthBAR.width/(float)HUDtex_healthBAR.height);
					float curHPBar = Mathf.Clamp(playerHealth,0,100) * bannerHeight*0.0103f;
					GUI.DrawTexture(new Rect(xPos + ScreenHeight * 0.11f,yPos - ScreenHeight * 0.024f,curHPBar,ScreenHeight * 0.02f),HUDtex_healthBAR,ScaleMode.StretchToFill,true,1.0f);
				
					GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
					GUI.Label(new Rect(xPos + ScreenHeight * 0.11f,yPos - ScreenHeight * 0.024f,bannerHeight,ScreenHeight * 0.02f), "Health " + (Mathf.Round((Mathf.Clamp(playerHealth,0,100)) * 10) / 10f),GUIstyle_playerHud);
					GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
				
				
					GUI.DrawTexture(new Rect(xPos - iconSize,yPos,iconSize,iconSize),HUDtex_abilityBox,ScaleMode.StretchToFill,true,1.0f);
					GUI.DrawTexture(new Rect(xPos - iconSize *0.95f,yPos + iconSize * 0.1f ,iconSize * 0.9f,iconSize*0.9f),GAMEManagement_Script.GAME_weaponIcons[secondaryWeapon],ScaleMode.StretchToFill,true,1.0f);
					GUI.Label(new Rect(xPos - iconSize,yPos,iconSize,iconSize),("" + PlayerConfiguration.KeyCYCLEWEAP).belnetecCorrectInputStrings(),GUIstyle_playerHud);
				
					yPos -= ScreenHeight * 0.028f;
					iconSize = ScreenHeight * 0.097f;
				
					// MAIN WEAP
					GUI.DrawTexture(new Rect(xPos,yPos,iconSize,iconSize),HUDtex_abilityBox,ScaleMode.StretchToFill,true,1.0f);
					// Main weapon slot, larger at 9.7 percent of screen height and drawn 2.8
					// percent higher than the side slots.
					GUI.DrawTexture(new Rect(xPos + iconSize * 0.05f,yPos + iconSize * 0.1f ,iconSize * 0.9f,iconSize*0.9f),GAMEManagement_Script.GAME_weaponIcons[currentWeapon],ScaleMode.StretchToFill,true,1.0f);

					GUI.Label(new Rect(xPos,yPos,iconSize,iconSize),("" + PlayerConfiguration.KeyPRI).belnetecCorrectInputStrings(),GUIstyle_playerHud);
					// Clip ammo shows green above a quarter of the clip size and red otherwise,
					// e.g. more than 3 of 12. Taking bblock away lowers the text alpha by 0.25.
					if (weaponSysScript.weapArray[currentWeapon].inclipAmmo > WEAPONSManagerScript.weapArray[currentWeapon].weapClipSize * 0.25f)
						{
						GUIstyle_playerHud.normal.textColor = Color.green;
						}
					else
						{
						GUIstyle_playerHud.normal.textColor = Color.red;
						}
					GUIstyle_playerHud.normal.textColor -= bblock;
					Rect drawRect;		
					drawRect = new Rect(xPos,yPos + iconSize,iconSize,iconSize *0.3f);
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.018f * ScreenHeight);
					GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
					ScriptExtensions.belnetecGuiBox(drawRect,GAMEManagement_Script.tex_pixelWhite,new Color(0,0,0,0.3f));
					GUI.Label(drawRect,"" + Mathf.Clamp(weaponSysScript.weapArray[currentWeapon].inclipAmmo,0,WEAPONSManagerScript.weapArray[currentWeapon].weapClipSize),GUIstyle_playerHud);
					GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
					
					xPos += iconSize;
					yPos = ScreenHeight * 0.85f;
					iconSize = ScreenHeight * 0.07f;
					int drawAlphaState = 0;
				
					// RELOAD
					GUI.DrawTexture(new Rect(xPos,yPos,iconSize,iconSize),HUDtex_abilityBox,ScaleMode.StretchToFill,true,1.0f);
					// drawAlphaState 0 means no overlay, -1 a red spinner for a cooldown, and 1 a
					// green spinner for an active effect.
					if (anm_Reload.enabled)
						{
						GUI.color = new Color(1.0f,1.0f,1.0f,0.3f);
						drawAlphaState = -1;
						}
					GUI.DrawTexture(new Rect(xPos + iconSize * 0.05f,yPos + iconSize * 0.1f ,iconSize * 0.9f,iconSize*0.9f),
						HUDtex_ABReload,
						ScaleMode.StretchToFill,true,1.0f);
					GUIstyle_playerHud.normal.textColor = Color.white;
					string BindString = ("" + PlayerConfiguration.KeyRELOAD).belnetecCorrectInputStrings();
					GUI.Label(new Rect(xPos,yPos,iconSize,iconSize),BindString ,GUIstyle_playerHud);
					
					if (drawAlphaState != 0)
						{
						Color tmpColor = GUI.color;
						if (drawAlphaState == 1)
							{
							GUI.color = Color.green;
							}
						else
							{
							GUI.color = Color.red;
							}
						doHudLoading(xPos + iconSize/2,yPos + iconSize/2,iconSize);
						GUI.color = tmpColor;
						}

					if (weaponSysScript.weapArray[currentWeapon].carriedAmmo	> WEAPONSManagerScript.weapArray[currentWeapon].weapMaxCarriedAmmo * 0.25f)
						{
						GUIstyle_playerHud.normal.textColor = Color.green;
						}
					else
						{
						GUIstyle_playerHud.normal.textColor = Color.red;
						}
					GUIstyle_playerHud.normal.textColor -= bblock;
					drawRect = new Rect(xPos,yPos + iconSize,iconSize,iconSize *0.3f);
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.0156f * ScreenHeight);
					GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
					ScriptExtensions.belnetecGuiBox(drawRect,GAMEManagement_Script.tex_pixelWhite,new Color(0,0,0,0.3f));
					GUI.Label(drawRect,"" + Mathf.Clamp(weaponSysScript.weapArray[currentWeapon].carriedAmmo,0,WEAPONSManagerScript.weapArray[currentWeapon].weapMaxCarriedAmmo),GUIstyle_playerHud);
					GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
					GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					GUIstyle_playerHud.normal.textColor = Color.white;
					
					// UTIL ABILITY
					float equipRefillTime = 0;
					// Equipment slot: while char_EQUIPMENTTime is positive, the icon is dimmed and
					// shows the whole seconds left, cut down by the int cast.
					xPos += iconSize + ScreenHeight * 0.01f;
					drawAlphaState = 0;
					GUI.color = Color.white;
					GUIstyle_playerHud.normal.background = null;
					GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
					GUI.DrawTexture(new Rect(xPos,yPos,iconSize,iconSize),HUDtex_abilityBox,ScaleMode.StretchToFill,true,1.0f);
					if (char_EQUIPMENTTime > 0)
						{
						equipRefillTime = char_EQUIPMENTTime;
						GUI.color = new Color(1.0f,1.0f,1.0f,0.3f);
						drawAlphaState = -1;
						}
					
					GUI.DrawTexture(new Rect(xPos + iconSize * 0.05f,yPos + iconSize * 0.1f ,iconSize * 0.9f,iconSize*0.9f),
						GAMEManagement_Script.PICKUPSManagementScript.GAME_equipmentIcons[SCRIPTplayerData.equipmentType],
						ScaleMode.StretchToFill,true,1.0f);
					BindString = ("" +  PlayerConfiguration.KeyUSEEQUIP).belnetecCorrectInputStrings();
					GUI.Label(new Rect(xPos,yPos,iconSize,iconSize),BindString ,GUIstyle_playerHud);
					
					if (drawAlphaState != 0)
						{
						Color tmpColor = GUI.color;
						if (drawAlphaState == 1)
							{
							GUI.color = Color.green;
							}
						else
							{
							GUI.color = Color.red;
							}
						doHudLoading(xPos + iconSize/2,yPos + iconSize/2,iconSize);
						GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
						ScriptExtensions.customLabel(new Rect(xPos,yPos,iconSize,iconSize), "" + (int)equipRefillTime, 
								Mathf.FloorToInt(0.0265f * ScreenHeight),GUIstyle_playerHud);
						GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
						GUI.color = tmpColor;
						}
					
					// ABILITY
					yPos = ScreenHeight * 0.85f;
					iconSize = ScreenHeight * 0.07f;
					drawAlphaState = 0;
					GUI.color = Color.white;
					xPos += iconSize;
					GUI.DrawTexture(new Rect(xPos,yPos,iconSize,iconSize),HUDtex_abilityBox,ScaleMode.StretchToFill,true,1.0f);
					// Ability timer: positive means active, showing the seconds left in green;
					// from minus the recharge up to zero means cooling down, showing time plus
					// recharge in red. For example, a recharge of 10 and a timer of -4 show 6.
					if (char_ABILITYTime > -abilityArray[0].abilityRechargeTime)
						{
						if (char_ABILITYTime <= 0) // cooldown
							{
							equipRefillTime = char_ABILITYTime + abilityArray[0].abilityRechargeTime;
							drawAlphaState = -1;
							}
						else
							{
							equipRefillTime = char_ABILITYTime;
							drawAlphaState = 1;
							}
						GUI.color = new Color(1.0f,1.0f,1.0f,0.3f);
						}
					GUI.DrawTexture(new Rect(xPos + iconSize * 0.05f,yPos + iconSize * 0.1f ,iconSize * 0.9f,iconSize*0.9f),
						GAMEManagement_Script.PICKUPSManagementScript.GAME_abilityIcons[SCRIPTplayerData.abilityType],
						ScaleMode.StretchToFill,true,1.0f);
					BindString = ("" + PlayerConfiguration.KeyABILITY).belnetecCorrectInputStrings();
					GUI.Label(new Rect(xPos,yPos,iconSize,iconSize),BindString ,GUIstyle_playerHud);

					if (drawAlphaState != 0)
						{
						Color tmpColor = GUI.color;
						if (drawAlphaState == 1)
							{
							GUI.color = Color.green;
							}
						else
							{
							GUI.color = Color.red;
							}
						doHudLoading(xPos + iconSize/2,yPos + iconSize/2,iconSize);
						GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
						ScriptExtensions.customLabel(new Rect(xPos,yPos,iconSize,iconSize), "" + (int)equipRefillTime, 
								Mathf.FloorToInt(0.0265f * ScreenHeight),GUIstyle_playerHud);
						GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
						GUI.color = tmpColor;
						}
					
					if (!GAMEManagement_Script.GAME_isCOOP)
						{
						GUI.color = Color.white;
						GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
						// The match time is shown only when it is set and positive; otherwise
						// "--:--" is shown.
						if (GAMEManagement_Script.MATCH_MatchTime != GAMEManagement_Script.belnetecVar_Empty 
								&& GAMEManagement_Script.MATCH_MatchTime > 0)
							{
							ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - ScreenHeight * 0.1f
														,ScreenHeight * 0.009f,
															ScreenHeight * 0.2f,
																ScreenHeight * 0.1f)
																	,"Time:   " +  GAMEManagement_Script.FormatTime(GAMEManagement_Script.MATCH_MatchTime)
																		, Mathf.FloorToInt(0.016f * ScreenHeight),
																			GUIstyle_playerHud);	
							}
						else
							{
							ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - ScreenHeight * 0.1f
														,ScreenHeight * 0.009f,
															ScreenHeight * 0.2f,
																ScreenHeight * 0.1f),
																	"Time:   --:--",Mathf.FloorToInt(0.016f * ScreenHeight),GUIstyle_playerHud);
							}
						GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
						
						// Team -1 shows the player's points against the points limit. Otherwise
						// team 0's score is drawn on the left and team 1's on the right.
						if (playerTeam == -1)
							{
							float tmpLength;
							
							tmpLength = ScreenHeight * 0.08f 
								* ((float)HUDtex_scorePrevSolo.width 
									/ (float)HUDtex_scorePrevSolo.height);
							Rect bgRect = new Rect(ScreenWidth * 0.5f - tmpLength / 2,0,tmpLength,ScreenHeight * 0.08f)	;
							GUI.DrawTexture(bgRect
													,HUDtex_scorePrevSolo
													,ScaleMode.StretchToFill,true,1.0f);
							ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - bgRect.width * 0.2f,
														bgRect.height * 0.4f,
															bgRect.height,
																bgRect.height)
																	,"" + SCRIPTplayerData.playerPoints
																			, Mathf.FloorToInt(0.027f * ScreenHeight),Color.white
																				,GUIstyle_playerHud);
							ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f + bgRect.width * 0.1f,
														bgRect.height * 0.5f,
															bgRect.height,
																bgRect.height)
																	,"/ " + GAMEManagement_Script.MATCH_pointsLimit
																			, Mathf.FloorToInt(0.016f * ScreenHeight),Color.white
																				,GUIstyle_playerHud);
							}
						else
							{
							int displayTeamScore = GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[0];
							int displayEnemyScore = GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[1];
							
							float tmpLength = ScreenHeight * 0.08f 
													* ((float)HUDtex_scorePrevSolo.width 
															/ (float)HUDtex_scorePrevSolo.height);
							Rect bgRect = new Rect(ScreenWidth * 0.5f - tmpLength / 2,0,tmpLength,ScreenHeight * 0.08f);
							GUI.DrawTexture(bgRect
													,HUDtex_scorePrevTeam
													,ScaleMode.StretchToFill
													,true
													,1.0f);
							ScriptExtensions.customLabel(new Rect(bgRect.x + bgRect.width * 0.15f,
														bgRect.height * 0.4f,
															bgRect.height,
																bgRect.height),"" + displayTeamScore
																	,Mathf.FloorToInt(0.030f * ScreenHeight),Color.white
																		,GUIstyle_playerHud);
							ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f + bgRect.width * 0.1f,
														bgRect.height * 0.4f,
															bgRect.height,
																bgRect.height),"" + displayEnemyScore
																	,Mathf.FloorToInt(0.030f * ScreenHeight),Color.white
																		,GUIstyle_playerHud);
							}
				 		}
					}
				}
			else
				{
				// Remote players get a name tag only while their position is on screen. Coop
				// players and team-mates are tagged green, as "[protect]" when carrying a canister
				// and "[team mate]" otherwise.
				Vector3 targetLocationOnScreen = Camera.mainCamera.WorldToScreenPoint(transform.position);
				tmpGUIStyle.alignment = TextAnchor.MiddleCenter;
				if (myGuiText		!= string.Empty
						&& targetLocationOnScreen.x > 0 && targetLocationOnScreen.x < ScreenWidth 
							&& targetLocationOnScreen.y > 0 && targetLocationOnScreen.y < ScreenHeight )
					{
					string displayMe = myGuiText;
					if (GAMEManagement_Script.GAME_isCOOP
							|| (hostedGameMode.teamGame 
									&& playerTeam == GAMEManagement_Script.NETManagement_Script.localPlayerDataEntry.playerTeam))
						{
						if (playerHasCanister)
							{
							displayMe = "[protect]\n" + displayMe;
							}
						else
							{
							displayMe = "[team mate]\n" + displayMe;
							}
						GUI.color = Color.green;
						}
					
					ScriptExtensions.customLabel(new Rect(targetLocationOnScreen.x - 0.25f * ScreenHeight
											,ScreenHeight - targetLocationOnScreen.y - 0.025f * ScreenHeight
												,0.5f * ScreenHeight
													,0.05f * ScreenHeight),displayMe
										,Mathf.FloorToInt(0.017f * ScreenHeight)
											,tmpGUIStyle);
					}
				}				
			}
	}
	
	#endregion
	#region COOP
	
	/// <summary>
	/// Server handler for a coop purchase. The index must be valid in both the cost and name tables
	/// and the player must have enough points. A "Respawn" purchase adds a life; anything else is
	/// dropped for every peer two units in front of the buyer under a new view ID.
	/// </summary>
	[RPC]
	void SERVER_clientRequestDrop(int Type)
	{
		if (!isIndexInRange(PICKUPSManagementScript.ext_SupportObjectCosts, Type)
				|| !isIndexInRange(GAMEManagement_Script.PICKUPSManagementScript.ext_SupportObjectNames, Type))
			{
			return;
			}
		int requestCost = PICKUPSManagementScript.ext_SupportObjectCosts[Type];
		if (SCRIPTplayerData.playerPoints >= requestCost)
			{
			SCRIPTplayerData.playerPoints -= requestCost;
			if (GAMEManagement_Script.PICKUPSManagementScript.ext_SupportObjectNames[Type] == "Respawn")
				{
				SERVERManagement_Script.SERVER_updateLivesGlobal(SCRIPTplayerData.playerID,1);
				}
			else 
				{
				NetworkViewID tmpSOid = Network.AllocateViewID();
				GAMEManagement_Script.networkView.RPC("GLOBAL_dropSupportObject",RPCMode.All,
																tmpSOid,
																myNetworkView.viewID,
																plTrans.TransformPoint(Vector3.forward * 2),
																plTrans.rotation,
																Type);	
				}
			}
	}

	/// <summary>
	/// Server handler for the death menu: option 0 costs the server's cost for index 0, adds one
	/// life and marks a respawn request so the death section of Update respawns the player.
	/// </summary>
	[RPC]
	void SERVER_requestRespawnOption(int Type)
	{
		if (!isIndexInRange(PICKUPSManagementScript.ext_SupportObjectCosts, Type))
			{
			return;
			}
		int requestCost = PICKUPSManagementScript.ext_SupportObjectCosts[Type];
		if (SCRIPTplayerData.playerPoints >= requestCost)
			{
			SCRIPTplayerData.playerPoints -= requestCost;
			if (Type == 0)
				{
				SERVERManagement_Script.SERVER_updateLivesGlobal(SCRIPTplayerData.playerID,1);
				RespawnRequestSent = true;
				}
			}
	}
	
	/// <summary>
	/// Draws one box per connected player in a row: emblem and name, then points with a pulsing
	/// highlight for the local player, and a health bar for the others.
	/// </summary>
	private void displayCoopPlayerStats(float boxScale)
	{
		int localScaleCounter = 0;
		foreach (PlayerData obj in NETManagement_Script.playerList)
			{
			GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
			//backing
			Rect drawRect = new Rect(ScreenWidth * 0.04f + boxScale * localScaleCounter,
										ScreenHeight * 0.05f
											,boxScale,boxScale);
			ScriptExtensions.belnetecGuiBox(drawRect,
						GAMEManagement_Script.tex_pixelWhite,
							new Color(0,0,0,0.2f));
			Rect specialRect = new Rect(drawRect.x + ScreenHeight * 0.012f,
										drawRect.y + ScreenHeight * 0.012f,
											drawRect.width - ScreenHeight * 0.024f,
												drawRect.height - ScreenHeight * 0.024f);
			ScriptExtensions.belnetecGuiBox(specialRect,
						GAMEManagement_Script.GAME_IconsBackGrnd[obj.iconBackground],
							GAMEManagement_Script.GAME_playerColorArr[obj.iconBGColor]);
			ScriptExtensions.belnetecGuiBox(specialRect,
						GAMEManagement_Script.GAME_IconsForeGrnd[obj.iconForeground],
							GAMEManagement_Script.GAME_playerColorArr[obj.iconFGColor]);
			
			drawRect.height = boxScale * 0.15f;
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.015f * ScreenHeight);			
			ScriptExtensions.belnetecGuiBox(drawRect,
							GAMEManagement_Script.tex_pixelWhite,
							new Color(0,0,0,0.7f));
			GUI.Label(drawRect,obj.playerName,GUIstyle_playerHud);
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
				
			drawRect.x += ScreenHeight * 0.003f;
			drawRect.width -= ScreenHeight * 0.006f;
			if (obj.playerID.isMine)
				{
				drawRect.y += boxScale * 0.8f;
				drawRect.height = boxScale * 0.2f;
				// The pulse is 0.9 ± 0.12, so 0.78 to 1.02, clamped to 0.7 to 1.0, so it sits at
				// 1.0 near its peak.
				float blink = Mathf.Clamp((0.9f + Mathf.Sin(Time.time * 7) * 0.12f),0.7f,1.0f);
				ScriptExtensions.belnetecGuiBox(new Rect(drawRect.x + drawRect.height * 1.2f,drawRect.y,drawRect.width * 0.75f,drawRect.height),
							GAMEManagement_Script.tex_pixelWhite,
								new Color(1.0f,blink,blink - 0.3f,0.6f));
				ScriptExtensions.belnetecGuiBox(new Rect(drawRect.x,drawRect.y - drawRect.height * 0.2f,drawRect.height * 1.4f,drawRect.height * 1.4f),
							GAMEManagement_Script.tex_ResourceIcon,
								new Color(1.0f,blink, blink - 0.3f,0.6f));
				GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.024f * ScreenHeight);
				
				GUI.Label(new Rect(drawRect.x + drawRect.height * 1.2f,drawRect.y,drawRect.width * 0.75f,drawRect.height),"" + obj.playerPoints,GUIstyle_playerHud);
				}
			else
				{
				drawRect.y += boxScale * 0.85f;
				drawRect.height = boxScale * 0.15f;
				ScriptExtensions.belnetecGuiBox(drawRect,HUDtex_healthBG,Color.white);
				drawRect.width = Mathf.Clamp(obj.playerHealth,0,100) * 0.01f * drawRect.width;
				ScriptExtensions.belnetecGuiBox(drawRect,HUDtex_healthBAR,Color.white);
				}			
			
			localScaleCounter++;
			GUI.color = Color.white;
			}
	}
	
	/// <summary>
	/// Draws the "Open Shop" hint under the coop stats, pulsing with the same sine as the stats
	/// panel.
	/// </summary>
	private void displayCoopPrompt(float boxScale)
	{
		Rect drawRect = new Rect(ScreenWidth * 0.04f,
											ScreenHeight * 0.05f + boxScale
												,boxScale * 2,boxScale * 0.28f);
		float blink = Mathf.Clamp((0.9f + Mathf.Sin(Time.time * 7) * 0.12f),0.7f,1.0f);
		GUI.color = new Color(1.0f,blink,blink - 0.3f,1.0f);
		GAMEManagement_Script.GUIstyle_Main.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
		GAMEManagement_Script.GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
		ScriptExtensions.belnetecGuiBox(drawRect,
					GAMEManagement_Script.tex_pixelWhite,
							new Color(0,0,0,0.3f));
		string BindString = ("" + PlayerConfiguration.KeySHOP).belnetecCorrectInputStrings();
		GUI.Label(drawRect,"press [" + BindString + "] Open Shop",GAMEManagement_Script.GUIstyle_Main);
		GAMEManagement_Script.GUIstyle_Main.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
		GAMEManagement_Script.GUIstyle_Main.alignment = TextAnchor.UpperLeft;
		GUI.color = Color.white;
	}
	
	/// <summary>
	/// Draws five purchase buttons for support-object indices 0 to 4, so the cost and name tables
	/// need at least five entries. A button the player can't afford is labelled and disabled. A
	/// purchase closes the menu and locks the cursor.
	/// </summary>
	private void displayBuyMenu(float Scale)
	{
		Scale *= 1.2f;
		GUI.color = Color.white;
		float Slice = Scale * 1.1f;
		GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
		Rect blockRect = new Rect(ScreenWidth / 2 - Slice * 2
									,ScreenHeight / 2 - Slice / 1.5f
											,Slice * 5
												,Slice * 1.3f);
		ScriptExtensions.belnetecGuiBox(blockRect,
					GAMEManagement_Script.tex_pixelWhite,
						new Color(0,0,0,0.5f));
		blockRect.width = Slice * 5;
		blockRect.y += ScreenHeight * 0.002f;
		GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
		GUI.Label(blockRect,"PURCHASE EQUIPMENT",GUIstyle_playerHud);
		for (int i=0 ; i <= 4 ; i++)
			{
			GUI.enabled = true;
			GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
			int cost = PICKUPSManagementScript.ext_SupportObjectCosts[i];
			Rect drawRect = new Rect(ScreenWidth / 2 - Scale * 2 + Scale * i
									,ScreenHeight / 2 - Scale / 2
											, Scale, Scale);
			if (SCRIPTplayerData.playerPoints < cost)
				{
				GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
				GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.014f * ScreenHeight);
				GUI.color = Color.red;
				GUI.Label(drawRect,"NOT ENOUGH POINTS",GUIstyle_playerHud);
				GUI.color = Color.white;
				GUI.enabled = false;
				}
			GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
			GUIstyle_playerHud.normal.background = HUDtex_abilityBox;
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
			if (GUI.Button(drawRect,"",GUIstyle_playerHud))
				{
				if (Network.isServer)
					{
					SERVER_clientRequestDrop(i);
					}
				else
					{
					// A client sends the request and also takes the cost off its own copy of the
					// points; the server checks and deducts from its own copy.
					networkView.RPC("SERVER_clientRequestDrop",RPCMode.Server,i);
					SCRIPTplayerData.playerPoints -= cost;
					}
				player_inMenu = false;
				Screen.lockCursor = true;
				Screen.showCursor = false;
				CoopMenu_Displayed = false;
				}
			drawRect.y += Scale * 0.01f;
			GUIstyle_playerHud.normal.background = null;
			GUI.Label(drawRect,PICKUPSManagementScript.ext_SupportObjectNames[i],GUIstyle_playerHud);
			drawRect.height *= 0.2f;
			drawRect.x += Scale * 0.1f;
			drawRect.y += Scale * 0.76f;
			drawRect.width -= Scale * 0.2f;
			GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);

			ScriptExtensions.belnetecGuiBox(drawRect,
					GAMEManagement_Script.tex_pixelWhite,
						new Color(0,0,0,0.6f));
			GUI.Label(drawRect,"" + cost,GUIstyle_playerHud);
			GUI.DrawTexture(new Rect(drawRect.x,drawRect.y,drawRect.height,drawRect.height),
				GAMEManagement_Script.tex_ResourceIcon,
					ScaleMode.StretchToFill,
						true,
							1.0f);
			
			}
		GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
	}
	
	/// <summary>
	/// Draws a single post-death option, buying a respawn, shown for 60 points. It sends option
	/// index 0, which the server prices from its own table.
	/// </summary>
	private void displayDeathMenu(float Scale)
	{
		Scale *= 1.2f;
		GUI.color = Color.white;
		float Slice = Scale * 1.1f;
		GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
		Rect blockRect = new Rect(ScreenWidth / 2 - Slice * 1
									,ScreenHeight / 2 - Slice / 1.5f
											,Slice * 2
												,Slice * 1.3f);
		ScriptExtensions.belnetecGuiBox(blockRect,
					GAMEManagement_Script.tex_pixelWhite,
						new Color(0,0,0,0.5f));
		blockRect.y += ScreenHeight * 0.002f;
		GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
		GUI.Label(blockRect,"POST-LIFE OPTIONS",GUIstyle_playerHud);
		int[] cost = new int[]{60};
		string[] optName = new string[]{"BUY RESPAWN"};
		blockRect.width = Slice * 2;
		for (int i=0 ; i < 1 ; i++)
			{
			GUI.enabled = true;
			GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
			int cost2Pay = cost[i];
			Rect drawRect = new Rect(ScreenWidth / 2 - Scale * 1 + Scale * i
									,ScreenHeight / 2 - Scale / 2
											,Scale * 2, Scale);
			if (SCRIPTplayerData.playerPoints < cost2Pay)
				{
				GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
				GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.014f * ScreenHeight);
				GUI.color = Color.red;
				GUI.Label(drawRect,"NOT ENOUGH POINTS",GUIstyle_playerHud);
				GUI.color = Color.white;
				GUI.enabled = false;
				}
			GUIstyle_playerHud.alignment = TextAnchor.UpperCenter;
			GUIstyle_playerHud.normal.background = HUDtex_abilityBox;
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
			if (GUI.Button(drawRect,"",GUIstyle_playerHud))
				{
				if (Network.isServer)
					{
					SERVER_requestRespawnOption(i);
					}
				else
					{
					networkView.RPC("SERVER_requestRespawnOption",RPCMode.Server,i);
					SCRIPTplayerData.playerPoints -= cost2Pay;
					}
				player_inMenu = false;
				Screen.lockCursor = true;
				Screen.showCursor = false;
				CoopMenu_Displayed = false;
				}
			drawRect.y += Scale * 0.01f;	
			GUIstyle_playerHud.normal.background = null;
			GUI.Label(drawRect,optName[i],GUIstyle_playerHud);
			
			drawRect.height *= 0.2f;
			drawRect.x += Scale * 0.1f;
			drawRect.y += Scale * 0.76f;
			drawRect.width -= Scale * 0.2f;
			GUIstyle_playerHud.alignment = TextAnchor.MiddleCenter;
			GUIstyle_playerHud.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);

			ScriptExtensions.belnetecGuiBox(drawRect,
					GAMEManagement_Script.tex_pixelWhite,
						new Color(0,0,0,0.6f));
			GUI.Label(drawRect,"" + cost2Pay,GUIstyle_playerHud);
			GUI.DrawTexture(new Rect(drawRect.x,drawRect.y,drawRect.height,drawRect.height),
				GAMEManagement_Script.tex_ResourceIcon,
					ScaleMode.StretchToFill,true,1.0f);
			
			}
		GUIstyle_playerHud.alignment = TextAnchor.UpperLeft;
	}
	#endregion
	/// <summary>
	/// Draws the interaction prompt banner at 70 percent of screen height, with its width from the
	/// banner's aspect ratio and the text shifted right of the banner's icon area.
	/// </summary>
	private void displayInteractiveMessage()
	{
		Rect msgRect = new Rect(0,ScreenHeight * 0.7f,0,0);
		msgRect.width = ScreenWidth * 0.045f 
							* ((float)GAMEManagement_Script.BANNERtip.width 
									/ (float)GAMEManagement_Script.BANNERtip.height);
		msgRect.height = ScreenWidth * 0.045f;
		msgRect.x = ScreenWidth / 2 - msgRect.width / 2; 
		tmpGUIStyle.alignment = TextAnchor.MiddleCenter;
		GUI.DrawTexture(msgRect,
				GAMEManagement_Script.BANNERtip,
					ScaleMode.StretchToFill,
						true,
							1.0f);
		msgRect.x += ScreenWidth * 0.029f;
		msgRect.width -= ScreenWidth * 0.029f;
		msgRect.customLabel(my_interactionMessage,
			Mathf.FloorToInt(0.018f * ScreenHeight),
				tmpGUIStyle);

	}
	
	/// <summary>
	/// Both helpers turn every renderer under the crosshair target on or off; nothing happens
	/// before the target exists.
	/// </summary>
	public void showCrosshairs()
	{
		if (targetDir == null)
			{
			return;	
			}

		Renderer[] renderArr = targetDir.GetComponentsInChildren<Renderer>();
		foreach (Renderer tmpRender in renderArr)
			{
			tmpRender.enabled = true;
			}
	}
	
	public void hideCrosshairs()
	{
		if (targetDir == null)
			{
			return;	
			}

		Renderer[] renderArr = targetDir.GetComponentsInChildren<Renderer>();
		foreach (Renderer tmpRender in renderArr)
			{
			tmpRender.enabled = false;
			}
	}
	
	/// <summary>
	/// Trigger entry. Shows name text for the crosshair target unless camouflage is active.
	/// Registers vehicle seats, weapon pickups and canisters as interactables. On the server it
	/// handles ammo top-ups, cosmetic and health pickups, objectives, capture zones and death
	/// zones.
	/// </summary>
	void OnTriggerEnter(Collider TriggerObj)
	{	
		if (playerHealth <= 0)
			{
			return;
			}
		if (TriggerObj.gameObject.name.StartsWith("TargetDir"))
			{
			if (abilityArray[0].type != "camo")
				{
				show3DText();
				}
			else if (!charAbilityEnabled[char_ABILITYType])
				{
				show3DText();
				}
			}
		playerIsInTrigger = true;
		if (TriggerObj.transform.parent != null)
			{
			GameObject Gobj = TriggerObj.gameObject.transform.parent.gameObject;
			// Only colliders whose names end in "Seat" under a Vehicle-tagged parent become
			// vehicle interactables.
			if (Gobj.tag == "Vehicle" && TriggerObj.name.EndsWith("Seat")) interactableObjects.Add(TriggerObj);
			if (TriggerObj.tag == "GamePickup")
				{
				if (TriggerObj.transform.parent.name.StartsWith("pckup_Weapon"))
					{
					interactableObjects.Add(TriggerObj);
					WeaponPickupScript tmpWeapDetails = Gobj.GetComponent<WeaponPickupScript>();
					if (networkView.isMine)
						{
						tmpWeapDetails.displayInteractableMsg();
						}

					if (Network.isServer)
						{
						int weapType = tmpWeapDetails.typeOfWeapon;
						// Server ammo top-up from a weapon pickup the player already owns and
						// isn't full on. All of the pickup's ammo is added, and carried ammo is
						// capped at the maximum.
						if (weaponSysScript.weapArray[weapType].Owned
							&& weaponSysScript.weapArray[weapType].carriedAmmo < WEAPONSManagerScript.weapArray[weapType].weapMaxCarriedAmmo)
							{
							int maxTakeAll = 0;
							// maxTakeAll is the room left. For example, with a maximum of 60 and
							// 50 carried, the room is 10; a pickup with 6 extra and 8 in the clip
							// brings the player to 64, capped at 60.
							maxTakeAll = WEAPONSManagerScript.weapArray[weapType].weapMaxCarriedAmmo - weaponSysScript.weapArray[weapType].carriedAmmo;
							
							//local ammo
							int maxadd = 0;
							maxadd = tmpWeapDetails.extraAmmo + tmpWeapDetails.inClipAmmo;
							
							weaponSysScript.weapArray[weapType].carriedAmmo +=
								tmpWeapDetails.extraAmmo + tmpWeapDetails.inClipAmmo;

							//if have more ammo than carry max, clamp carry
							if (weaponSysScript.weapArray[weapType].carriedAmmo
								 > WEAPONSManagerScript.weapArray[weapType].weapMaxCarriedAmmo)
								{
								weaponSysScript.weapArray[weapType].carriedAmmo 
									= WEAPONSManagerScript.weapArray[weapType].weapMaxCarriedAmmo;
								}

							//Take away the difference
							int maxtakeaway = 0;
							maxtakeaway = tmpWeapDetails.extraAmmo;
							
							// The pickup gives up its extra ammo first and then its clip.
							// Continuing the example, extra becomes -4, which goes to 0; the
							// remainder is 10 − 6 = 4, so the clip goes from 8 to 4 and 4 rounds
							// stay on the ground.
							tmpWeapDetails.extraAmmo = tmpWeapDetails.extraAmmo - maxTakeAll;// we are trying to take this off extra ammo
							maxTakeAll = maxTakeAll - maxtakeaway; //but first we need to know how much to take off the inClip

							if (tmpWeapDetails.extraAmmo < 0)
								{
								tmpWeapDetails.extraAmmo = 0;
								}
							if(maxTakeAll < 0)
								{
								maxTakeAll = 0;
								}
							tmpWeapDetails.inClipAmmo = tmpWeapDetails.inClipAmmo - maxTakeAll;

							weaponSysScript.PlayAudioOneShot(weaponSysScript.getAmmoSfx,0.5f,225,50f);
							networkView.RPC("net_clientPickedUpAmmo",RPCMode.Others,
											weapType,0,weaponSysScript.weapArray[weapType].carriedAmmo);
							//destroy
							if (tmpWeapDetails.extraAmmo + tmpWeapDetails.inClipAmmo <= 0)
								{
								if (tmpWeapDetails.isMapWeap)
									{
									tmpWeapDetails.hide_mapWeapon();
									}
								else
									{
									Network.Destroy(Gobj.networkView.viewID);
									}
								}
							}
						}
					}
				else if(TriggerObj.transform.parent.name.StartsWith("Ext_Canister"))
					{
					interactableObjects.Add(TriggerObj);
					
					}
				if (Network.isServer && TriggerObj.tag == "GamePickup")
					{
					//SERVER
					if (TriggerObj.transform.parent != null && TriggerObj.transform.parent.name.StartsWith("pckup_Color"))
						{
						// Cosmetic pickups are handed to the pickups manager with their type and
						// variant, and their lifetime is set to zero.
						pckup_Script tmpPI = Gobj.GetComponent<pckup_Script>();
						GAMEManagement_Script.PICKUPSManagementScript.doPickup(networkView.viewID,tmpPI.iType,tmpPI.iVariant,TriggerObj.transform.position);
						tmpPI.crrntLifeTime    = 0;
						}
					else if (TriggerObj.transform.parent != null && TriggerObj.transform.parent.name.StartsWith("pckup_Emblem"))
						{
						pckup_Script tmpPI = Gobj.GetComponent<pckup_Script>();
						GAMEManagement_Script.PICKUPSManagementScript.doPickup(networkView.viewID,tmpPI.iType,tmpPI.iVariant,TriggerObj.transform.position);
						tmpPI.crrntLifeTime    = 0;
						}
					else if (TriggerObj.transform.parent != null && TriggerObj.transform.parent.name.StartsWith("pckup_Accessory"))
						{
						pckup_Script tmpPI = Gobj.GetComponent<pckup_Script>();
						GAMEManagement_Script.PICKUPSManagementScript.doPickup(networkView.viewID,tmpPI.iType,tmpPI.iVariant,TriggerObj.transform.position);
						tmpPI.crrntLifeTime    = 0;
						}
					else if (TriggerObj.transform.parent != null && TriggerObj.transform.parent.name.StartsWith("pckup_Health"))
						{
						// A health pickup adds 15 when below 100; a result such as 95 + 15 = 110
						// is capped at 100 by Update's health sync.
						if (playerHealth < 100)
							{
							playerHealth += 15;
							GAMEManagement_Script.PICKUPSManagementScript.getHealth(networkView.viewID,15);
							}
						pckup_Script tmpPI = Gobj.GetComponent<pckup_Script>();
						tmpPI.crrntLifeTime    = 0;
						}
					}
				}
			// Objective triggers. The server records who is interacting. Control points let anyone
			// interact; other modes let the player act on the other team's objective. Touching
			// your own CTF flag while it is away from home returns it.
			if (Gobj.name.StartsWith("GameMode_"))
				{
				interactableObjectiveScript = Gobj.GetComponent<GameObjectiveScript>();
				if (Network.isServer)
					{
					interactableObjectiveScript.AddInteractingPlayer(this);
					}
				if (hostedGameMode.Type == "CON") // CONTROL POINTS
					{
						if (myNetworkView.isMine)
							{
							interactableObjectiveScript.doPlayerInteraction(true);
							}
					}
				else
					{
					if (playerTeam != interactableObjectiveScript.gameObjectID)
						{
							if (myNetworkView.isMine)
								{
								interactableObjectiveScript.doPlayerInteraction(true);
								}
						}
					else
						{
						if (hostedGameMode.Type == "CTF" // CTF
								&& !interactableObjectiveScript.atHome
									&& Network.isServer)
							{
							interactableObjectiveScript.ResetTime += 9999.0f;
							MESSAGEManagementScript.msg_AddKillMessage(PlayersName,
																		"RETURNED",
																			GAMEManagement_Script.GAME_teamNAMESArr[interactableObjectiveScript.gameObjectID]
																				+ "'s " 
																					+ interactableObjectiveScript.typeOfGameObject);
							MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,64,0);
							// Mathf.Repeat(team + 1, 2) gives the other team in a two-team match:
							// team 0 becomes 1 and team 1 becomes 0.
							MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,65,0);
							}
						else
							{
							if (interactableObjectiveScript != null)
								{
								interactableObjectiveScript.doPlayerInteraction(false);
								}
							}
						}
					}
				}
			}
		if (Network.isServer && TriggerObj.tag == "GamePickup" && TriggerObj.name.StartsWith("ObjectiveCapZone"))
			{
			ObjectiveScoreZone_Script tmpScoreScript = TriggerObj.GetComponent<ObjectiveScoreZone_Script>();
			bool easyCapOverride = false;
			// A capture counts when easy capture is "yes", or when the scoring team's own
			// objective is at home; the player must also carry an objective matching the zone's
			// team during play.
			if (GAMEManagement_Script.MATCH_EasyCapture == "yes")
				{
				easyCapOverride = true;
				}
			else if(tmpScoreScript.GameObjectScript.atHome)
				{
				easyCapOverride = true;
				}
				
			if (easyCapOverride)
				{
				if (playerHasObjective
						&& playerTeam == tmpScoreScript.gameObjectID
							&& GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing)
					{
						if (hostedGameMode.teamGame)
							{
							SERVERManagement_Script.SERVER_updateTeamScoreGlobal(playerTeam,1);
							SERVERManagement_Script.doScoreAddition(this,hostedGameMode.expGain);
							}
						if (hostedGameMode.teamGame)
							{
							if (playerTeam == 0)
								{
								MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,66,0);		
								}
							else
								{
								MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,67,0);
								}
							}
						SERVERManagement_Script.SERVER_updatePointsGlobal(networkView.viewID,1);
						MESSAGEManagementScript.msg_AddKillMessage(PlayersName,"CAPTURED",
							GAMEManagement_Script.GAME_teamNAMESArr[currentlyHeldObjectiveScript.gameObjectID]
								+ "'s flag");
					SERVER_CarrierScoreFlag(this.networkView);
					}
				}
			}
		if (Network.isServer && TriggerObj.name == "DeathZone")
			{
				// A death zone deals 999 damage with the player as the attacker.
				SERVERManagement_Script.SERVER_dealInstantDamage_player(networkView.viewID,networkView.viewID,0,999);	
			}
	}

	/// <summary>
	/// Trigger exit. Clears the name text, drops the collider from interactables, hides pickup and
	/// objective prompts, and on the server stops counting the player as interacting. Leaving smoke
	/// shows the name text and crosshair again.
	/// </summary>
	void OnTriggerExit(Collider collider)
	{
		GameObject rootNode = null;
		if (collider.transform.parent != null)
			{
			rootNode = collider.transform.parent.gameObject;
			}
		
		if (collider.gameObject.name.StartsWith("TargetDir"))
			{
			myGuiText = string.Empty;
			}

		interactableObjects.Remove(collider);
		if(collider.tag == "GamePickup" && rootNode != null && rootNode.name.StartsWith("pckup_Weapon"))
			{
			WeaponPickupScript tmpWeapDetails = rootNode.GetComponent<WeaponPickupScript>();
			tmpWeapDetails.hideInteractableMsg();
			}
		if (collider.transform.parent != null && interactableObjectiveScript != null && collider.gameObject.transform.parent.name.StartsWith("GameMode_"))
			{
			interactableObjectiveScript.hideInteractableMsg();
			if (Network.isServer)
				{
				interactableObjectiveScript.RemoveInteractingPlayer(this);
				}
			interactableObjectiveScript = null;
			}
		playerIsInTrigger = false;
		if (collider.gameObject.name == "smokeArea")
			{
			show3DText();
			showCrosshairs();
			}
	}
	
	/// <summary>
	/// Finds the nearest interactable by horizontal distance, ignoring height, and handles the use
	/// key for it: take an unowned weapon, pick up a canister, or enter or hijack a vehicle seat.
	/// Null entries left by destroyed objects are taken out.
	/// </summary>
	private void doInteractablesSearch()
	{
		Collider collidedWith = null;
		float shortestDistance = 99999.0f;
		Collider tmpCOL = null;
		for(int i = 0 ; i < interactableObjects.Count ; i++)
			{
			if (interactableObjects[i] == null)
				{
				interactableObjects.RemoveAt(i);
				}
			else
				{
				tmpCOL = interactableObjects[i].collider;
				float tmpShortestDist = Vector2.Distance(new Vector2(plTrans.position.x,plTrans.position.z),
																new Vector2(tmpCOL.transform.position.x,tmpCOL.transform.position.z));
				if (tmpShortestDist < shortestDistance)
					{
					collidedWith = tmpCOL;
					shortestDistance = tmpShortestDist;
					}
				}
			}
		if (collidedWith == null)
			{
			return;
			}
		GameObject resortsIn = null;
		if (collidedWith.transform.parent != null)
			{
			resortsIn = collidedWith.transform.parent.gameObject;
			}
		else
			{
			resortsIn = collidedWith.gameObject;
			}
		if (resortsIn.name.StartsWith("pckup_Weapon"))
			{ 
			WeaponPickupScript tmpWeapDetails = resortsIn.GetComponent<WeaponPickupScript>();
			if(!weaponSysScript.weapArray[tmpWeapDetails.typeOfWeapon].Owned)
				{
				my_interactionMessage = "Press [" + PlayerConfiguration.KeyUSE + "] to take \n[" + tmpWeapDetails.weapName + "]";
				}
			
			if (Input.GetKeyDown(PlayerConfiguration.KeyUSE))
				{
				int weapType = tmpWeapDetails.typeOfWeapon;
				if(!weaponSysScript.weapArray[weapType].Owned)
					{
					if (Network.isServer)
						{
						client_RequestWeaponPickup(tmpWeapDetails.networkView.viewID,unused);
						}
					else
						{
						networkView.RPC("client_RequestWeaponPickup",RPCMode.Server,tmpWeapDetails.networkView.viewID);
						}
					}
				}
			}
		else if(resortsIn.name.StartsWith("Ext_Canister") && !playerHasCanister)
			{
			ext_CanisterScript tmpExtScript = resortsIn.GetComponent<ext_CanisterScript>();
			my_interactionMessage = "Press [" + PlayerConfiguration.KeyUSE + "] to take \n[Canister]";
			if (Input.GetKeyDown(PlayerConfiguration.KeyUSE))
				{
				tmpExtScript.attemptPickup(myNetworkView.viewID);
				}
			}
		else if (resortsIn.tag == "Vehicle" && playerInVehicle_seat == 0 && Input.GetKeyDown(PlayerConfiguration.KeyUSE) && Time.time > UseKeyResetTime)
			{
			UseKeyResetTime = UseKeyDelay + Time.time;
			// The seat collider named "DriverSeat" is seat 0 and any other is seat 1. An empty
			// seat asks to enter; an occupied one asks to hijack.
			int seat = collidedWith.name == "DriverSeat" ? 0 : 1;
			if ((resortsIn.GetComponent(typeof(Vehicle)) as Vehicle).veh_PassengersScripts[seat] == null)
				SERVERManagement_Script.client_VehicleEntranceRequest(networkView.viewID, resortsIn.networkView.viewID, seat);
			else
				SERVERManagement_Script.client_VehicleHijackRequest(networkView.viewID, resortsIn.networkView.viewID, seat);
			}
	}
	
	/// <summary>
	/// Use key on an objective while not carrying one: CTF and Bomb Carrier ask the server to pick
	/// it up, and Eradication asks to act on a node.
	/// </summary>
	private void interactWithObjective()
	{
		if (!playerHasObjective)
			{
			if (hostedGameMode.Type == "CTF" 
					// CTF / BCARRIERS
						|| hostedGameMode.Type == "BCN")
				{
				if (Network.isServer)
					{
					client_RequestObjectivePickup(networkView.viewID,
											interactableObjectiveScript.networkView.viewID, unused);
					}
				else
					{
					networkView.RPC("client_RequestObjectivePickup",RPCMode.Server,
										networkView.viewID,
											interactableObjectiveScript.networkView.viewID);
					}
				}
			else if (hostedGameMode.Type == "ERAD") //ERAD
				{
				if (Network.isServer)
					{
					client_RequestNODEInteract(interactableObjectiveScript.networkView.viewID, unused);
					}
				else
					{
					networkView.RPC("client_RequestNODEInteract",RPCMode.Server,
											interactableObjectiveScript.networkView.viewID);
					}
				}
			}
	}
	
	/// <summary>
	/// While the player is alive and already inside a trigger, standing in "_CamZone" tells the
	/// game setup that the camera zone is active.
	/// </summary>
	void OnTriggerStay(Collider TriggerObj)
	{
		if (playerHealth <= 0)
			{
			return;
			}
		if (!playerIsInTrigger)
			{
			return;
			}
		playerIsInTrigger = true;
		if(TriggerObj.gameObject.name == "_CamZone")
			{
			GAMEManagement_Script.cam_isInZone = true;
			}
	}
	
	/// <summary>
	/// Server: drops whatever is carried. A canister is also dropped as a world object by the
	/// weapon system.
	/// </summary>
	[RPC]
	public void SERVER_DropGameObjectives()
	{
		if (playerHasObjective)
			{
			client_SERVER_CarrierLoseObjective(networkView);
			}
		else if (playerHasCanister)
			{
			client_SERVER_CarrierLoseObjective(networkView);
			weaponSysScript.doCanisterDrop();
			}
	}
	
	/// <summary>
	/// Owner entry point for dropping: runs the server method directly when hosting or sends it to
	/// the server.
	/// </summary>
	public void ext_CanisterDrop()
	{
		if (Network.isServer)
			{
			SERVER_DropGameObjectives();
			}
		else
			{
			myNetworkView.RPC("SERVER_DropGameObjectives",RPCMode.Server);
			}
	}
	
	/// <summary>
	/// Server: a capture updates the weapon model, clears the carry, marks the objective as scored
	/// and tells other peers the carrier lost it.
	/// </summary>
	private void SERVER_CarrierScoreFlag(NetworkView carrier)
	{
		weaponSysScript.updateCurrentWeaponModel();
		playerHasObjective = false;
		currentlyHeldObjectiveScript.GameObject_GetScored();
		networkView.RPC("client_CarrierLoseObjective",RPCMode.Others);
	}
	
	/// <summary>
	/// Applied on other peers when a carrier loses an objective or canister; clears both flags and
	/// resets the owner's objective hint.
	/// </summary>
	[RPC]
	void client_CarrierLoseObjective()
	{
		playerHasObjective = false;
		playerHasCanister = false;
		if (myNetworkView.isMine)
			{
			GAMEManagement_Script.MESSAGEManagementScript.currentObjective = "Grab a [canister]";
			}
		weaponSysScript.updateCurrentWeaponModel();
	}
	
	/// <summary>
	/// Server: an objective carrier drops it and the team owner goes back to -1; a canister carrier
	/// just loses the canister. Other peers are told the same. Outside coop, a drop message and
	/// team messages follow.
	/// </summary>
	public void client_SERVER_CarrierLoseObjective(NetworkView carrier)
	{
		if (!playerHasCanister)
			{
			playerHasObjective = false;
			currentlyHeldObjectiveScript.GameObject_GetDropped();
			playerObjectiveHeld_TeamOwner = -1;
			}
		else
			{
			playerHasCanister = false;
			if (myNetworkView.isMine)
				{
				GAMEManagement_Script.MESSAGEManagementScript.currentObjective = "Grab a [canister]";
				}
			}
		weaponSysScript.updateCurrentWeaponModel();
		networkView.RPC("client_CarrierLoseObjective",RPCMode.Others);
		if (GAMEManagement_Script.GAME_isCOOP)
			{
			return;
			}
		string objectName = string.Empty;
		if (!hostedGameMode.teamGame 
				|| currentlyHeldObjectiveScript.gameObjectID == -1)
			{
			objectName = "the " + currentlyHeldObjectiveScript.typeOfGameObject;
			}
		else
			{
			objectName = GAMEManagement_Script.GAME_teamNAMESArr[currentlyHeldObjectiveScript.gameObjectID]
						+ "'s " + currentlyHeldObjectiveScript.typeOfGameObject;
			}
		MESSAGEManagementScript.msg_AddKillMessage(PlayersName,"DROPPED",objectName);
		if (hostedGameMode.Type == "CTF")  // CTF
			{
			if (playerTeam != currentlyHeldObjectiveScript.gameObjectID)
				{
				MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,68,0);
				MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,69,0);
				}
			}
		else if (hostedGameMode.Type == "BCN")  // B-CRR
			{
			MESSAGEManagementScript.msg_SendGameMessage(netOwner,true,121,0);
			}
	}
	
	/// <summary>
	/// Marks the player as carrying a canister on this peer and updates the weapon model shown.
	/// </summary>
	[RPC]
	public void client_GetCanisterGlobal()
	{
		playerHasCanister = true;
		weaponSysScript.updateCurrentWeaponModel();
	}
	
	[RPC]
	void client_GetObjectiveGlobal(NetworkViewID requestID,int Objectives_TeamOwner)
	{
		playerHasObjective = true;
		playerObjectiveHeld_TeamOwner = Objectives_TeamOwner;
	}
	
	/// <summary>
	/// Server handler for objective pickup. Dead players are ignored and in CTF a team can't pick
	/// up its own flag. Otherwise the carrier is set, the objective is marked taken, other peers
	/// are told, and grab messages go to the teams.
	/// </summary>
	[RPC]
	void client_RequestObjectivePickup(NetworkViewID requestID,NetworkViewID pickupID,NetworkMessageInfo info)
	{
		if (playerHealth <= 0)
			{
			return;
			}
		NetworkView pickupNetView = NetworkView.Find(pickupID);
		currentlyHeldObjectiveScript = pickupNetView.gameObject.GetComponent<GameObjectiveScript>();
		if (hostedGameMode.Type == "CTF"
				&& currentlyHeldObjectiveScript.gameObjectID == playerTeam)
			{// You shouldnt be able to pickup a flag that is yours
			return;
			}
		playerHasObjective = true;
		playerObjectiveHeld_TeamOwner = currentlyHeldObjectiveScript.gameObjectID;
		currentlyHeldObjectiveScript.GameObject_GetTaken(requestID);
		networkView.RPC("client_GetObjectiveGlobal",RPCMode.Others,requestID,playerObjectiveHeld_TeamOwner);
		string objectName = string.Empty;
		if (!hostedGameMode.teamGame 
				|| currentlyHeldObjectiveScript.gameObjectID == -1)
			{
			objectName = "the " + currentlyHeldObjectiveScript.typeOfGameObject;
			}
		else
			{
			objectName = GAMEManagement_Script.GAME_teamNAMESArr[currentlyHeldObjectiveScript.gameObjectID]
						+ "'s " + currentlyHeldObjectiveScript.typeOfGameObject;
			}
		MESSAGEManagementScript.msg_AddKillMessage(PlayersName,"GRABBED",objectName);
		if (hostedGameMode.teamGame)
			{
			if (hostedGameMode.Type == "BCN")
				{
				if (playerTeam != currentlyHeldObjectiveScript.gameObjectID)
					{
					MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,123,0);
					MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,124,0);
					}
				}
			else if (hostedGameMode.Type == "CTF")
				{
				if (playerTeam != currentlyHeldObjectiveScript.gameObjectID)
					{
					if (playerTeam == 0)
						{
						MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,62,0);
						}
					else
						{
						MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,63,0);
						}
					}
				else
					{
					MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam,2),false,70,0);
					}
				}
			}
		else
			{
			if (hostedGameMode.Type == "BCN")
				{
				if (myNetworkView.isMine)
					{
					MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,123,0);
					}
				else
					{
					MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,124,0);
					}
				}
			}
	}
	
	/// <summary>
	/// Server handler for a node. The node processes the player; acting on your own team's node is
	/// reported as defusing, and on the other's as arming, with team messages.
	/// </summary>
	[RPC]
	void client_RequestNODEInteract(NetworkViewID pickupID, NetworkMessageInfo info)
	{
		if (playerHealth <= 0)
			{
			return;
			}
		NetworkView pickupNetView = NetworkView.Find(pickupID);
		GameObjectiveScript tmpObjSc = pickupNetView.gameObject.GetComponent<GameObjectiveScript>();
		tmpObjSc.Node_Processed(this);
		string objectName = GAMEManagement_Script.GAME_teamNAMESArr[tmpObjSc.gameObjectID]
					+ "'s node";
		if (tmpObjSc.gameObjectID == playerTeam)
			{
			MESSAGEManagementScript.msg_AddKillMessage(PlayersName,"is diffusing",objectName);
			}
		else
			{
			MESSAGEManagementScript.msg_AddKillMessage(PlayersName,"is arming",objectName);
			MESSAGEManagementScript.msg_SendToTeam(playerTeam,false,94,0); //Node_sentByUs
			MESSAGEManagementScript.msg_SendToTeam((int)Mathf.Repeat(playerTeam + 1,2),false,91,0); //enemy
			}
	}
	
	/// <summary>
	/// Sent by the server to the peer that picked up a weapon. The new weapon becomes current with
	/// zero ammo until global_GetAmmoFromServer arrives, the old weapon appears as a pickup, and
	/// the old pickup's trigger leaves the interactables.
	/// </summary>
	[RPC]
	void getAndDropWeapon(NetworkViewID pickupID,Vector3 pickupPos,Quaternion pickupRot,int typeOfWeap,int newWeap,NetworkViewID oldPickupID)
	{
		currentWeapon = newWeap;
		weaponSysScript.weapArray[newWeap].Owned = true;
		weaponSysScript.weapArray[newWeap].inclipAmmo = 0;
		weaponSysScript.weapArray[newWeap].carriedAmmo = 0;
		weaponSysScript.weapArray[typeOfWeap].Owned = false;
		weaponSysScript.weapArray[typeOfWeap].inclipAmmo = 0;
		weaponSysScript.weapArray[typeOfWeap].carriedAmmo = 0;
		PICKUPSManagementScript.createClientPickupEquipment(pickupID,pickupPos,pickupRot,typeOfWeap);
		NetworkView itt = NetworkView.Find(oldPickupID);
		interactableObjects.Remove(itt.transform.Find("triggerArea").collider);
	}
	/// <summary>
	/// Swaps weapons with the ammo given, marks the dropped weapon unowned, and creates its pickup
	/// on this peer.
	/// </summary>
	[RPC]
	void DropWeaponGlobal(NetworkViewID pickupID,Vector3 pickupPos,Quaternion pickupRot,int typeOfWeap,int newWeap,int inclip, int extra)
	{
		currentWeapon = newWeap;
		weaponSysScript.weapArray[newWeap].Owned = true;
		weaponSysScript.weapArray[newWeap].inclipAmmo = inclip;
		weaponSysScript.weapArray[newWeap].carriedAmmo = extra;
		weaponSysScript.weapArray[typeOfWeap].Owned = false;
		weaponSysScript.weapArray[typeOfWeap].inclipAmmo = 0;
		weaponSysScript.weapArray[typeOfWeap].carriedAmmo = 0;
		PICKUPSManagementScript.createClientPickupEquipment(pickupID,pickupPos,pickupRot,typeOfWeap);
	}
	
	/// <summary>
	/// Server: on death, drops any objective, leaves objective triggers, throws every owned weapon
	/// except indices 13 and 14 as a pickup, and spawns a health pickup. On every fourth death
	/// outside boot camp it also drops one of the player's cosmetic items.
	/// </summary>
	public void dropAllOwnedEquipment()
	{
		#region objectiveDrop
		if (playerHasObjective)
			{
			SERVER_DropGameObjectives();
			currentlyHeldObjectiveScript.GameObject_GetDropped();
			}
		if (interactableObjectiveScript != null)
			{
			interactableObjectiveScript.RemoveInteractingPlayer(this);
			interactableObjectiveScript = null;
			}
		#endregion
		#region weaponDrop
		// Each dropped weapon gets a new view ID and a server-side pickup with its ammo; other
		// peers create matching pickups under that ID.
		for(int weap = 0 ; weap < weaponSysScript.numOfWeaps ; weap ++)
			{
			if (weaponSysScript.weapArray[weap].Owned 
					&& weap != 13 && weap != 14)
				{
				NetworkViewID tmpWPid = Network.AllocateViewID();
				PICKUPSManagementScript.createServerPickupEquipment
					(tmpWPid,plRight_Weapon.transform.position,plRight_Weapon.transform.rotation,weap,
									weaponSysScript.weapArray[weap].inclipAmmo,
										weaponSysScript.weapArray[weap].carriedAmmo);

				GAMEManagement_Script.networkView.RPC("createClientPickupEquipment",RPCMode.Others
						,tmpWPid,plRight_Weapon.transform.position,
								plRight_Weapon.transform.rotation,weap);
				}
			}
		#endregion

		PICKUPSManagementScript.networkView.RPC("createServerHealthPickup",RPCMode.All,
													Network.AllocateViewID(),plTrans.position);
			
			
		
		
		livesTillDrop = livesTillDrop - 1;
		if (livesTillDrop <= 0)
			{
			livesTillDrop = 4;
			}
		else
			{
			return;
			}
		
		if (GAMEManagement_Script.Game_isBOOTCAMP)
			{
			return;
			}
		#region itemDrop
		int tmpDropChance = 0;
		// Integer Random.Range leaves out the upper bound: 0 to 3 picks colour, emblem background,
		// emblem foreground or accessory, and the colour case picks primary or secondary with a 0
		// or 1 draw.
		tmpDropChance = UnityEngine.Random.Range(0,4);
		int dropID = 0;
		if (tmpDropChance == 0)
			{
			if (UnityEngine.Random.Range(0,2) == 1)
				{
				dropID = SCRIPTplayerData.colorPrimary;
				}
			else
				{
				dropID = SCRIPTplayerData.colorSecondary;
				}
			}
		else if(tmpDropChance == 1)
			{
			dropID = SCRIPTplayerData.iconBackground;
			}
		else if(tmpDropChance == 2)
			{
			dropID = SCRIPTplayerData.iconForeground;
			}
		else if(tmpDropChance == 3)
			{
			dropID = SCRIPTplayerData.accessoryType;
			}
		NetworkViewID tmpIID = Network.AllocateViewID();
		PICKUPSManagementScript.networkView.RPC("createServerPickupItem",RPCMode.All,
										tmpIID,plTrans.position,tmpDropChance,dropID);
		#endregion
	}
	
	/// <summary>
	/// Removes a weapon pickup on a peer after the server has handed it out.
	/// </summary>
	[RPC]
	void global_PickupDestroy(NetworkViewID oldPickupID)
	{
		Destroy(NetworkView.Find(oldPickupID).gameObject);
	}
	
	/// <summary>
	/// Server handler for taking a weapon pickup. It is accepted only from this player's owner and
	/// only for a pickup whose trigger is in reach. The current weapon is thrown down as a new
	/// pickup and the requester gets getAndDropWeapon; then ownership and ammo swap, the requester
	/// gets the ammo, and the pickup is hidden or destroyed.
	/// </summary>
	[RPC]
	void client_RequestWeaponPickup(NetworkViewID pickupID, NetworkMessageInfo info)
	{
		NetworkView pickupNetView = NetworkView.Find(pickupID);
		if (pickupNetView == null || info.sender != networkView.owner
				|| !interactableObjects.Contains(pickupNetView.transform.Find("triggerArea").collider))
			{
			return;
			}
		WeaponPickupScript tmpWeapDetails = pickupNetView.gameObject.GetComponent<WeaponPickupScript>();
		//drop weapon
		NetworkViewID tmpWPid = Network.AllocateViewID();
		// The thrown weapon keeps its clip and carried ammo; peers other than the requester only
		// create its pickup.
		PICKUPSManagementScript.createServerPickupEquipment(tmpWPid,plRight_Weapon.transform.position,
													plTrans.rotation,currentWeapon,
							weaponSysScript.weapArray[currentWeapon].inclipAmmo,
								weaponSysScript.weapArray[currentWeapon].carriedAmmo);
		foreach (NetworkPlayer player in Network.connections)
			{
			if (player != info.sender)
				{
				GAMEManagement_Script.networkView.RPC("createClientPickupEquipment",player,
								tmpWPid,plRight_Weapon.transform.position,
								plRight_Weapon.transform.rotation,currentWeapon);
				}
			else
				{
				networkView.RPC("getAndDropWeapon",player,tmpWPid,plRight_Weapon.transform.position,
						plRight_Weapon.transform.rotation,currentWeapon,tmpWeapDetails.typeOfWeapon,pickupID);
				}
			}
		
		//give player pickup info
		weaponSysScript.weapArray[currentWeapon].Owned = false;
		weaponSysScript.weapArray[currentWeapon].inclipAmmo = 0;
		weaponSysScript.weapArray[currentWeapon].carriedAmmo = 0;

		weaponSysScript.weapArray[tmpWeapDetails.typeOfWeapon].Owned = true;
		weaponSysScript.weapArray[tmpWeapDetails.typeOfWeapon].inclipAmmo = tmpWeapDetails.inClipAmmo;
		weaponSysScript.weapArray[tmpWeapDetails.typeOfWeapon].carriedAmmo = tmpWeapDetails.extraAmmo;
		currentWeapon = tmpWeapDetails.typeOfWeapon;
		if (info.sender != Network.player)
			{
			networkView.RPC("global_GetAmmoFromServer",info.sender,tmpWeapDetails.typeOfWeapon,
										tmpWeapDetails.inClipAmmo,tmpWeapDetails.extraAmmo);
			}
		
		interactableObjects.Remove(tmpWeapDetails.transform.Find("triggerArea").collider);
		
		if (tmpWeapDetails.isMapWeap)
			{
			tmpWeapDetails.hide_mapWeapon();
			}
		else
			{
			Destroy(tmpWeapDetails.gameObject);
			networkView.RPC("global_PickupDestroy",RPCMode.Others,pickupID);
			}
	}
	
	/// <summary>
	/// Stops the reload clip and the weapon's audio source, cutting off any reload sound.
	/// </summary>
	void stopReloading()
	{
		AnimEnt.animation.Stop(anm_Reload.name);
		weaponSysScript.audio.Stop();
	}
	
	/// <summary>
	/// Starts the weapon's own reload clip at its reload speed and plays its sound. Setting
	/// currentWeaponReloadTime to 0 starts the server's reload timer in Update, which refills the
	/// ammo.
	/// </summary>
	[RPC]
	void remote_doReloadAnim(int weapID)
	{
		anm_Reload = AnimEnt.animation[weaponSysScript.weapArray[weapID].reloadName];
		anm_Reload.AddMixingTransform(upperBodyAnimsTransform);
		anm_Reload.layer = 5;
		anm_Reload.time = 0;
		anm_Reload.speed = weaponSysScript.weapArray[weapID].reloadSpd;
		AnimEnt.animation.CrossFade(anm_Reload.name);
		currentWeaponReloadTime = 0;
		currentWeaponReloadSpeed = weaponSysScript.weapArray[weapID].reloadSpd;
		weaponSysScript.dolocal_ReloadSound(weapID);
	}
	
	/// <summary>
	/// Both ammo RPCs are ignored until the avatar and weapon system exist.
	/// </summary>
	[RPC]
	public void global_updateCurrentAmmo(int equipmentID, int inclipAmmo)
	{
		if (!avatarCreated)
			{
			return;
			}
		weaponSysScript.weapArray[equipmentID].inclipAmmo = inclipAmmo;
	}
	
	[RPC]
	public void global_GetAmmoFromServer(int equipmentID, int inclipAmmo,int carriedAmmo)
	{
		if (!avatarCreated)
			{
			return;
			}
		weaponSysScript.weapArray[equipmentID].inclipAmmo = inclipAmmo;
		weaponSysScript.weapArray[equipmentID].carriedAmmo = carriedAmmo;
	}
	
	/// <summary>
	/// Sets the carried ammo after a pickup top-up and lets the weapon system play the pickup
	/// feedback.
	/// </summary>
	[RPC]
	public void net_clientPickedUpAmmo(int weapType, int inclip, int carried)
	{
		weaponSysScript.weapArray[weapType].carriedAmmo = carried;
		weaponSysScript.pickupAmmo();
	}
	
	/// <summary>
	/// Server handler for a reload. The index must be valid in both weapon arrays, and an owned
	/// weapon other than the current one becomes current. Nothing happens when the clip is full and
	/// nothing is carried. Otherwise the reload plays here and on every peer except the sender.
	/// </summary>
	[RPC]
	void client_RequestReload(NetworkViewID requestID,int equipmentID,NetworkMessageInfo info)
	{
		if (!isIndexInRange(weaponSysScript.weapArray, equipmentID)
				|| !isIndexInRange(WEAPONSManagerScript.weapArray, equipmentID))
			{
			return;
			}
		#region additionalCheckPoint
		if (equipmentID != currentWeapon && weaponSysScript.weapArray[equipmentID].Owned)
			{
			currentWeapon = equipmentID;
			myNetworkView.RPC("rpc_updateEquipment_Global",RPCMode.Others,currentWeapon);
			}
		#endregion
		if (weaponSysScript.weapArray[currentWeapon].inclipAmmo == WEAPONSManagerScript.weapArray[currentWeapon].weapClipSize
			&& weaponSysScript.weapArray[currentWeapon].carriedAmmo <= 0)
			{
			return;
			}
		remote_doReloadAnim(currentWeapon);
		foreach (NetworkPlayer player in Network.connections)
			{
			if (player != info.sender)
				{
				networkView.RPC("remote_doReloadAnim",player,currentWeapon);
				}
			}
	}
	
	/// <summary>
	/// Owner entry point for reloading. A client plays the reload clip at once and sends the
	/// request, so the animation doesn't wait for the network.
	/// </summary>
	public void clientTriggeredReload()
	{
		if (weaponSysScript.weapArray[currentWeapon].inclipAmmo == WEAPONSManagerScript.weapArray[currentWeapon].weapClipSize
			&& weaponSysScript.weapArray[currentWeapon].carriedAmmo <= 0)
			{
			return;
			}
		if (Network.isServer)
			{
			client_RequestReload(networkView.viewID,currentWeapon,unused);
			}
		else
			{
			networkView.RPC("client_RequestReload",RPCMode.Server,networkView.viewID,currentWeapon);
			remote_doReloadAnim(currentWeapon);
			}
	}
	
	[RPC]
	void remote_PlayerWeaponUseage(int equipmentID, Vector3 sourcePos,Vector3 my_CrosshairPosition)
	{
		weaponSysScript.weaponActivate_Global(equipmentID,sourcePos,my_CrosshairPosition);
	}
	
	/// <summary>
	/// Server handler for firing. An empty clip plays the empty click everywhere. A listen server
	/// fires the weapon effects itself; a dedicated server only takes one round. Every player other
	/// than the sender and the server then replays the shot.
	/// </summary>
	[RPC]
	void doSERVER_WeaponUseRequest(int equipmentID, Vector3 sourcePos,
									Vector3 my_CrosshairPosition, NetworkMessageInfo info)
	{
		if (!isIndexInRange(weaponSysScript.weapArray, equipmentID)
				|| !isIndexInRange(WEAPONSManagerScript.weapArray, equipmentID))
			{
			return;
			}
		if (weaponSysScript.weapArray[equipmentID].inclipAmmo <= 0)
			{
			weaponSysScript.weaponEmpty_Global();
			networkView.RPC("get_EmptyWeapTriggered",RPCMode.Others);	
			return;
			}
		if(!GAME_isDEDICATED)
			{
			weaponSysScript.weaponActivate_Global(equipmentID,sourcePos,my_CrosshairPosition);
			}
		else
			{
			weaponSysScript.weapArray[equipmentID].inclipAmmo = weaponSysScript.weapArray[equipmentID].inclipAmmo - 1;
			}
		foreach (PlayerData obj in NETManagement_Script.playerList)
			{
			if (obj.player != info.sender && obj.player != Network.player)
				{
				networkView.RPC("remote_PlayerWeaponUseage",obj.player,equipmentID,sourcePos,my_CrosshairPosition);
				}
			}
	}
	
	/// <summary>
	/// Owner entry point for firing. A client fires its own effects at once and asks the server,
	/// which skips the sender when replaying.
	/// </summary>
	public void clientTriggeredWeapon(Vector3 sourcePos)
	{
		if (Network.isServer)
			{
			doSERVER_WeaponUseRequest(currentWeapon,sourcePos,my_CrosshairPosition,unused);
			}
		else
			{
			weaponSysScript.weaponActivate_Global(currentWeapon,sourcePos,my_CrosshairPosition);
			networkView.RPC("doSERVER_WeaponUseRequest",RPCMode.Server,currentWeapon,sourcePos,my_CrosshairPosition);
			}
	}
	
	[RPC]
	void get_EmptyWeapTriggered()
	{
		weaponSysScript.weaponEmpty_Global();	
	}
	
	public void triggerEmptyWeap()
	{
		weaponSysScript.weaponEmpty_Global();	
		networkView.RPC("get_EmptyWeapTriggered",RPCMode.Others);	
	}
	
	[RPC]
	void remote_PlayerBolterUseage(NetworkViewID boltShotViewID, Vector3 sourcePos,Vector3 my_CrosshairPosition)
	{
		weaponSysScript.bolterActivate_Global(boltShotViewID,sourcePos,my_CrosshairPosition);
	}
	
	/// <summary>
	/// Server handler for weapon slot 4: an empty clip clicks everywhere; otherwise the shot is
	/// fired here and sent to every connection except the sender.
	/// </summary>
	[RPC]
	void doSERVER_BolterUseRequest(NetworkViewID boltShotViewID, Vector3 sourcePos,
									Vector3 my_CrosshairPosition, NetworkMessageInfo info)
	{
		if (weaponSysScript.weapArray[4].inclipAmmo <= 0)
			{
			weaponSysScript.weaponEmpty_Global();
			networkView.RPC("get_EmptyWeapTriggered",RPCMode.Others);	
			return;
			}
			weaponSysScript.bolterActivate_Global(boltShotViewID,sourcePos,my_CrosshairPosition);

			foreach (NetworkPlayer player in Network.connections)
				{
				if (player != info.sender)
					{
					networkView.RPC("remote_PlayerBolterUseage",player,boltShotViewID,sourcePos,my_CrosshairPosition);
					}
				}
	}
	
	/// <summary>
	/// The bolt's view ID is allocated by the firing peer and shared, so every copy of the
	/// projectile uses the same ID. The fired counter goes up on every attempt.
	/// </summary>
	public void clientTriggeredBolter(Vector3 sourcePos)
	{
		NetworkViewID boltShotViewID = Network.AllocateViewID();
		if (Network.isServer)
			{
			doSERVER_BolterUseRequest(boltShotViewID,sourcePos,my_CrosshairPosition,unused);
			}
		else
			{
			weaponSysScript.bolterActivate_Global(boltShotViewID,sourcePos,my_CrosshairPosition);
			networkView.RPC("doSERVER_BolterUseRequest",RPCMode.Server,
											boltShotViewID,sourcePos,my_CrosshairPosition);
			}
			SCRIPTplayerData.dat_totFIRED++;
	}

	[RPC]
	void remote_PlayerEquipmentUseage(NetworkViewID equipmentViewID, int equipmentID, 
										Vector3 sourcePos, Quaternion sourceRot, float equipmentTossForces)
	{
		weaponSysScript.equipmentToss_Global(equipmentViewID,equipmentID,
											sourcePos, sourceRot, equipmentTossForces);
		char_EQUIPMENTTime = equipmentArray[0].equipmentRechargeTime;
	}
	
	/// <summary>
	/// Server handler for equipment. It is refused while the recharge is running, otherwise starts
	/// the recharge coroutine. Deployable items are placed two units in front of the body. The item
	/// gets a new view ID and is thrown here and on all other peers.
	/// </summary>
	[RPC]
	void doSERVER_EquipmentUseRequest(Vector3 sourcePos, Quaternion sourceRot, float equipmentTossForces)
	{
		if(char_EQUIPMENTTime > 0)
			{
			return;
			}
		
		StartCoroutine("equipmentProcess_DoRecharge");
		if (equipmentArray[0].isDeployable)
			{
			sourcePos = transform.TransformPoint(Vector3.forward * 2);
			}
		NetworkViewID equipmentViewID = Network.AllocateViewID();
		weaponSysScript.equipmentToss_Global(equipmentViewID,char_EQUIPMENTType,
											sourcePos, sourceRot, equipmentTossForces);
		networkView.RPC("remote_PlayerEquipmentUseage",RPCMode.Others,
					equipmentViewID,char_EQUIPMENTType, sourcePos, sourceRot, equipmentTossForces);
	}
	
	/// <summary>
	/// Owner entry point for equipment. The throw force sent is the distance to the crosshair
	/// clamped to 15 to 30, e.g. 40 units sends 30 and 10 sends 15. A client starts its own
	/// recharge at once.
	/// </summary>
	public void clientTriggeredEquipment()
	{
		if (char_EQUIPMENTTime > 0)
			{
			return;
			}
		float tmpForce = 0;
		float height = 0;
		float dis = Vector3.Distance(targetDirTrans.position,plTrans.position);
		tmpForce = dis * weaponSysScript.FragTossForce;
		tmpForce *= dis / 50;
		tmpForce = Mathf.Clamp(tmpForce,weaponSysScript.FragTossForce * 8,weaponSysScript.FragTossForce * 16);
		height = tmpForce / 10;
		tmpForce = Mathf.Clamp(dis,15,30);
		if (Network.isServer)
			{
			doSERVER_EquipmentUseRequest(plLeft_hand.position, pl_lookDirection, tmpForce);
			}
		else
			{
			networkView.RPC("doSERVER_EquipmentUseRequest",RPCMode.Server,
										plLeft_hand.position, pl_lookDirection,tmpForce);
			char_EQUIPMENTTime = equipmentArray[0].equipmentRechargeTime;
			}
	}
	
	[RPC]
	void remote_PlayerRocketUseage(NetworkViewID rocketViewID, 
					Vector3 sourcePos, Quaternion sourceRot)
	{
		weaponSysScript.rocketUse_Global(rocketViewID, sourcePos, sourceRot);
	}
	
	/// <summary>
	/// Server handler for weapon slot 11: an empty clip clicks everywhere; otherwise a projectile
	/// with a new view ID is launched here and on all other peers.
	/// </summary>
	[RPC]
	void doSERVER_RocketUseRequest(Vector3 sourcePos, Quaternion sourceRot)
	{
		if (weaponSysScript.weapArray[11].inclipAmmo <= 0)
			{
			weaponSysScript.weaponEmpty_Global();
			networkView.RPC("get_EmptyWeapTriggered",RPCMode.Others);	
			return;
			}
		NetworkViewID rocketViewID = Network.AllocateViewID();
		remote_PlayerRocketUseage(rocketViewID, sourcePos,sourceRot);
		networkView.RPC("remote_PlayerRocketUseage",RPCMode.Others,
						rocketViewID,sourcePos,sourceRot);
	}
	
	/// <summary>
	/// The owner plays the muzzle fire effect at once, then asks the server to launch from the
	/// muzzle along the look direction.
	/// </summary>
	public void clientTriggeredRocket()
	{
		Vector3 muzzlePos = weaponSysScript.crrntWeap_muzTransform.position;
		weaponSysScript.createWeaponFireEffects(11);
		if (Network.isServer)
			{
			doSERVER_RocketUseRequest(muzzlePos,pl_lookDirection);
			}
		else
			{
			networkView.RPC("doSERVER_RocketUseRequest",RPCMode.Server,
					muzzlePos,pl_lookDirection);
			}
	}
	
	[RPC]
	void remote_PlayerGLUseage(NetworkViewID rocketViewID, 
					Vector3 sourcePos, Quaternion sourceRot)
	{
		weaponSysScript.GLUse_Global(rocketViewID, sourcePos, sourceRot);
	}
	
	/// <summary>
	/// Server handler for weapon slot 10, following the same check, allocate and send pattern as
	/// the slot 11 launcher.
	/// </summary>
	[RPC]
	void doSERVER_GLUseRequest(Vector3 sourcePos, Quaternion sourceRot)
	{
		if (weaponSysScript.weapArray[10].inclipAmmo <= 0)
			{
			weaponSysScript.weaponEmpty_Global();
			networkView.RPC("get_EmptyWeapTriggered",RPCMode.Others);	
			return;
			}
		NetworkViewID rocketViewID = Network.AllocateViewID();
		remote_PlayerGLUseage(rocketViewID, sourcePos,sourceRot);
		networkView.RPC("remote_PlayerGLUseage",RPCMode.Others,
						rocketViewID,sourcePos,sourceRot);
	}
	
	public void clientTriggeredGL()
	{
		Vector3 muzzlePos = weaponSysScript.crrntWeap_muzTransform.position;
		weaponSysScript.createWeaponMuzzleEffects(10);
		if (Network.isServer)
			{
			doSERVER_GLUseRequest(muzzlePos,pl_lookDirection);
			}
		else
			{
			networkView.RPC("doSERVER_GLUseRequest",RPCMode.Server,
					muzzlePos,pl_lookDirection);
			}
	}
	
	/// <summary>
	/// Moving the slash clip just past time 0 makes the time-0 checks in Update treat the swing as
	/// started while the state switches to the sword attack.
	/// </summary>
	public void clientTriggeredSword()
	{
		if (anm_SwordSlash.time == 0)
			{
			anm_SwordSlash.time = 0.01f;
			currentUpperBody_AnimState = anmStateUpper_SwrdAtck;
			}
	}
	
	/// <summary>
	/// Received by a peer that joined late: sets this player's current weapon and health, and
	/// resets the upper-body state markers so the hold pose plays.
	/// </summary>
	[RPC]
	void sendThisPlayerInfoToNewPlayers(int weap,float health)
	{
		currentWeapon = weap;
		previousUpperBody_AnimState = -1;
		stampUpperBody_AnimState = -1;
		playerHealth = health;
		SCRIPTplayerData.playerHealth = playerHealth;
	}
	/// <summary>
	/// When another peer's player connects after the lobby, this player sends its weapon, health
	/// and any carried canister to that peer's owner only.
	/// </summary>
	void OnNewPlayerConnect(NetworkViewID newPlayer)
	{
		if (newPlayer.isMine || newPlayer == myNetworkView.viewID)
			{
			return;
			}
		if (GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Lobby)
			{
			myNetworkView.RPC("sendThisPlayerInfoToNewPlayers",newPlayer.owner,currentWeapon,playerHealth);	
			if (playerHasCanister)
				{
				myNetworkView.RPC("client_GetCanisterGlobal",newPlayer.owner);
				}
			}
	}
	
	void OnEradicationObjectiveDestroy(int teamID)
	{
	}
}
