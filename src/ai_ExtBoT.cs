/*
 * Runs a networked bot character built on characterScript. A setup coroutine finds the rig's
 * bones, sets up layered animation states, equips the starting weapon and keeps the bot hidden
 * until it is ready, then starts a per-frame loop. On the server that loop chooses upper- and
 * lower-body animation states from movement and weapon data, fires timed melee and item-toss
 * effects, and sends positions and state changes to other peers by RPC. On clients the loop
 * replays buffered server snapshots with interpolation. Hit requests from clients go to the
 * server, which applies damage and credits the attacker; at zero health every peer drops pickups,
 * spawns a ragdoll and destroys the bot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Many members used here (playerHealth, AnimEnt, the anm_* states, the anmState* integers,
/// GAMEManagement_Script) are not declared in this class and come from characterScript.
/// </summary>
public class ai_ExtBoT : characterScript {
	/// <summary>
	/// Enabled at the end of inovStart, after the spawn animation. Each server frame reads
	/// movePosition, isGrounded and the sprint and walk flags from it to pick the lower-body
	/// animation.
	/// </summary>
	public ai_BodyController MOVEScript;
	/// <summary>
	/// Overwritten in setupAnimEnt with the ai_WeaponsController found on the instantiated
	/// right-hand weapon, so any value set in the inspector is replaced.
	/// </summary>
	public ai_WeaponsController WEAPONScript;
	/// <summary>
	/// Assigned to the weapon object's network view in inovStart, so all peers address the same
	/// weapon view.
	/// </summary>
	public NetworkViewID WEAPSys_viewID;
	
	private LineRenderer aiDebugLine;
	
	/// <summary>
	/// Set by the char_DoSpawnAnimation RPC. It makes a client also wait on the spawn animation in
	/// inovStart, which the server does anyway.
	/// </summary>
	private bool ai_DoDropinAnimation;
	
	/// <summary>
	/// Passed to every other bot's OnFriendlyDied when this bot dies, and sent to newly connected
	/// clients.
	/// </summary>
	public int ai_Class;
	/// <summary>
	/// Zero means no ability. Otherwise abilityType is ai_Module - 1, so a module of 3 gives
	/// ability 2.
	/// </summary>
	public int ai_Module;
	public float ai_Ease;
	/// <summary>
	/// Index into weapArray. It selects the bot's colours, its accessory and its first weapon.
	/// </summary>
	public int ai_StartWeap;
	
	public int myNumOfLives = 0;
	
	public int aiState_attack = 1;
	public int aiState_melee = 2;
	
	/// <summary>
	/// Latch so the equipment effect fires once per toss clip. It is re-armed when the toss clip's
	/// time returns to 0.
	/// </summary>
	private bool canTossItem = true;
	/// <summary>
	/// Shared latch for pistol, rifle and sword swings, so each swing deals damage once. It is
	/// re-armed only when all three clips are back at time 0.
	/// </summary>
	private bool canDealMeleeDamage = true;
	
	/// <summary>
	/// Read every server frame. While true, and no melee clip is running, the upper body switches
	/// to a melee state.
	/// </summary>
	public bool ai_doMelee;
	/// <summary>
	/// Cleared as soon as an item toss is started or refused, so each request is handled once.
	/// </summary>
	public bool ai_doEquipment;
	public int ai_CurrentState;
	public int aiState_hunt;
	
	/// <summary>
	/// Counts deaths down in dropAllOwnedEquipment. Starting from 4, the fourth death reaches 0,
	/// resets it to 4 and drops a cosmetic item.
	/// </summary>
	public int livesTillDrop = 4;
			
	public NetworkViewID ai_viewID;
	public ai_ManagementScript AI_ManagementScript;
	public ExtractionGameManager EXTScript;
	public weapons_manager WEAPONSManagerScript;
	public pickupsManager PICKUPSManagementScript;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	/// <summary>
	/// Static, so every instance shares one value. Each setupAnimEnt overwrites it and then parents
	/// its new weapon to it at once.
	/// </summary>
	public static new Transform plRight_hand;
	[System.NonSerialized]
	public Transform plLeft_hand;
	[System.NonSerialized]
	public Transform plSpineMain;
	public GameObject plRight_Weapon;
	/// <summary>
	/// Time of the last upper-body state RPC. synchronize_localStateData sends at most one every
	/// 0.1 s.
	/// </summary>
	private float upperBodySendDelay = 0.0f;
	/// <summary>
	/// -1 differs from any state, so the first comparison always sends.
	/// </summary>
	private int LastSentState_UpperBody = -1;
	private int LastSentState_LowerBody = -1;
	private int LastSentState_Fire_Key = -1;
	private int LastSentState_Alt_Key = -1;
	private int LastSentState_ActionKey = -1;
	
	/// Interpolation -- SET FROM ENEMY SPAWN SCRIPT
	[System.NonSerialized]
	public float position_UPDATERATE = 0.05f;
	[System.NonSerialized]
	public float position_UpdateTimeStamp = 0.0f;
	/// <summary>
	/// While false, the server sends no position or animation-state updates.
	/// </summary>
	public bool interpolation_isEnabled = false;
	/// <summary>
	/// One server snapshot kept by clients. angularVelocity is stored as zero on receipt, so
	/// extrapolation never adds rotation.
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
	/// Clients draw the bot this many seconds in the past, so two received snapshots usually
	/// surround the drawn time.
	/// </summary>
	public double m_InterpolationBackTime = 0.2;
    /// <summary>
    /// Beyond the newest snapshot, motion is projected forward only while the gap is under this
    /// many seconds.
    /// </summary>
    public double m_ExtrapolationLimit = 0.5f;
    /// <summary>
    /// Newest snapshot at index 0. Older ones shift toward the end and the 21st is dropped.
    /// </summary>
    State[] m_BufferedState = new State[20];
    /// <summary>
    /// Number of valid entries in m_BufferedState, capped at its length of 20.
    /// </summary>
    int m_TimestampCount;
	
	/// <summary>
	/// Adds 0.5 to the inherited per-tick fire damage.
	/// </summary>
	private void Start () {
		fireBurnDamage += 0.5f;
	}
	
	#region Initialization
	/// <summary>
	/// Step order matters. plTrans and the manager references must be set before setupAnimEnt,
	/// which reads plTrans and PICKUPSManagementScript. setupAnimEnt must run before WEAPONScript
	/// is used, because it creates that component.
	/// </summary>
	private IEnumerator inovStart () {
		isBot = true;
		
		playerHealth = 100.0f;
		lastHealth = playerHealth;
		myRagdollType = 1;
		FactionArmorType = 4;
		
		plTrans = this.transform;
		plRigidbody = rigidbody;
		myNetworkView = this.gameObject.networkView;
		
		// Physics no longer turns the body. Rotation comes only from code: snapshots on clients
		// and movement on the server.
		rigidbody.freezeRotation = true;
		
		WEAPONSManagerScript = GAMEManagement_Script.WEAPONManagement_Script;
		PICKUPSManagementScript = GAMEManagement_Script.PICKUPSManagementScript;
		SERVERManagement_Script = GAMEManagement_Script.SERVERManagement_Script;
		OBJECTSManagerScript = GAMEManagement_Script.OBJECTSManagerScript;
		
		// Given before setupAnimEnt calls AnimEventScript.init.
		AnimEventScript.PICKUPSManagementScript = PICKUPSManagementScript;
		
		// The field held a prefab and now holds the clone, parented to the bot and hidden until
		// showOnRadar turns it on.
		gameRadarBlip = Instantiate(gameRadarBlip,transform.position,transform.rotation) as GameObject;
		gameRadarBlip.renderer.enabled = false;
		gameRadarBlip.transform.parent = plTrans;
		
		//Script Player Class Data
		SCRIPTplayerData = new PlayerData();

		// Finds bones, instantiates the weapon and configures all clips. The hide and colour steps
		// below depend on what it creates.
		setupAnimEnt();
		
		//HIDE AI during Setup
		hide_ThisPlayer();
			
		// The weapon class of ai_StartWeap decides the bot's colours. The float entries are
		// truncated to int.
		SCRIPTplayerData.colorPrimary = (int)WEAPONSManagerScript.weapArray[ai_StartWeap].ai_eliteColor[0]; //ai_StartWeap is Weapon Class. Index 0 is Color Primary
		SCRIPTplayerData.colorSecondary = (int)WEAPONSManagerScript.weapArray[ai_StartWeap].ai_eliteColor[1]; //ai_StartWeap is Weapon Class. Index 1 is Color Secondary			
		
		SCRIPTplayerData.equipmentType = char_EQUIPMENTType;
		equipment_Initialize();
		
		// A module of 0 skips ability setup entirely.
		if(ai_Module != 0) {
			SCRIPTplayerData.abilityType = ai_Module - 1;
			ability_Initialize();
		}
		
		
		// Defaults to the bot's own view ID. GLOBAL_doLocalDeath spawns a plain ragdoll while it
		// still matches and a bolted one otherwise.
		deathBolt_ID = myNetworkView.viewID;
		
		pl_setupPlayerColor();
			
		WEAPONScript.currentWeapon = ai_StartWeap;
		WEAPONScript.gameObject.networkView.viewID = WEAPSys_viewID;
		// Used by createAccessory and as a possible cosmetic drop on death.
		SCRIPTplayerData.accessoryType = WEAPONSManagerScript.weapArray[ai_StartWeap].ai_accessoryType;
		
		WEAPONScript.enabled = true;
		
		// Only creates a model when none is equipped yet.
		if(pl_EquippedAccessory == null) {
			createAccessory();
		}
		
		interpolation_isEnabled = true;
		
		//UNHIDE AI After Setup
		unhide_ThisPlayer();
		
		
		// The server always plays the drop-in. A client plays it only after the spawn RPC. Waiting
		// until anm_Spawn.enabled turns false holds the bot in place until the clip ends.
		if(ai_DoDropinAnimation || Network.isServer) {
			AnimEnt.animation.CrossFade(anm_Spawn.name,0.08f);
			while (anm_Spawn.enabled == true) {
				//Animation Is Spawn
				yield return null;
			}
			AnimEnt.animation.CrossFade(anm_Stand.name,0.08f);
		}
		
		// Movement starts only after the drop-in, so the bot does not walk during the spawn clip.
		MOVEScript.enabled = true;
		StartCoroutine("inovUpdate");
		
		//Play Intro Audio
		if(Random.Range(0,4) == 1) {
			// Random.Range(0,4) with ints returns 0 to 3, so the intro line plays about one time
			// in four.
			playGlobalAudio("audioEvent_introSpeech");
		}
		
	}
	
	/// <summary>
	/// The spawn RPC can arrive before setupAnimEnt has assigned anm_Spawn, so this waits a frame
	/// at a time until it exists.
	/// </summary>
	private IEnumerator char_PlaySpawnAnimation() {
		while(anm_Spawn == null) {
			yield return null;
		}
		AnimEnt.animation.CrossFade(anm_Spawn.name,0.08f);
	
	}
	
	[RPC]
	void char_DoSpawnAnimation() {
		StartCoroutine("char_PlaySpawnAnimation");
		ai_DoDropinAnimation = true;
	}
	
	/// <summary>
	/// A null entry in the accessory array means no model. Each accessoryManager under the new
	/// model is given this bot.
	/// </summary>
	void createAccessory() {
		if(GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType] != null) {
			pl_EquippedAccessory = Instantiate(GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType], transform.position, Quaternion.identity) as GameObject;
			
			accessoryManager[] aMe = pl_EquippedAccessory.GetComponentsInChildren<accessoryManager>();
			foreach(accessoryManager currAm in aMe) {
				currAm.init(this);
			}
		}
	}
	
	/// <summary>
	/// Matches child transforms by exact name. If a name is absent, that field keeps its earlier
	/// value. Layers then decide priority: 0 lower-body loops, 1 speed slide, 2 weapon holds, 3
	/// recoil and bow, 4 sprint and hit, 5 melee, reload and spawn, 10 item toss.
	/// </summary>
	void setupAnimEnt() {
		Transform[] allKids =  GetComponentsInChildren<Transform>(); 
		foreach (Transform child in allKids) 
		{
			if(child.name == "spine1") {
				upperBodyAnimsTransform = child;
			}
			if(child.name == "FullBody_Ctrl") {
				lowerBodyAnimsTransform = child;
			}
			if(child.name == "R_palm") {
				plRight_hand = child;
			}
			if(child.name == "L_hand") {
				plLeft_hand = child;
			}
			if(child.name == "spine2") {
				plSpineMain = child;
			}
			if(child.name == "R_ankle") {
				plRight_foot = child;
			}
			if(child.name == "L_ankle") {
				plLeft_foot = child;
			}
			if(child.name == "BaseModel") {
				pl_AvatarRenderer = child.renderer;
			}
			
			if(child.name == "flameBurn") {
				myVFX_burn = child.particleSystem;
				// The burn effect starts switched off. processPersistentEffects turns it on while
				// fireBurnTime is positive.
				GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn,false);
			}
			if(child.name == "empElec") {
				myVFX_shock = child.particleSystem;
				myVFX_shock.enableEmission = false;
			}
			
			// Accessory pieces start hidden and are recorded, with their materials, in both
			// renderer lists.
			if(child.tag == "accessory") {
				child.renderer.enabled = false;
				
				playerRendererList.Add(new CS_pl_defRenderers(child, child.renderer.materials));
				pl_crrnt_RendererList.Add(child.renderer);
			}
		}
		
		plTrans.rotation = Quaternion.identity;
		
		//Remote Player Weapon Setup
		plRight_Weapon = Instantiate(plRight_Weapon,plRight_hand.position,plRight_hand.rotation) as GameObject;
		plRight_Weapon.transform.parent = plRight_hand;
		WEAPONScript = plRight_Weapon.GetComponent(typeof(ai_WeaponsController)) as ai_WeaponsController;
		
		//SET UP ANIMATIONS
		anm_PistolHold = AnimEnt.animation["SmlEquip"];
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
		
		//UPPER BODY
		anm_SmlRecoil = AnimEnt.animation["SmlShot"];
		anm_SmlRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_SmlRecoil.speed = 0.40f;
		anm_SmlRecoil.layer = 3;
		anm_SmlRecoil.time = 0.0f;
		anm_SmlRecoil.blendMode = AnimationBlendMode.Blend;
		anm_SmlRecoil.wrapMode = WrapMode.Clamp;
		
		anm_MedRecoil = AnimEnt.animation["MedShot"];
		anm_MedRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_MedRecoil.speed = 0.3f;
		anm_MedRecoil.layer = 3;
		anm_MedRecoil.time = 0.0f;
		anm_MedRecoil.blendMode = AnimationBlendMode.Blend;
		anm_MedRecoil.wrapMode = WrapMode.Clamp;
		
		anm_ShotgunRecoil = AnimEnt.animation["ShotgunShot"];
		anm_ShotgunRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_ShotgunRecoil.speed = 0.40f;
		anm_ShotgunRecoil.layer = 3;
		anm_ShotgunRecoil.time = 0.0f;
		anm_ShotgunRecoil.blendMode = AnimationBlendMode.Blend;
		anm_ShotgunRecoil.wrapMode = WrapMode.Clamp;
		
		anm_SniperRecoil = AnimEnt.animation["SniperShot"];
		anm_SniperRecoil.AddMixingTransform(upperBodyAnimsTransform);
		anm_SniperRecoil.speed = 0.40f;
		anm_SniperRecoil.layer = 3;
		anm_SniperRecoil.time = 0.0f;
		anm_SniperRecoil.blendMode = AnimationBlendMode.Blend;
		anm_SniperRecoil.wrapMode = WrapMode.Clamp;
		
		anm_SwordSlash = AnimEnt.animation["SwrdMelee"];
		anm_SwordSlash.AddMixingTransform(upperBodyAnimsTransform);
		anm_SwordSlash.speed = 0.5f;
		anm_SwordSlash.layer = 5;
		anm_SwordSlash.time = 0.0f;
		anm_SwordSlash.blendMode = AnimationBlendMode.Blend;
		anm_SwordSlash.wrapMode = WrapMode.Clamp;
		
		anm_BowPull = AnimEnt.animation["BowPull"];
		anm_BowPull.AddMixingTransform(upperBodyAnimsTransform);
		// Speed 0 means the pull clip does not advance on its own while playing. Its length is
		// kept in bowPullAnimLength.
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
		anm_PistolMelee.time = 0.0f;
		anm_PistolMelee.blendMode = AnimationBlendMode.Blend;
		// With WrapMode.Once the clip rewinds to time 0 when it finishes. The loop relies on that
		// 0 to re-arm damage and allow the next swing.
		anm_PistolMelee.wrapMode = WrapMode.Once;
		
		anm_RifleMelee = AnimEnt.animation["MedMelee"];
		anm_RifleMelee.AddMixingTransform(upperBodyAnimsTransform);
		anm_RifleMelee.speed = 0.5f;
		anm_RifleMelee.layer = 5;
		anm_RifleMelee.time = 0.0f;
		anm_RifleMelee.blendMode = AnimationBlendMode.Blend;
		anm_RifleMelee.wrapMode = WrapMode.Once;
		
		// The toss clip is named by the equipment entry for WEAPONScript.equipmentType, so it
		// depends on the weapon object created above.
		anm_ItemToss = AnimEnt.animation[PICKUPSManagementScript.equipmentArray[WEAPONScript.equipmentType].animName];
		anm_ItemToss.AddMixingTransform(upperBodyAnimsTransform);
		anm_ItemToss.speed = 1.0f;
		anm_ItemToss.layer = 10;
		anm_ItemToss.time = 0.0f;
		anm_ItemToss.blendMode = AnimationBlendMode.Blend;
		anm_ItemToss.wrapMode = WrapMode.Once;
		
		// Default reload clip, replaced per weapon by remote_doReloadAnim.
		anm_Reload = AnimEnt.animation["SmlReload"];
		anm_Reload.AddMixingTransform(upperBodyAnimsTransform);
		anm_Reload.layer = 5;
		anm_Reload.time = 0.0f;
		anm_Reload.blendMode = AnimationBlendMode.Blend;
		anm_Reload.wrapMode = WrapMode.Once;
		
		//LOWER BODY
		anm_Sprint = AnimEnt.animation["SmlSprint"];
		anm_Sprint.AddMixingTransform(AnimEnt.transform);
		anm_Sprint.speed = 2.0f;
		anm_Sprint.layer = 4;
		anm_Sprint.time = 0.0f;
		anm_Sprint.blendMode = AnimationBlendMode.Blend;
		anm_Sprint.wrapMode = WrapMode.Loop;
		
		// The clip is optional. The indexer gives no state when the rig lacks SpeedSlide, and then
		// anm_SpeedBoost is left unset.
		if(AnimEnt.animation["SpeedSlide"]) {
			anm_SpeedBoost = AnimEnt.animation["SpeedSlide"];
			anm_SpeedBoost.AddMixingTransform(AnimEnt.transform);
			anm_SpeedBoost.speed = 1.0f;
			anm_SpeedBoost.layer = 1;
			anm_SpeedBoost.time = 0.0f;
			anm_SpeedBoost.blendMode = AnimationBlendMode.Blend;
			anm_SpeedBoost.wrapMode = WrapMode.Once;
		}
		
		anm_TakeDmg = AnimEnt.animation["gotHit"];
		anm_TakeDmg.AddMixingTransform(AnimEnt.transform);
		anm_TakeDmg.speed = 1.0f;
		anm_TakeDmg.layer = 4;
		anm_TakeDmg.time = 0.0f;
		// Additive, so the hit flinch is added on top of whatever the body is already playing.
		anm_TakeDmg.blendMode = AnimationBlendMode.Additive;
		
		anm_Spawn = AnimEnt.animation["endGame_jump"];
		anm_Spawn.AddMixingTransform(AnimEnt.transform);
		anm_Spawn.speed = 1.0f;
		anm_Spawn.layer = 5;
		anm_Spawn.time = 0.0f;
		anm_Spawn.blendMode = AnimationBlendMode.Blend;
		
		//LOWER BODY
		anm_Stand = AnimEnt.animation["Stand"];
		anm_Stand.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Stand.speed = 0.5f;
		anm_Stand.layer = 0;
		anm_Stand.time = 0.0f;
		anm_Stand.wrapMode = WrapMode.PingPong;
				
		anm_Jump = AnimEnt.animation["Jump"];
		anm_Jump.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Jump.speed = 1.0f;
		anm_Jump.layer = 0;
		anm_Jump.time = 0.0f;
		anm_Jump.wrapMode = WrapMode.PingPong;
			
		anm_Frun = AnimEnt.animation["Frun"];
		anm_Frun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Frun.speed = 1.0f;
		anm_Frun.layer = 0;
		anm_Frun.time = 0.0f;
		anm_Frun.wrapMode = WrapMode.Loop;
		
		// FRrun and FLrun get their speed every frame from generalAnimSpeed in inovUpdate,
		// positive or negative.
		anm_FRrun = AnimEnt.animation["FRrun"];
		anm_FRrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_FRrun.layer = 0;
		anm_FRrun.time = 0.0f;
		anm_FRrun.wrapMode = WrapMode.Loop;
		
		anm_FLrun = AnimEnt.animation["FLrun"];
		anm_FLrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_FLrun.layer = 0;
		anm_FLrun.time = 0.0f;
		anm_FLrun.wrapMode = WrapMode.Loop;

		// One strafe clip serves both directions. Left strafe plays it at negative speed.
		anm_Rrun = AnimEnt.animation["Strafe"];
		anm_Rrun.AddMixingTransform(lowerBodyAnimsTransform);
		anm_Rrun.speed = 1.0f;
		anm_Rrun.layer = 0;
		anm_Rrun.time = 0.0f;
		anm_Rrun.wrapMode = WrapMode.Loop;
		
		AnimEventScript.enabled = true;
		// Receives the toss clip length, so the event script can time the throw to the clip.
		AnimEventScript.init(SCRIPTplayerData.equipmentType,plLeft_hand,anm_ItemToss.length);
		
		//Add PL Avatar as a Renderer
		playerRendererList.Add(new CS_pl_defRenderers(pl_AvatarRenderer.transform, pl_AvatarRenderer.materials));
		pl_crrnt_RendererList.Add(pl_AvatarRenderer);
		pl_AvatarRenderer.enabled = false;
	}
	#endregion
	
	#region ShowOnRadar
	/// <summary>
	/// Ignored for dead bots. With scramble, x and z each move by an integer from -15 to 14. The
	/// blip stays visible until gameRadarOnTime, lowered in inovUpdate by myBlipFadeTime per
	/// second, reaches 0.
	/// </summary>
	public void showOnRadar(float time, bool scramble) {
		if(playerHealth <= 0)
			return;
		
		Vector3 blipPos = transform.position;
		if(scramble) {
			blipPos.x += Random.Range(-15,15);
			blipPos.z += Random.Range(-15,15);
		}
		blipPos.y = -201;
		gameRadarBlip.transform.position = blipPos;
		gameRadarBlip.renderer.enabled = true;
		
		gameRadarOnTime = time;
	}
	#endregion
		
	#region PersistConditions
	/// <summary>
	/// Called every frame while the bot is alive. Only the server applies burn damage and counts
	/// fireBurnTime down. Clients just switch the fire and EMP effects on and off from the values
	/// they hold.
	/// </summary>
	private void processPersistentEffects() 
		//conditional VFX
	{
		//PROCESS THIS PLAYER ATTRIBUTES
		if(fireBurnTime > 0) {
			//This Player Is on Fire
			
			if(!myVFX_burn.enableEmission) {
				GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn,true);
				myVFX_burn.light.enabled = true;
			}
			
			if(Network.isServer) {
				// Damage comes in ticks of fireBurnDamage, one every fireDmgDelay seconds,
				// credited to fireDamageOwner.
				if(Time.time > fireDmgTimer) {
				ai_SERVER_dealInstantDamage(fireDamageOwner,fireCause,fireBurnDamage);
				fireDmgTimer = Time.time + fireDmgDelay;
				}
				
				fireBurnTime -= Time.deltaTime;
				
				if(fireBurnTime < 0) {
					// Sent once, on the frame the burn time first goes below zero. The server's
					// own effect goes off next frame through the else branch.
					myNetworkView.RPC("rpc_setBurnState_Global",RPCMode.Others,0);
				}
			}
			
			// Melee rage rises by 1 per second while burning.
			MOVEScript.updateMeleeRage(1 * Time.deltaTime);
		}
		else if(myVFX_burn.enableEmission) {
			GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn,false);
			myVFX_burn.light.enabled = false;
		}
		
		#region EMP_SHOCK
		// Counts down on every peer, unlike the fire timer.
		if(myEMPTime > 0) {
			//This Player Has Been EMPED
			
			myEMPTime -= Time.deltaTime;
			if(!myVFX_shock.enableEmission) {
				myVFX_shock.enableEmission = true;
				myVFX_shock.light.enabled = true;
			}
		}
		else if(myVFX_shock.enableEmission) {
			myVFX_shock.enableEmission = false;
			myVFX_shock.light.enabled = false;
		}
		#endregion
		
	}
	#endregion

	/// <summary>
	/// Runs once per frame for the bot's lifetime. It stops when GLOBAL_doLocalDeath destroys the
	/// object.
	/// </summary>
	private IEnumerator inovUpdate() {
		while(true) {
			
			//Update Health State
			if(lastHealth != playerHealth) {
				float healthDiff = lastHealth - playerHealth;
				if(healthDiff >= 8 || playerHealth < 0) {
					anm_TakeDmg.time = 0.0f;
					AnimEnt.animation.CrossFade("gotHit",0.08f);
					if(healthDiff > 10) {
						GameObject tmpBloodSplash = GAMEManagement_Script.VFXManagementScript.char_BloodSplash;
						Instantiate(tmpBloodSplash,plTrans.position,tmpBloodSplash.transform.rotation);			
						AnimEventScript.playerEvent_doHurtSound();
					}
					
				}
				
				// Only the server broadcasts health, so clients follow the server's value.
				if(Network.isServer) {
					myNetworkView.RPC("rpc_updateHealth_Global",RPCMode.Others,playerHealth);
				}
				
				// Runs on every peer that sees health at or below zero, so each destroys its own
				// copy.
				if(playerHealth <= 0) {
					GLOBAL_doLocalDeath();
				}
				
				lastHealth = playerHealth;
			}
			
			
			//PROCESS Game RadarBlip
			if(gameRadarOnTime > 0) {
				gameRadarOnTime -= myBlipFadeTime * Time.deltaTime;
			}
			else {
				gameRadarBlip.renderer.enabled = false;
			}
			
			if(playerHealth > 0) {
				processPersistentEffects();
				
				// Clients follow server snapshots. Everything below this branch that chooses
				// states runs on the server, which then sends the states out.
				if(Network.isClient) {
					interpolationUpdate();
				}
				else if(Network.isServer) {
					if(interpolation_isEnabled == true) {
						// Throttled to one position RPC per position_UPDATERATE seconds.
						if(Time.time > position_UpdateTimeStamp) {
							myNetworkView.RPC("global_PositionalUpdate",RPCMode.Others,plRigidbody.position,plRigidbody.velocity,plRigidbody.rotation,MOVEScript.pl_lookDirection);
							position_UpdateTimeStamp = position_UPDATERATE + Time.time;					
						}
						synchronize_localStateData();
					}
						
					// The equipment fires 44% of the way through the toss clip. A 1.0 s clip
					// throws at 0.44 s.
					if(anm_ItemToss.time > (anm_ItemToss.length * 0.44f)
						&& canTossItem == true) {
							
						WEAPONScript.ai_TriggeredEquipment(plTrans.rotation);
						canTossItem = false;
					}
					
					if(anm_ItemToss.time == 0 && canTossItem == false) {
							canTossItem = true;
					}
					
					// Pistol and rifle swings deal damage once their clip passes 0.15 s, and sword
					// slashes past 0.2 s.
					if((anm_PistolMelee.time > 0.15f || anm_RifleMelee.time > 0.15f)) {
						if(canDealMeleeDamage == true) {
								
							WEAPONScript.meleeUse_Global(this.networkView.viewID);
							canDealMeleeDamage = false;
						}
					}
					
					if((anm_SwordSlash.time > 0.2f && canDealMeleeDamage == true)) {
						
						WEAPONScript.swordUse_Global(this.networkView.viewID);
						canDealMeleeDamage = false;
					}
				
					if(anm_PistolMelee.time == 0 && anm_RifleMelee.time == 0 && anm_SwordSlash.time == 0) {	
						canDealMeleeDamage = true;
					}
				
					///////// NORMAL MODE /////////
					if(playerAbilityBoosting == false) {
							
						// Dot products with the bot's forward and right axes split the offset to
						// the move target into ahead and sideways distances. A target 5 ahead and
						// 4 right gives AheadCheck 5 and StrafeCheck 4, which selects FRrun.
						Vector3 tmp_targetDist = MOVEScript.movePosition-plTrans.position;
						
						float AheadCheck = Vector3.Dot(plTrans.forward, tmp_targetDist);
						float StrafeCheck = Vector3.Dot(plTrans.right, tmp_targetDist);
						
						if(MOVEScript.isGrounded == 1) {
							if(MOVEScript.ai_is_SPRINTING == false) {
									
								if(MOVEScript.ai_is_WALKING == true) {
											
									// Boundary values such as AheadCheck exactly 2 or StrafeCheck
									// exactly 3 match no branch, and the previous state stays.
									if(AheadCheck > 2) {
										if(StrafeCheck > -3 && StrafeCheck < 3) {
												currentLowerBody_AnimState = anmStateLower_Frun;
										}
										if(StrafeCheck > 3) currentLowerBody_AnimState = anmStateLower_FRrun;
										if(StrafeCheck < -3) currentLowerBody_AnimState = anmStateLower_FLrun;
									}
									// Near the target's depth, StrafeCheck above 1 strafes right
									// and anything else, including 0 to 1, strafes left.
									if(AheadCheck < 2 && AheadCheck > -2) {
											if(StrafeCheck > 1)
												currentLowerBody_AnimState = anmStateLower_Rrun;
											else
												currentLowerBody_AnimState = anmStateLower_Lrun;
									}
									if(AheadCheck < -2) {
										if(StrafeCheck > -3 && StrafeCheck < 3) currentLowerBody_AnimState = anmStateLower_Brun;
										if(StrafeCheck > 3) currentLowerBody_AnimState = anmStateLower_BRrun;
										if(StrafeCheck < -3) currentLowerBody_AnimState = anmStateLower_BLrun;
									}
									
								}
								else {
									currentLowerBody_AnimState = anmStateLower_Stand;
								}
							}
							else {
								currentLowerBody_AnimState = anmStateLower_Sprint;
							}
						}
						else 
							currentLowerBody_AnimState = anmStateLower_Jump;
					} //AI MOVEMENT ANIMATION PROCESSING
						
					
					// A new upper-body state is chosen only when no toss, reload, pistol melee or
					// rifle melee clip is enabled. The choice follows the current weapon's carry
					// state.
					if(anm_ItemToss.enabled == false && anm_Reload.enabled == false && 
						anm_PistolMelee.enabled == false && anm_RifleMelee.enabled == false) {
						if(WEAPONSManagerScript.weapArray[WEAPONScript.currentWeapon].WeapCarryAnimState == anmStateUpper_SmlEquip) {
							if(anm_PistolMelee.time == 0 && anm_Reload.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_SmlEquip;
							}
							
							if(ai_doMelee == true && anm_PistolMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								// Forces the next throttled send even if the state number was
								// already sent.
								UpperBody_ForceSend = true;
							}
						}
						else if(WEAPONSManagerScript.weapArray[WEAPONScript.currentWeapon].WeapCarryAnimState == anmStateUpper_MedEquip) {
							if(anm_RifleMelee.time == 0 && anm_Reload.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_MedEquip;
							}
							
							if(ai_doMelee == true && anm_RifleMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_MedMelee;
								UpperBody_ForceSend = true;
							}
						}
						else if(WEAPONSManagerScript.weapArray[WEAPONScript.currentWeapon].WeapCarryAnimState == anmStateUpper_LrgEquip) {
							// Large weapons reuse the rifle melee state for swings.
							if(anm_RifleMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_LrgEquip;
							}
							
							if(ai_doMelee == true && anm_RifleMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_MedMelee;
								UpperBody_ForceSend = true;
							}
						}
						else if(WEAPONSManagerScript.weapArray[WEAPONScript.currentWeapon].WeapCarryAnimState == anmStateUpper_SwrdIdle) {
							if(anm_SwordSlash.time == 0 && anm_PistolMelee.time == 0 && anm_SwordSlash.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_SwrdIdle;
							}
							
							// A melee request while holding a sword maps to the small melee state.
							if(ai_doMelee == true && anm_SwordSlash.time == 0 && anm_PistolMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								UpperBody_ForceSend = true;
							}
						}
						else if(WEAPONSManagerScript.weapArray[WEAPONScript.currentWeapon].WeapCarryAnimState == anmStateUpper_BowEquip) {
							if(anm_PistolMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_BowEquip;
							}
							
							if(ai_doMelee == true && anm_PistolMelee.time == 0) {
								currentUpperBody_AnimState = anmStateUpper_SmlMelee;
								UpperBody_ForceSend = true;
							}
						}
					}
						
						//BEING AI RESPONSIVE ANIMATIONS
						
						if(ai_doEquipment == true && anm_ItemToss.time == 0) {
							if(anm_PistolMelee.time == 0 && anm_RifleMelee.time == 0) {
								WEAPONScript.stopReloading();
								currentUpperBody_AnimState = anmStateUpper_ItemToss;
								UpperBody_ForceSend = true;
							}
								
								ai_doEquipment = false;
						}
						
					if(previousUpperBody_AnimState != currentUpperBody_AnimState) {
						previousUpperBody_AnimState = currentUpperBody_AnimState;
					}
						
				} //END ISSERVER CHECK
				
					//ALL ANIM STATES - BUT AI SHOULD UPDATE
					if(currentUpperBody_AnimState == anmStateUpper_SmlEquip) {
						// Hold states are cross-faded every frame. Melee, sword and toss states
						// restart their clip only when stampUpperBody_AnimState differs, so each
						// request starts one swing.
						AnimEnt.animation.CrossFade("SmlEquip");
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if((currentUpperBody_AnimState == anmStateUpper_SmlMelee && stampUpperBody_AnimState != anmStateUpper_SmlMelee)) {
						anm_PistolMelee.time = 0.0f;	
						AnimEnt.animation.CrossFade("SmlMelee",0.15f);
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_MedEquip) {
						AnimEnt.animation.CrossFade("MedEquip");
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if((currentUpperBody_AnimState == anmStateUpper_MedMelee && stampUpperBody_AnimState != anmStateUpper_MedMelee)) {
						anm_RifleMelee.time = 0.0f;
						AnimEnt.animation.CrossFade("MedMelee",0.15f);
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_LrgEquip) {
						AnimEnt.animation.CrossFade("LrgEquip");
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_LrgMelee && stampUpperBody_AnimState != anmStateUpper_LrgMelee) {
						anm_RifleMelee.time = 0.0f;	
						AnimEnt.animation.CrossFade("MedMelee",0.15f);
					}
					else if(currentUpperBody_AnimState == anmStateUpper_SwrdIdle) {
						AnimEnt.animation.CrossFade("SwrdEquip");
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_BowEquip) {
						AnimEnt.animation.CrossFade("BowEquip");
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_SwrdAtck && stampUpperBody_AnimState != anmStateUpper_SwrdAtck) {
						anm_SwordSlash.time = 0.0f;	
						AnimEnt.animation.CrossFade("SwrdMelee",0.05f);
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					else if(currentUpperBody_AnimState == anmStateUpper_ItemToss && stampUpperBody_AnimState != anmStateUpper_ItemToss) {
						anm_ItemToss.time = 0.0f;	
						AnimEnt.animation.CrossFade(anm_ItemToss.name,0.05f);
						stampUpperBody_AnimState = currentUpperBody_AnimState;
					}
					
					//RESET AI WEAPON ANIMATIONS
					if(anm_Reload.time == 0.0f) {
					
						// Whenever no reload is in progress, the current upper state goes back to
						// previousUpperBody_AnimState. On the server that is the value copied just
						// above.
						currentUpperBody_AnimState = previousUpperBody_AnimState;
					}
					
					if(currentLowerBody_AnimState == anmStateLower_Stand) {
						AnimEnt.animation.CrossFade("Stand");
					}
					else if(currentLowerBody_AnimState == anmStateLower_Jump) {
						AnimEnt.animation.CrossFade("Jump");
					}
					else if(currentLowerBody_AnimState == anmStateLower_Frun) {
						AnimEnt.animation["Frun"].speed = generalAnimSpeed;
						AnimEnt.animation.CrossFade("Frun");			
					}
					else if(currentLowerBody_AnimState == anmStateLower_FRrun) {
						AnimEnt.animation["FRrun"].speed = generalAnimSpeed;
						AnimEnt.animation.CrossFade("FRrun");			
					}
					else if(currentLowerBody_AnimState == anmStateLower_FLrun) {
						AnimEnt.animation["FLrun"].speed = generalAnimSpeed;
						AnimEnt.animation.CrossFade("FLrun");			
					}
					else if(currentLowerBody_AnimState == anmStateLower_Rrun) {
						AnimEnt.animation.CrossFade("Strafe");
						
						AnimEnt.animation["Strafe"].speed = generalAnimSpeed;
					}
					else if(currentLowerBody_AnimState == anmStateLower_Lrun) {
						AnimEnt.animation.CrossFade("Strafe");
						
						AnimEnt.animation["Strafe"].speed = -generalAnimSpeed;		
					}
					else if(currentLowerBody_AnimState == anmStateLower_Brun) {
						// Moving backward reuses the forward clips at negative speed. Back-right
						// reverses FLrun and back-left reverses FRrun.
						AnimEnt.animation["Frun"].speed = -generalAnimSpeed;
						AnimEnt.animation.CrossFade("Frun");			
					}
					else if(currentLowerBody_AnimState == anmStateLower_BRrun) {
						AnimEnt.animation["FLrun"].speed = -generalAnimSpeed;
						AnimEnt.animation.CrossFade("FLrun");			
					}
					else if(currentLowerBody_AnimState == anmStateLower_BLrun) {
						AnimEnt.animation["FRrun"].speed = -generalAnimSpeed;					
						AnimEnt.animation.CrossFade("FRrun");
					}
					else if(currentLowerBody_AnimState == anmStateLower_Sprint) {
						// Marks that sprint played, so the exit below jumps the clip to 0.6 s
						// once.
						sprintNeedsReset = true;
						anm_Sprint.wrapMode = WrapMode.Loop;
						AnimEnt.animation.CrossFade(anm_Sprint.name);
					}
					else if(currentLowerBody_AnimState == anmStateLower_SpdBoost) {
						
						AnimEnt.animation.CrossFade("SpeedSlide",0.05f);
					}
					
					// On leaving sprint, the clip switches to Once. The first frame jumps it to
					// 0.6 s to play its tail, and later frames stop it once its time reaches the
					// length.
					if(currentLowerBody_AnimState != anmStateLower_Sprint) {
						if(AnimEnt.animation.IsPlaying(anm_Sprint.name)) {
							
							anm_Sprint.wrapMode = WrapMode.Once;
							if(sprintNeedsReset) {
								anm_Sprint.time =  0.6f;
								
								sprintNeedsReset = false;
							}
							else {
								if(anm_Sprint.time >= anm_Sprint.length) {
									AnimEnt.animation.Stop(anm_Sprint.name);
								}
							}
						}
					}
					
					//End Alive Check
				}
				
			// Yields one frame per pass.
			yield return null;
		}
	}
	
	/// <summary>
	/// Rewinds all four recoil clips, so whichever one recoilType names plays from its start.
	/// recoilType must be a clip name.
	/// </summary>
	public void doRecoilAnim(string recoilType) {
		anm_SmlRecoil.time = 0.0f;
		anm_MedRecoil.time = 0.0f;
		anm_ShotgunRecoil.time = 0.0f;
		anm_SniperRecoil.time = 0.0f;
		AnimEnt.animation.CrossFade(recoilType,0.08f);
	}
	
	#region Ammo Animations
	/// <summary>
	/// Swaps anm_Reload for the weapon's own clip and speed and restarts it. While it runs,
	/// anm_Reload.time is not 0, so the upper state is not reset in inovUpdate.
	/// </summary>
	[RPC] public void remote_doReloadAnim(int weapID) {
		
		anm_Reload = AnimEnt.animation[WEAPONScript.weapArray[weapID].reloadName];
		anm_Reload.AddMixingTransform(upperBodyAnimsTransform);
		anm_Reload.layer = 5;
		anm_Reload.time = 0.0f;
		anm_Reload.speed = WEAPONScript.weapArray[weapID].reloadSpd;
		AnimEnt.animation.CrossFade(anm_Reload.name);
		WEAPONScript.dolocal_ReloadSound(weapID);
	}
	#endregion
	
	//Update This Invoker Client Health State
	[RPC] private void rpc_updateHealth_Global(float health) {
		// inovUpdate sees the new value next frame and plays the flinch, blood or death from it.
		playerHealth = health;
	}
	
	#region Client Functions
	private void destroy_ThisPlayer() 
		//Called when Server got a Serialized Packet from this (Client) of destruction
	{
		// Lowers the extraction game's bot count, clears this view's buffered RPCs, then destroys
		// the object on all peers.
		EXTScript.reduceAiCount();
		Network.RemoveRPCs(myNetworkView.viewID);
		Network.Destroy(myNetworkView.viewID);
	}
	
	/// <summary>
	/// Disables every renderer except VFX-tagged ones, turns off the collider and makes the body
	/// kinematic, so physics leaves it alone during setup.
	/// </summary>
	public void hide_ThisPlayer() {
		Transform[] allKids =  GetComponentsInChildren<Transform>(); 
		foreach (Transform child in allKids) 
		{
			if(child.tag != "VFX" && child.renderer != null) {
				child.renderer.enabled = false;	
			}
		}
		
		collider.enabled = false;
		plRigidbody.isKinematic = true;
	}
	
	public void unhide_ThisPlayer() {
		Transform[] allKids =  GetComponentsInChildren<Transform>(); 
		foreach (Transform child in allKids) 
		{
			// Skips SP_enemy-tagged objects, the weapon holder clone and VFX. The collider is not
			// re-enabled here.
			if(child.renderer != null && child.tag != "SP_enemy" && child.name != "ai_rightWeapHolder(Clone)" && child.tag != "VFX") {
				child.gameObject.renderer.enabled = true;
			}
			
		}
		
		plRigidbody.isKinematic = false;
		interpolation_isEnabled = true;
		SCRIPTplayerData.playerHealth = playerHealth;
	}
	#endregion
	
	#region Ragdoll_Attachments
	
	
	/// <summary>
	/// On the server: drops pickups, detaches stuck objects, then spawns on all peers a plain
	/// ragdoll if deathBolt_ID is still this bot's own ID, or a bolted one otherwise. Every peer
	/// then notifies the other bots and destroys its copy.
	/// </summary>
	public void GLOBAL_doLocalDeath() 
		//Global Kill Script
	{
		#region RAGDOLLER
		if(Network.isServer) {
			dropAllOwnedEquipment();
			SERVER_CleanupPlayerOnDeath();
			
			if(deathBolt_ID == myNetworkView.viewID) {
				myNetworkView.RPC("rpcGLOBAL_spawnRagdoll",RPCMode.All,plTrans.position,plTrans.rotation,plRigidbody.velocity);
			}
			else {

				//BOLT DETAILS
				int RndRagdollJoint = Mathf.Abs(Random.Range(0,12));
				
				myNetworkView.RPC("rpcGLOBAL_spawnBoltedRagdoll",RPCMode.All,deathBolt_ID,plTrans.rotation,RndRagdollJoint);
				// Reset so a later death does not reuse the old bolt.
				deathBolt_ID = myNetworkView.viewID;
			}
		}	
		#endregion
		
		//AI MANAGER
		foreach (AI_Data currAi in AI_ManagementScript.ai_Entries) {
			
			// Every bot except this one is told where, and of which class, a friend died.
			if(currAi.ai_ViewID != ai_viewID) {
				currAi.BOTScript.MOVEScript.OnFriendlyDied(plTrans.position,ai_Class);
			}
		}
		
		if(Network.isServer) {
			// Clears this view's buffered RPCs and manager entry before the object is destroyed.
			Network.RemoveRPCs(myNetworkView.viewID);
			AI_ManagementScript.ai_DoDeathCleanup(myNetworkView.viewID);
		}
		Destroy(this.gameObject);	
	}
	
	public void RD_setupRagdollColor(Renderer dollRenderer) {
		if(pl_AvatarRenderer == null || pl_AvatarRenderer == null)
			return;
		
		// Copies the first three material colours, so both renderers need at least three
		// materials.
		dollRenderer.materials[0].color = (pl_AvatarRenderer.materials[0]).color;
		dollRenderer.materials[1].color = (pl_AvatarRenderer.materials[1]).color;
		dollRenderer.materials[2].color = (pl_AvatarRenderer.materials[2]).color;
	}

	[RPC] private void rpcGLOBAL_spawnRagdoll(Vector3 dollPosition, Quaternion dollRotation, Vector3 dollVelocity) {	
			// Each ragdoll rigidbody is matched by name to a bone under AnimEnt and takes that
			// bone's pose, so the ragdoll starts in the bot's last posture. Every body gets the
			// same velocity. The body named godFather becomes the spectator avatar.
			GameObject dollInstance = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType],plTrans.position,dollRotation) as GameObject;
			RD_setupRagdollColor(dollInstance.transform.Find("Renderer").renderer);
		
			Transform myDollJoint = null;
		
			Rigidbody[] dollKids = dollInstance.GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody begin in dollKids) {
				myDollJoint = null;
				myDollJoint = AnimEnt.transform.Search(begin.gameObject.name);
				
				//GET SPECTATE MODE ROOT
				if(begin.gameObject.name == "godFather") {
					SCRIPTplayerData.spectatorAvatar = begin.transform;
				}
				
				if(myDollJoint != null) {
					begin.rigidbody.position = myDollJoint.position;
					begin.rigidbody.rotation = myDollJoint.rotation;
				}	
				
				begin.rigidbody.velocity = dollVelocity;
			}
	
	}
	
	[RPC] private void rpcGLOBAL_spawnBoltedRagdoll(NetworkViewID deathBolt_ID, Quaternion dollRotation, int BoltedDoll_Joint) {	
			GameObject dollInstance = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType],transform.position,dollRotation) as GameObject;
			RD_setupRagdollColor(dollInstance.transform.Find("Renderer").renderer);
		
			// Rigidbodies are counted from 1 in hierarchy order. The one matching BoltedDoll_Joint
			// is pinned to the bolt through ragdoll_Script. No velocity is given here.
			ragdoll_Script dollScript = dollInstance.GetComponent(typeof(ragdoll_Script)) as ragdoll_Script;
			int jointInt = 0;
			Rigidbody[] dollKids = dollInstance.GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody begin in dollKids) {
					jointInt++;
				if(jointInt == BoltedDoll_Joint) {
					dollScript.BoltID = deathBolt_ID;
					dollScript.JointAttachedBy = begin;
				}
			}
	}
	
	
	///// SERVER CLEANUP FUNCS /////
	private void SERVER_CleanupPlayerOnDeath() {
		// Sends getDetachd to every child whose name starts with Sticky, before the bot object is
		// destroyed.
		Transform[] allKids =  GetComponentsInChildren<Transform>(); 
		foreach (Transform child in allKids) 
		{
			if(child.gameObject.name.StartsWith("Sticky")) {
				child.gameObject.SendMessage("getDetachd");
			}
		}
		
	}
		
	#region <----- EQUIPMENT DROPPING ------>
	/// <summary>
	/// Runs on the server at death. Each owned weapon, except indexes 13 and 14, becomes a pickup
	/// with its clip ammo and a carried amount of max ÷ a random 1.1 to 4; a max of 120 gives 30 to
	/// 109. A health pickup always follows.
	/// </summary>
	public void dropAllOwnedEquipment() {
		
		for(int i = 0; i < WEAPONSManagerScript.numOfWeaps; i++) {
			if(WEAPONScript.weapArray[i].Owned == true && i != 13 && i != 14) {
					NetworkViewID newPickupID = Network.AllocateViewID();
					
					PICKUPSManagementScript.createServerPickupEquipment(newPickupID,plRight_Weapon.transform.position,plRight_Weapon.transform.rotation,i,WEAPONScript.weapArray[i].inclipAmmo,
					(int)(WEAPONSManagerScript.weapArray[i].weapMaxCarriedAmmo/(Random.Range(1.1f,4f))));
					
					// The server creates its pickup directly, and the other peers are told to
					// create the same pickup under the same view ID.
					GAMEManagement_Script.networkView.RPC("createClientPickupEquipment",RPCMode.Others,newPickupID,plRight_Weapon.transform.position,plRight_Weapon.transform.rotation,i);
			
			}	
		}
		
		NetworkViewID newPickupHealthID = Network.AllocateViewID();
		PICKUPSManagementScript.networkView.RPC("createServerHealthPickup",RPCMode.All,newPickupHealthID,plTrans.position);
		
		
		livesTillDrop -= 1;
		// Only every fourth death goes on to drop a cosmetic item. The other deaths return here.
		if(livesTillDrop <= 0) {
			livesTillDrop = 4;
		}
		else {
			return;
		}
		
		int skinPartDrop = 0;
		// 0 drops a colour (primary or secondary, each half the time), 1 the icon background, 2
		// the icon foreground, 3 the accessory.
		skinPartDrop = Random.Range(0,4);
		
		int equipToDrop = 0;
		if(skinPartDrop == 0) {
			if(Random.Range(0,2) == 1) {
				equipToDrop = SCRIPTplayerData.colorPrimary;
			}
			else {
				equipToDrop = SCRIPTplayerData.colorSecondary;
			}
		}
		else if(skinPartDrop == 1) {
			equipToDrop = SCRIPTplayerData.iconBackground;
		}
		else if(skinPartDrop == 2) {
			equipToDrop = SCRIPTplayerData.iconForeground;
		}
		else if(skinPartDrop == 3) {
			equipToDrop = SCRIPTplayerData.accessoryType;
		}
			
		NetworkViewID newPickupSkinID = Network.AllocateViewID();
		PICKUPSManagementScript.networkView.RPC("createServerPickupItem",RPCMode.All,newPickupSkinID,plTrans.position,skinPartDrop,equipToDrop);
	}
	#endregion
	#endregion
		
	#region COLLISIONS
	
	
	void OnTriggerEnter(Collider TriggerObj) {
		if(playerHealth <= 0)
			return;
		if(Network.isServer) {
			// The server sets health to 0. inovUpdate then broadcasts it and runs the death
			// sequence.
			if(TriggerObj.name == "DeathZone") {
				playerHealth = 0;
			}
		}	
	}
	#endregion
	
	
	#region MISCELLANEOUS
	#region Damages
	/// <summary>
	/// Server-side direct damage, used for burn ticks. Damage is scaled by ShieldDamageREDUCTION;
	/// for example, 10 at 0.5 becomes 5. Scoring and aggro apply only when the attacker's object is
	/// not tagged SP_enemy.
	/// </summary>
	public void ai_SERVER_dealInstantDamage(NetworkViewID attckrID, int equipmentID, float damageToDeal) {
		if(this.playerHealth <= 0)
			return;
		
		damageToDeal *= ShieldDamageREDUCTION;
		
		playerHealth -= damageToDeal;
		
		if(NetworkView.Find(attckrID).tag != "SP_enemy") {
			PlayerScript_main currAttacker = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;
							
			MOVEScript.ai_takeDamage(currAttacker.gameObject);
			
			SERVERManagement_Script.doDamageToScoreAddition(currAttacker,playerHealth,(damageToDeal));
			
			if(playerHealth <= 0) {
				SERVERManagement_Script.SERVER_updatePointsGlobal(currAttacker.myNetworkView.viewID,5);
				SERVERManagement_Script.SERVER_updateKillsGlobal(currAttacker.networkView.viewID,1);
				SERVERManagement_Script.processPotentialMedals(currAttacker);
			}
		}	
			
		// Each hit adds a random 5 to damage amount to the ability timer and lowers
		// personalityUpdateRate by one.
		MOVEScript.ai_AbilityTime += Random.Range(5.0f,damageToDeal);
		MOVEScript.personalityUpdateRate--;
	}
	
	[RPC] private void ai_SERVER_globalHitVerificator(NetworkViewID attckrID, int equipmentID) {
		
		// Hits on dead bots, and hits from other bots, are ignored.
		if(this.playerHealth <= 0 || NetworkView.Find(attckrID).tag == "SP_enemy")
			return;
		
		// equipmentID must be -1 (the attacker's current weapon), the melee ID, or a valid weapon
		// index; anything else is dropped.
		if(equipmentID != -1 && equipmentID != GAMEManagement_Script.SERVERManagement_Script.meleeID
			&& (equipmentID < 0 || equipmentID >= WEAPONSManagerScript.numOfWeaps))
			return;
		
		PlayerScript_main currAttacker = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;
		
		MOVEScript.ai_takeDamage(currAttacker.gameObject);
		
		float tmpDealDamage = 10;
		
		if(equipmentID == -1) {
			tmpDealDamage = WEAPONSManagerScript.weapArray[currAttacker.currentWeapon].weapDamage*ShieldDamageREDUCTION;
			
			//Check For Close Ranged
			if(currAttacker.currentWeapon == (int)WeaponType.Shotgun) {
				// A shotgun within 5 units deals double. A 20-damage shotgun at full shield
				// scaling deals 40.
				if(ScriptExtensions.getDistance(currAttacker.plTrans.position,plTrans.position) <= 5) {
					tmpDealDamage *= 2.0f;
				}
			}
		}	
		else if(equipmentID == GAMEManagement_Script.SERVERManagement_Script.meleeID) {
			// Melee deals a fixed 50.1 with no shield scaling, so two swings take 100 health to
			// -0.2.
			tmpDealDamage = 50.1f;
		}	
		else {
			tmpDealDamage = WEAPONSManagerScript.weapArray[equipmentID].weapDamage*ShieldDamageREDUCTION;
		}
	
		// Counts toward the attacker's total hits even when the damage does not kill.
		currAttacker.SCRIPTplayerData.dat_totHITS += 1;
		
		playerHealth -= tmpDealDamage;
		
		SERVERManagement_Script.doDamageToScoreAddition(currAttacker,playerHealth,(tmpDealDamage));
		
		if(playerHealth <= 0) {
			SERVERManagement_Script.SERVER_updatePointsGlobal(currAttacker.myNetworkView.viewID,5);
			SERVERManagement_Script.SERVER_updateKillsGlobal(currAttacker.myNetworkView.viewID,1);
			SERVERManagement_Script.processPotentialMedals(currAttacker);
		}
		
		MOVEScript.ai_AbilityTime += Random.Range(5.0f,tmpDealDamage);
		MOVEScript.personalityUpdateRate--;
	}
	
	public void ai_client_request_Hit(NetworkViewID attckrID,int equipmentID) {
		
		// The server checks the hit itself. Clients forward the request, so health changes only on
		// the server.
		if(Network.isServer) {
			ai_SERVER_globalHitVerificator(attckrID,equipmentID);
		}
		else {
			myNetworkView.RPC("ai_SERVER_globalHitVerificator",RPCMode.Server,attckrID,equipmentID);	
		}
	}
	
	[RPC] private void CLIENT_globalBolterRagdollAttach(NetworkViewID boltID) {
		// Stores the bolt on clients so later death handling uses it.
		deathBolt_ID = boltID;
	}
	
	[RPC] void ai_SERVER_globalBoltHitVerificator(NetworkViewID attckrID, NetworkViewID boltID) {
		if(this.playerHealth <= 0 || NetworkView.Find(attckrID).tag == "SP_enemy")
			return;
		
		PlayerScript_main currAttacker = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;
	
		MOVEScript.ai_takeDamage(currAttacker.gameObject);	
		
		// Damage uses the attacker's current weapon, scaled by ShieldDamageREDUCTION.
		float tmpDealDamage = WEAPONSManagerScript.weapArray[currAttacker.currentWeapon].weapDamage*ShieldDamageREDUCTION;
	
		currAttacker.SCRIPTplayerData.dat_totHITS += 1;
		
		playerHealth -= tmpDealDamage;
		
		SERVERManagement_Script.doDamageToScoreAddition(currAttacker,playerHealth,(tmpDealDamage));
		
		if(playerHealth <= 0) {
			// Storing the bolt on a kill makes GLOBAL_doLocalDeath choose the bolted ragdoll.
			deathBolt_ID = boltID;
			networkView.RPC("CLIENT_globalBolterRagdollAttach",RPCMode.Others,boltID);
		
			SERVERManagement_Script.SERVER_updatePointsGlobal(currAttacker.myNetworkView.viewID,5);
			SERVERManagement_Script.SERVER_updateKillsGlobal(currAttacker.myNetworkView.viewID,1);
			SERVERManagement_Script.processPotentialMedals(currAttacker);
		}
		
		MOVEScript.ai_AbilityTime += Random.Range(5.0f,tmpDealDamage);
		MOVEScript.personalityUpdateRate--;
	}
	
	public void ai_client_BoltrequestHit(NetworkViewID attckrID, NetworkViewID boltID) {
		if(Network.isServer) {
			ai_SERVER_globalBoltHitVerificator(attckrID,boltID);
		}
		else {
			myNetworkView.RPC("ai_SERVER_globalBoltHitVerificator",RPCMode.Server,attckrID,boltID);	
		}
	}
	#endregion
	#endregion
	
	#region State Processing
	private void OnNewPlayerConnect(NetworkViewID newPlayer) {
		// Views owned by this peer are skipped.
		if(newPlayer.isMine) {
			return;
		}
		// Sent only to the new player: the bot's views, setup values, weapon, equipment and
		// current health.
		AI_ManagementScript.networkView.RPC("send_ai_to_newClient",newPlayer.owner,myNetworkView.viewID,WEAPONScript.weapNetView.viewID,ai_Class,ai_Module,ai_Ease,WEAPONScript.currentWeapon,char_EQUIPMENTType,playerHealth,false);	
	}

	#region Animation States //Used to report animation changes for players
	[RPC] private void global_getUpprBdy_AnmState(int newState) {
		// Sets the state number. inovUpdate plays the matching clip next frame.
		currentUpperBody_AnimState = newState;
	}
	
	[RPC] private void global_getLowrBdy_AnmState(int newState) {
		currentLowerBody_AnimState = newState;
	}
	
	private void synchronize_localStateData() {
		// Upper-body changes, forced ones included, are sent at most every 0.1 s. A change inside
		// that window waits for a later frame. Lower-body changes are sent on every change.
		if(Time.time > upperBodySendDelay + 0.1f) {
			if(LastSentState_UpperBody != currentUpperBody_AnimState || UpperBody_ForceSend == true) {
				myNetworkView.RPC("global_getUpprBdy_AnmState",RPCMode.Others,currentUpperBody_AnimState);
				LastSentState_UpperBody = currentUpperBody_AnimState;
				UpperBody_ForceSend = false;
				upperBodySendDelay = Time.time;
			}
		}
		if(LastSentState_LowerBody != currentLowerBody_AnimState) {
			myNetworkView.RPC("global_getLowrBdy_AnmState",RPCMode.Others,currentLowerBody_AnimState);
			LastSentState_LowerBody = currentLowerBody_AnimState;
		}
	}
	#endregion
	
	#region Extrapolation
	[RPC] private void global_PositionalUpdate(Vector3 pos, Vector3 velocity, Quaternion rot, Quaternion lookDir, NetworkMessageInfo info) {
		// The look direction is applied at once rather than buffered.
		MOVEScript.pl_lookDirection = lookDir;
		
		// Shifts every entry one slot toward the end, dropping the oldest, before the new snapshot
		// goes in at index 0.
		for (int i = m_BufferedState.Length - 1; i >= 1; i--)
        {
            m_BufferedState[i] = m_BufferedState[i - 1];
        }
		
		State state;
        // Uses the sender's network timestamp, so interpolation follows server time rather than
        // arrival time.
        state.timestamp = info.timestamp;
        state.pos = pos;
        state.velocity = velocity;
        state.rot = rot;
        state.angularVelocity = Vector3.zero;
        m_BufferedState[0] = state;

        m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);

        // Only logs out-of-order snapshots; the buffer is not reordered.
        for (int j = 0; j < m_TimestampCount - 1; j++)
        {
            if (m_BufferedState[j].timestamp < m_BufferedState[j + 1].timestamp)
                Debug.Log("State inconsistent");
        }
	}
	
	private void interpolationUpdate()
    {
        // Target time is 0.2 s in the past. When the newest snapshot is newer than that, the scan
        // runs from newest to oldest to the first snapshot at or before the target and blends it
        // with the next newer one. Snapshots at 10.00 and 10.05 with a target of 10.02 give t =
        // 0.4.
        double interpolationTime = Network.time - m_InterpolationBackTime;
        if (m_BufferedState[0].timestamp > interpolationTime)
        {
            for (int i = 0; i < m_TimestampCount; i++)
            {
                if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount - 1)
                {
                    // For i = 0, rhs and lhs are the same entry, the length is 0 and the snapshot
                    // is used as is. For the oldest entry, t comes out negative and Lerp clamps it
                    // to 0.
                    State rhs = m_BufferedState[Mathf.Max(i - 1, 0)];
                    State lhs = m_BufferedState[i];

                    double length = rhs.timestamp - lhs.timestamp;
                    float t = 0.0F;
                    // if t=0 => lhs is used directly
                    if (length > 0.0001)
                        t = (float)((interpolationTime - lhs.timestamp) / length);

                    transform.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
                    transform.localRotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
                    return;
                }
            }
        }
        else
        {
            State latest = m_BufferedState[0];

            // Past the newest snapshot, the position is projected along its velocity for at most
            // m_ExtrapolationLimit seconds. Stored angular velocity is zero, so the rotation stays
            // at the snapshot's. Beyond the limit nothing is changed.
            float extrapolationLength = (float)(interpolationTime - latest.timestamp);
            // Don't extrapolation for more than 500 ms, you would need to do that carefully
            if (extrapolationLength < m_ExtrapolationLimit)
            {
                float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
                Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);

                transform.position = latest.pos + latest.velocity * extrapolationLength;
                transform.rotation = angularRotation * latest.rot;

                // The velocity is copied too, so the body keeps moving the same way between
                // frames.
                plRigidbody.velocity = latest.velocity;				
            }
        }
    }
	#endregion
	
	[RPC] private void sendThisPlayerInfoToNewPlayers(int weap, float health) { //Used to Update New Remote Players To This Client Remote Player State
		// Applies the sent weapon and health. Both upper-body markers are reset to -1, so the next
		// loop re-applies the upper-body state from scratch.
		WEAPONScript.currentWeapon = weap;
		WEAPONScript.updateCurrentWeaponModel();
		previousUpperBody_AnimState = -1;
		stampUpperBody_AnimState = -1;
		playerHealth = health;
	}		
	#endregion
}
