/*
 * Drives one player avatar in a Unity game that uses NetworkView RPCs: fire state, teleports,
 * relayed sounds, radar blips, team colors, and the four ability effects (camo, shield, speed,
 * impulse). To use an ability, global_ActiveAbility_and_sendRequest runs ability_ACTIVATE locally
 * and asks the server through doSERVER_AbilityUseRequest, which checks it and relays it to every
 * other peer. ability_ACTIVATE starts an effect that swaps renderer materials or spawns effects.
 * On the server it also starts abilityProcess_DoUseage and then abilityProcess_DoRecharge, which
 * count char_ABILITYTime down once a second and broadcast it through ability_SetActivityTime. Each
 * effect coroutine keeps looping while that time is positive and myEMPTime is not. It then
 * restores colors through pl_setupPlayerColor and clears its charAbilityEnabled slot, so
 * ability_Initialize must run before any activation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class characterScript : MonoBehaviour {

	//PUBLIC VARIABLES
	public float playerHealth = -999999;
	public float lastHealth = -999;
	public int playerTeam = -1;
		
	/// <summary>
	/// Indexed by char_ABILITYType, so that type must be 0 to 3. ability_ACTIVATE sets a slot, and
	/// each effect clears its slot when it ends.
	/// </summary>
	public bool[] charAbilityEnabled = new bool[4];
	public bool playerHasObjective = false;
	public bool playerHasCanister = false;
	/// <summary>
	/// Shared timeline for one ability. A positive value is the seconds of use left, and zero or
	/// below is recharge progress. The server accepts a new use only once this reaches
	/// -abilityRechargeTime; with a recharge of 10, it must fall to -10.
	/// </summary>
	public float char_ABILITYTime = -99;
	[NonSerialized] public int char_EQUIPMENTType = -1;
	[NonSerialized] public int char_ABILITYType = -1;
	public bool isBot = false;
	public int FactionArmorType = 0;
	
	/// <summary>
	/// One slot, refilled from the pickups manager's table by char_ABILITYType on every activation.
	/// </summary>
	public CS_playerAbility[] 	abilityArray = new CS_playerAbility[1];
	public CS_playerEquipment[] equipmentArray = new CS_playerEquipment[1];
	public float char_EQUIPMENTTime = 0.0f;
	
	public weaponCore weaponSysScript;
	
	public float ability_PercentageValue = 0.0f;
	public Renderer pl_AvatarRenderer;
	
	[NonSerialized] public PlayerData SCRIPTplayerData;
	[NonSerialized] public   _globalGameSetup GAMEManagement_Script;
	public GameObjectDatabase OBJECTSManagerScript;
	
	//SET IN INSPECTOR - USED BY SCRIPT
	public Transform plTrans;
	public Rigidbody plRigidbody;
	public NetworkView myNetworkView;
	public Transform plRight_foot, plLeft_foot;
	public GameObject gameRadarBlip;
	public float gameRadarOnTime = 0.0f;
	public string myGuiText;
	public GUIStyle tmpGUIStyle;
	public string PlayersName;
	public GameObject AnimEnt;
	public AnimEventScript AnimEventScript;
	/// <summary>
	/// Any value above zero ends every effect loop and makes the server refuse activation requests.
	/// </summary>
	public float myEMPTime = 0;
	public Material CharCAMOmat, CharOUTLINEmat, CharTRANSPARENCYmat;
	public AudioClip SFXCamo_enable, SFXCamo_disable;
	public Material CharARMORmat;
	public AudioClip SFXArmor_enable, SFXArmor_loop;
	public GameObject CharARMORVfx;
	private GameObject CharARMORCurrentVfx;
	public Vector3 boostDirection;
	public AudioClip SFXBooster_enable;
	public GameObject CharSPEEDVfx;
	public AudioClip SFXImpulse_enable;
	public GameObject CharIMPULSEVfx;
	public bool playerAbilityBoosting;
	public ParticleSystem myVFX_burn, myVFX_shock;
	
	
	//MECANIM - VARIABLES
	public AnimationState 	anm_PistolHold, anm_RifleHold, anm_HeavyHold, anm_SwordHold, anm_FlagHold, anm_BowHold;
	public AnimationState 	anm_SmlRecoil, anm_MedRecoil, anm_ShotgunRecoil, anm_SniperRecoil;
	public AnimationState 	anm_SwordSlash;
	public AnimationState 	anm_BowPull; public float bowPullAnimLength;
	public AnimationState 	anm_BowShot;
	public AnimationState 	anm_PistolMelee, anm_RifleMelee, anm_FlagMelee;
	public AnimationState 	anm_ItemToss;
	public bool isReloading = false;
	public AnimationState 	anm_Reload;
	public AnimationState 	anm_Sprint;
	public bool sprintNeedsReset = false;
	public AnimationState 	anm_Stand, anm_Jump, anm_Frun, anm_FRrun, anm_FLrun, anm_Brun, anm_BLrun, anm_BRrun, anm_Rrun, anm_Lrun;
	public bool veh_SuddenExit;
	public AnimationState 	anm_bikeDrive, anm_bikeRide, anm_bikeJack;
	public Vehicle VehicleAmBoardingScript;
	public AnimationState 	anm_SpeedBoost;
	public AnimationState 	anm_TakeDmg;
	public AnimationState 	anm_Spawn;
	public Transform upperBodyAnimsTransform, lowerBodyAnimsTransform;
	public GameObject pl_EquippedAccessory;
	
	[NonSerialized] public Transform plLeft_hand;
	/// <summary>
	/// Static, so all avatars share one value; the same holds for isCombatReady and
	/// distanceToMovePos.
	/// </summary>
	public static Transform plRight_hand 	= null;
	[NonSerialized] public Transform pl_headTrans;
	public static float isCombatReady 	= 0.0f;
	public static float distanceToMovePos 	= 0.0f;
	public Quaternion targetRotation;
	private Quaternion actualRotation;
	public Vector3 moveDirection;
	private Quaternion smoothMovePos;
	[NonSerialized] public int currentLowerBody_AnimState;
	[NonSerialized] public int previousLowerBody_AnimState;
	[NonSerialized] public int anmStateLower_Stand;
	public bool UpperBody_ForceSend = false;
	public int currentUpperBody_AnimState;
	[NonSerialized] public int anmStateUpper_SmlEquip;
	
	public bool GAME_isDEDICATED = false;
	public GameMODE hostedGameMode;
	
	//PRIVATE VARIABLES
	public List<Material> crrnt_CamoMats = new List<Material>();

	/// <summary>
	/// Last cutoff pushed to the camo materials, so the hold phase calls SetFloat only when the
	/// value changes.
	/// </summary>
	private float STAMP_ability_PercentageValue = 0.0f;
	
	public List<Material> crrnt_ArmorMats = new List<Material>();
	public float boosterSpeed = 75.0f;
	/// <summary>
	/// 1.0 normally; ability_GetArmorMat lowers it to 0.7 and handleArmorEffect puts 1.0 back.
	/// </summary>
	[NonSerialized] public float ShieldDamageREDUCTION = 1.0f;
	public int isGrounded = 1;
	public float AirControlForce = 450.5f;
	public Transform radarOwner;
	public float myBlipFadeTime = 2.0f, radarRadius = 70.0f;
	public GameObject tmpBlip;
	public float targetAboveGround = 1f;
	
	
	//STATE VARIABLES
	
	[NonSerialized] public int anmStateLower_Jump 		= 1;
	/// <summary>
	/// Lower-body state ids run on from Jump = 1. The speed-boost coroutine forces SpdBoost (11)
	/// every frame while boosting.
	/// </summary>
	[NonSerialized] public int anmStateLower_Frun 		= 2;
	[NonSerialized] public int anmStateLower_FRrun 		= 3;
	[NonSerialized] public int anmStateLower_FLrun 		= 4;
	[NonSerialized] public int anmStateLower_Rrun 		= 5;
	[NonSerialized] public int anmStateLower_Lrun 		= 6;
	[NonSerialized] public int anmStateLower_Brun 		= 7;
	[NonSerialized] public int anmStateLower_BRrun 	= 8;
	[NonSerialized] public int anmStateLower_BLrun 	= 9;
	[NonSerialized] public int anmStateLower_Sprint 	= 10;
	[NonSerialized] public int anmStateLower_SpdBoost 	= 11;
	[NonSerialized] public float generalAnimSpeed 		= 1.7f;
	
	/// <summary>
	/// Full-body bike states continue the numbering at 12 to 16, after the lower-body ids.
	/// </summary>
	[NonSerialized] public int anmStateFull_bikeDriveIn = 12;
	[NonSerialized] public int anmStateFull_bikeDriveOut = 13;
	[NonSerialized] public int anmStateFull_bikeRideIn 	= 14;
	[NonSerialized] public int anmStateFull_bikeRideOut = 15;
	[NonSerialized] public int anmStateFull_bikeHijack 	= 16;
	
	/// <summary>
	/// -1 means no upper-body state has been recorded yet.
	/// </summary>
	[NonSerialized] public int stampUpperBody_AnimState = -1;
	[NonSerialized] public int previousUpperBody_AnimState = -1;
	[NonSerialized] public int anmStateUpper_MedEquip = 1;
	[NonSerialized] public int anmStateUpper_LrgEquip = 2;
	[NonSerialized] public int anmStateUpper_SwrdIdle = 3;
	[NonSerialized] public int anmStateUpper_SmlMelee = 4;
	[NonSerialized] public int anmStateUpper_MedMelee = 5;
	[NonSerialized] public int anmStateUpper_LrgMelee = 6;
	[NonSerialized] public int anmStateUpper_SwrdAtck = 7;
	[NonSerialized] public int anmStateUpper_ItemToss = 8;
	[NonSerialized] public int anmStateUpper_SmlReload = 9;
	[NonSerialized] public int anmStateUpper_FlagEquip = 10;
	[NonSerialized] public int anmStateUpper_FlagMelee = 11;
	[NonSerialized] public int anmStateUpper_BowEquip = 12;
	[NonSerialized] public int anmStateUpper_BowPull = 13;
	[NonSerialized] public int anmStateUpper_BowReload = 14;
	
	//GENERAL HIT CHECKING VARIABLES
	[NonSerialized] public int myRagdollType;
	[NonSerialized] public NetworkViewID deathBolt_ID;
	
	//FIRE VARIABLES
	public int fireCause;
	[NonSerialized] public float fireBurnDamage = 2.75f;
	/// <summary>
	/// Seconds of burning left. A value above zero means already burning, which keeps the pain
	/// sound from repeating on each new ignition.
	/// </summary>
	public float fireBurnTime = 0.0f;
	public float fireDmgTimer = 0.0f;
	/// <summary>
	/// getSetOnFire schedules the first damage tick this long after ignition, i.e. at Time.time +
	/// 0.25.
	/// </summary>
	public float fireDmgDelay = 0.25f;
	public NetworkViewID fireDamageOwner;
	
	// CAMERA VARIABLES
	public List<CS_pl_defRenderers> playerRendererList = new List<CS_pl_defRenderers>();
	public List<Renderer> pl_crrnt_RendererList = new List<Renderer>();
	/// <summary>
	/// Compared with Time.time, so this is an absolute timestamp for the next scrambled radar blip.
	/// </summary>
	public float CAMORADARScrambleTime = 0.3f;
	
	public Vector3 pl_groundSlope;
	
	/// <summary>
	/// Rebuilds the whole name, which drops the "camo" or "shld" tag the ability functions insert.
	/// </summary>
	public void setPlayerGAMEOBJECTName() {
		name = "__pl_[" + SCRIPTplayerData.playerName + "] Avatar";
	}
	
	#region GUI_STUFF
	
	//GUI FUNCTION - show player's GAMENAME
	public void show3DText() {
		myGuiText = PlayersName;
	}
	
	#endregion
	
	#region FIRE_FUNCTIONS
	
	[RPC]
	private void rpc_setBurnState_Global(int State) {
		// Other peers receive State 1, so their fireBurnTime only becomes positive rather than the
		// 5 seconds set on the igniting side.
		if (fireBurnTime <= 0) AnimEventScript.playerEvent_doPainSound();
		fireBurnTime = State;
	}
	
	/// <summary>
	/// Runs on the side that applies the hit. It gives 5 seconds of burning, records attacker and
	/// weapon in fireDamageOwner and fireCause, then tells the other peers to show the burn.
	/// </summary>
	public void getSetOnFire(NetworkViewID attackerID, int Weap) {
		if (fireBurnTime <= 0) AnimEventScript.playerEvent_doPainSound();
		fireDmgTimer = Time.time+fireDmgDelay;
		fireBurnTime = 5.0f;
		fireDamageOwner = attackerID;
		fireCause = Weap;
	myNetworkView.RPC("rpc_setBurnState_Global", RPCMode.Others, 1);
	}
	
	#endregion
	#region MOVE_FUNCTIONS
	
	[RPC]
	private void GLOBAL_getTeleportd(Vector3 newPos) {
		// Trails are switched off around the move so they do not draw a streak from the old spot
		// to the new one.
		TrailRenderer[] allChildTrails = GetComponentsInChildren<TrailRenderer>();
		foreach(TrailRenderer trlr in allChildTrails) trlr.enabled = false;
		plTrans.position = newPos;
		foreach(TrailRenderer trlr in allChildTrails) trlr.enabled = true;
	}
	
	/// <summary>
	/// Moves this copy first, then repeats the move on every other peer.
	/// </summary>
	private void getTeleportd(Vector3 newPos) {
		GLOBAL_getTeleportd(newPos);
		networkView.RPC("GLOBAL_getTeleportd", RPCMode.Others, newPos);
	}
	
	#endregion
	#region WEAPON_FUNCTIONS
	
	/// <summary>
	/// myEMPTime is only set here. On the server, broadcasting 0 to all peers ends the active phase
	/// everywhere; the server's usage coroutine then ticks to -1 after its current wait and moves
	/// into recharge.
	/// </summary>
	private void getEMPd(float time) {
		myEMPTime = time;
		if (Network.isServer) {
			myNetworkView.RPC("ability_SetActivityTime", RPCMode.All, 0.0f);
		}
	}
	
	#endregion
	#region SOUND_FUNCTIONS
	
	[RPC]
	private void receiveGlobalAudio(string functionName) {
		// The argument is a method name on AnimEventScript, called by name. playGlobalAudio runs
		// it here first and then on the other peers.
		AnimEventScript.Invoke(functionName, 0.0f);
	}
	

	public void playGlobalAudio(string functionName) {
		AnimEventScript.Invoke(functionName, 0.0f);
		myNetworkView.RPC("receiveGlobalAudio", RPCMode.Others, functionName);
	}
	
	#endregion
	#region ABILITY_FUNCTIONS
	
	/// <summary>
	/// -999 puts the timer far below any recharge threshold under 999, so the first use is allowed
	/// at once.
	/// </summary>
	public void ability_Initialize() {
		char_ABILITYTime = -999.0f;
		char_ABILITYType = SCRIPTplayerData.abilityType;
		abilityArray[0] = GAMEManagement_Script.PICKUPSManagementScript.abilityArray[char_ABILITYType];
	}
	
	/// <summary>
	/// Same pattern as ability_Initialize: -999 leaves equipment usable at once, and the type picks
	/// this player's equipment from the pickups manager.
	/// </summary>
	public void equipment_Initialize() {			
		char_EQUIPMENTTime = -999.0f;
		char_EQUIPMENTType = SCRIPTplayerData.equipmentType;
		equipmentArray[0] = GAMEManagement_Script.PICKUPSManagementScript.equipmentArray[char_EQUIPMENTType];
	}
	
	
	//VISUAL EFFECT FUNCTIONS - if AVATAR ENT loses render component
	public void pl_setupPlayerColor() {
		//IGNORE MESSAGE - SHOULD ONLY HAPPEN PRE::AVATAR - EVAL::
		if (pl_AvatarRenderer == null) return;
		
		// For each renderer, puts the default materials back and then recolors them.
		for(int i=0; i<playerRendererList.Count; i++) {			
			// Materials are restored only where the stored transform matches the current
			// renderer's transform at the same index.
			if (playerRendererList[i].transorm == pl_crrnt_RendererList[i].renderer.transform) {
				pl_crrnt_RendererList[i].materials = playerRendererList[i].materials;
			}
			
			// Team play takes two colors per team from GAME_teamColorArr: team t uses indexes 2t
			// and 2t+1, so team 1 uses 2 and 3. On BaseModel with more than two materials,
			// FactionArmorType below 4 colors slots 0 and 2; 4 or above colors slots 1 and 2.
			if (hostedGameMode.teamGame && playerTeam != -1) {
				if (pl_crrnt_RendererList[i].materials.Length > 2) {
					if (pl_crrnt_RendererList[i].name == "BaseModel") {
						if (FactionArmorType < 4) {
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2];
					pl_crrnt_RendererList[i].materials[2].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2+1];
						} else {
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2];
					pl_crrnt_RendererList[i].materials[2].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2+1];
						}
					} else {
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2];
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2+1];
					}
				} else {					
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2];
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_teamColorArr[playerTeam*2+1];
				}
				
				// Team 0 gets a red blip and any other team blue. This is set once per renderer in
				// the loop, always to the same value.
				if (playerTeam == 0) { //RED
					gameRadarBlip.gameObject.renderer.material.color = Color.red;
				} else { //BLUE
					gameRadarBlip.gameObject.renderer.material.color = Color.blue;
				}
				
			} else  {
				
				// Outside team play, the player's own primary and secondary color indexes pick
				// from GAME_playerColorArr, using the same slot layout as above.
				if (pl_crrnt_RendererList[i].materials.Length > 2) {
					if (pl_crrnt_RendererList[i].name == "BaseModel") {
						if (FactionArmorType < 4) {
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorPrimary];
					pl_crrnt_RendererList[i].materials[2].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorSecondary];
						} else {
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorPrimary];
					pl_crrnt_RendererList[i].materials[2].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorSecondary];
						}
					} else {
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorPrimary];
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorSecondary];
					}
				} else {
					pl_crrnt_RendererList[i].materials[0].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorPrimary];
					pl_crrnt_RendererList[i].materials[1].color = GAMEManagement_Script.GAME_playerColorArr[SCRIPTplayerData.colorSecondary];
				}
				
				// In co-op, human players show green and bots red; every other mode shows red.
				if (!GAMEManagement_Script.GAME_isCOOP || isBot) { //DM
					gameRadarBlip.gameObject.renderer.material.color = Color.red;
				} else { //COOP
						gameRadarBlip.gameObject.renderer.material.color = Color.green;
				}
			}
			
		}
	}
	
	//CAMO FUNCTIONS
	private void processCamoVisibility() {
		// _Cutoff is the alpha cutoff value. Setting it to ability_PercentageValue lets the ramp
		// from 0 toward 1 fade every collected material together.
		for(int mat=0; mat<crrnt_CamoMats.Count; mat++) crrnt_CamoMats[mat].SetFloat("_Cutoff", ability_PercentageValue);
	}
	
	/// <summary>
	/// Runs in three phases. It ramps the cutoff up over about one second, then holds while ability
	/// time remains, then ramps down to 0.1 and restores the look. An EMP skips the first two
	/// phases straight to the fade-out.
	/// </summary>
	private IEnumerator handleCamoflaugeEffect() {
		//ACTIVATE FX-BALL ANIMATION
		ability_PercentageValue = 0.0f;
		while(ability_PercentageValue < 1.0f && myEMPTime <= 0) {
			ability_PercentageValue += Time.deltaTime;

			processCamoVisibility();
			
			yield return null;
		}

		//UPDATE THE RADAR STATUS
		while(char_ABILITYTime > 0.0f && myEMPTime <= 0) {
			// Every 0.5 s it shows a quarter-second radar blip moved up to 15 units off the true
			// position, so a camouflaged player still leaks a rough location.
			if (Time.time > CAMORADARScrambleTime) {
				showOnRadar(0.25f, true);
				CAMORADARScrambleTime = Time.time + 0.5f;
			}
			
			// If the fade-in overshot 1, for example to 1.01, this brings the value back to
			// exactly 1 at up to one unit per second.
			ability_PercentageValue = Mathf.MoveTowards(ability_PercentageValue, 1.0f, Time.deltaTime);
			if (ability_PercentageValue != STAMP_ability_PercentageValue) {
				processCamoVisibility();
				STAMP_ability_PercentageValue = ability_PercentageValue;
			}
			
			yield return null;
		}
		PlayAudioClip(SFXCamo_disable, 1.0f, 128);

		// Fades down to 0.1, not 0, and then pins 0.1 before the normal materials come back.
		while(ability_PercentageValue > 0.1f) {
			ability_PercentageValue -= Time.deltaTime;

			processCamoVisibility();

			yield return null;
		}
		
		ability_PercentageValue = 0.1f;
		processCamoVisibility();
		pl_setupPlayerColor();
		setPlayerGAMEOBJECTName();
		show3DText();
		charAbilityEnabled[char_ABILITYType] = false;
	}
	
	/// <summary>
	/// Builds the camo material set. The owner and bots get four materials, including an outline
	/// tinted with the avatar's first material color. Other peers get three, with
	/// CharTRANSPARENCYmat last and kept out of the cutoff list. Renderers other than BaseModel add
	/// all their current materials to the list.
	/// </summary>
	public void ability_GetCamoMat() {
		crrnt_CamoMats = new List<Material>();
		// Inserting at index 1 turns "__pl_[X] Avatar" into "_camo_pl_[X] Avatar";
		// setPlayerGAMEOBJECTName undoes it.
		name = name.Insert(1, "camo");
		
		Material[] tmpMats;
		for(int i=0; i<pl_crrnt_RendererList.Count; i++) {
			if (pl_crrnt_RendererList[i].gameObject.name == "BaseModel") {
				if (gameObject.networkView.isMine || isBot) {
					tmpMats = new Material[4];
					tmpMats[0] = new Material(CharCAMOmat);

					if (FactionArmorType >= 4) {
						tmpMats[1] = pl_crrnt_RendererList[i].materials[1];
						tmpMats[2] = pl_crrnt_RendererList[i].materials[2];
						tmpMats[0].color = pl_crrnt_RendererList[i].materials[1].color;
						tmpMats[1].color = pl_crrnt_RendererList[i].materials[2].color;
					} else {
						tmpMats[1] = pl_crrnt_RendererList[i].materials[0];
						tmpMats[2] = pl_crrnt_RendererList[i].materials[2];
						tmpMats[0].color = pl_crrnt_RendererList[i].materials[0].color;
						tmpMats[1].color = pl_crrnt_RendererList[i].materials[2].color;
					}
					tmpMats[3] = new Material(CharOUTLINEmat);
					tmpMats[3].SetColor("_OutlineColor", pl_AvatarRenderer.materials[0].color);
					
					pl_crrnt_RendererList[i].renderer.materials = tmpMats;
					crrnt_CamoMats.Add(tmpMats[0]);
					crrnt_CamoMats.Add(tmpMats[1]);
					crrnt_CamoMats.Add(tmpMats[2]);
				} else {						
					tmpMats = new Material[3];
					tmpMats[0] = new Material(CharCAMOmat);

					if (FactionArmorType >= 4) {
						tmpMats[1] = pl_crrnt_RendererList[i].materials[1];
						tmpMats[2] = CharTRANSPARENCYmat;
						tmpMats[0].color = pl_crrnt_RendererList[i].materials[1].color;
						tmpMats[1].color = pl_crrnt_RendererList[i].materials[2].color;
					} else {
						tmpMats[1] = pl_crrnt_RendererList[i].materials[0];
						tmpMats[2] = CharTRANSPARENCYmat;
						tmpMats[0].color = pl_crrnt_RendererList[i].materials[0].color;
						tmpMats[1].color = pl_crrnt_RendererList[i].materials[2].color;
					}
					
					pl_crrnt_RendererList[i].renderer.materials = tmpMats;
					crrnt_CamoMats.Add(tmpMats[0]);
					crrnt_CamoMats.Add(tmpMats[1]);
				}
				
				// These lines overwrite the colors set just above with the avatar renderer's own
				// colors, read before its materials are replaced by the same array.
				tmpMats[0].color = pl_AvatarRenderer.materials[1].color;
				tmpMats[1].color = pl_AvatarRenderer.materials[0].color;
				pl_AvatarRenderer.materials = tmpMats;
			} else {
				Material[] allTabletMats = pl_crrnt_RendererList[i].materials;
				for(int j=0; j<allTabletMats.Length; j++) {
					crrnt_CamoMats.Add(allTabletMats[j]);
				}
			}
		}
		
		// Hides the floating name while camouflaged; show3DText brings it back at the end of the
		// effect.
		myGuiText = string.Empty;

		PlayAudioClip(SFXCamo_enable, 1.0f, 128);
		StartCoroutine("handleCamoflaugeEffect");
	}
	//END CAMO FUNCTIONS
	
	//ARMOR FUNCTIONS
	private IEnumerator handleArmorEffect() {
		// Adds 5 per second to _Offset on the armor materials until the ability time runs out or
		// an EMP lands. The value is not reset first, so the offset continues from whatever
		// ability_PercentageValue held.
		while(char_ABILITYTime > 0.0f && myEMPTime <= 0) {
			ability_PercentageValue += Time.deltaTime * 5.0f;
			
			for(int armr_indX=0; armr_indX<crrnt_ArmorMats.Count; armr_indX++)
				crrnt_ArmorMats[armr_indX].SetFloat("_Offset", ability_PercentageValue);

			yield return null;
		}

		pl_setupPlayerColor();
		setPlayerGAMEOBJECTName();
		ShieldDamageREDUCTION = 1.0f;
		if (CharARMORCurrentVfx != null) Destroy(CharARMORCurrentVfx);
		charAbilityEnabled[char_ABILITYType] = false;
	}
	
	public void ability_GetArmorMat() {
		// Layout depends on how many renderers there are. With one renderer the armor material
		// goes in slot 2, with two in slot 3, and with more slots 1 and 2 are kept and armor is
		// added at 3.
		ShieldDamageREDUCTION = 0.7f;
		name = name.Insert(1, "shld");
		Material[] tmpMats = new Material[4];
		crrnt_ArmorMats = new List<Material>();
		for(int i=0; i<pl_crrnt_RendererList.Count; i++) {
			tmpMats[0] = pl_crrnt_RendererList[i].materials[0];
			if (pl_crrnt_RendererList.Count == 1) { //'UTIL GULL CHARACTER'
				tmpMats[2] = CharARMORmat;
				pl_crrnt_RendererList[i].renderer.materials = tmpMats;
				crrnt_ArmorMats.Add(tmpMats[2]);
			} else if (pl_crrnt_RendererList.Count == 2) {
				tmpMats[3] = CharARMORmat;
				tmpMats[0].color = pl_crrnt_RendererList[i].materials[1].color;
				pl_crrnt_RendererList[i].renderer.materials = tmpMats;
				crrnt_ArmorMats.Add(tmpMats[3]);
			} else {
				tmpMats[1] = pl_crrnt_RendererList[i].materials[1];
				tmpMats[2] = pl_crrnt_RendererList[i].materials[2];
				tmpMats[3] = CharARMORmat;
				tmpMats[1].color = pl_crrnt_RendererList[i].materials[1].color;
				tmpMats[2].color = pl_crrnt_RendererList[i].materials[2].color;
				pl_crrnt_RendererList[i].renderer.materials = tmpMats;
				crrnt_ArmorMats.Add(tmpMats[3]);
			}
		}
		StartCoroutine("handleArmorEffect");
		
		if (CharARMORCurrentVfx != null) Destroy(CharARMORCurrentVfx);
		// Any earlier shield effect is destroyed first. The new one is parented so it follows the
		// player until handleArmorEffect destroys it.
		CharARMORCurrentVfx = Instantiate(CharARMORVfx, transform.position, transform.rotation) as GameObject;
		CharARMORCurrentVfx.transform.parent = transform;
	}
	//END ARMOR FUNCTIONS
	
	//BOOSTER FUNCTIONS
	private IEnumerator ability_GetSpeedBoost() {
		// One speed effect is attached to each foot and released when boosting ends.
		GameObject R_spdVfxObj = Instantiate(CharSPEEDVfx, plRight_foot.transform.position, transform.rotation) as GameObject;
		R_spdVfxObj.transform.parent = plRight_foot.transform;
		GameObject L_spdVfxObj = Instantiate(CharSPEEDVfx, plLeft_foot.transform.position, transform.rotation) as GameObject;
		L_spdVfxObj.transform.parent = plLeft_foot.transform;
		PlayAudioClip(SFXBooster_enable, 0.9f, 128);
		
		playerAbilityBoosting = true;
		while(char_ABILITYTime > 0.0f && myEMPTime <= 0) {
			currentLowerBody_AnimState = anmStateLower_SpdBoost;
			anm_SpeedBoost.time = 0.0f;
			
			// Turns the ground slope 90 degrees about the character's right axis to get the push
			// direction.
			Quaternion Quat = Quaternion.AngleAxis(90, transform.right);
			boostDirection = pl_groundSlope.normalized;
			boostDirection = Quat * boostDirection;
			// VelocityChange scaled by deltaTime adds boosterSpeed units per second of speed for
			// each second of boosting, about 1.25 per frame at 60 fps with the default 75.
			rigidbody.AddForce(boostDirection.normalized * boosterSpeed * Time.deltaTime, ForceMode.VelocityChange);
			
			yield return null;
		}
		
		// Detaching and stopping emission lets the trails fade in place; each object is destroyed
		// 2 s later.
		R_spdVfxObj.transform.parent = null;
		L_spdVfxObj.transform.parent = null;
		R_spdVfxObj.particleSystem.enableEmission = false;
		L_spdVfxObj.particleSystem.enableEmission = false;
		Destroy(R_spdVfxObj, 2.0f);
		Destroy(L_spdVfxObj, 2.0f);
		playerAbilityBoosting = false;
		charAbilityEnabled[char_ABILITYType] = false;
	}
	//END BOOSTER FUNCTIONS
	
	
	public void ability_GetImpulseShield() {
		// Spawns the effect once at the right foot without parenting it. The enabled flag clears
		// at once, so only the timer limits reuse.
		GameObject spdVfxObj = Instantiate(CharIMPULSEVfx, plRight_foot.transform.position, transform.rotation) as GameObject;
		PlayAudioClip(SFXImpulse_enable, 1.0f, 128);
		charAbilityEnabled[char_ABILITYType] = false;
	}
		
	
	/// <summary>
	/// Returns early while the avatar has no renderer. It reloads the ability by char_ABILITYType
	/// and picks the effect by its type string; an unknown type only sets the time and the flag.
	/// Only the server runs the expiry and recharge countdown.
	/// </summary>
	[RPC]
	public void ability_ACTIVATE() {
		if (pl_AvatarRenderer == null) {
			return;
		}
		
		abilityArray[0] = GAMEManagement_Script.PICKUPSManagementScript.abilityArray[char_ABILITYType];
		char_ABILITYTime = abilityArray[0].abilityUseageTime;
		charAbilityEnabled[char_ABILITYType] = true;
		
		if (abilityArray[0].type == "camo") ability_GetCamoMat();
		else if (abilityArray[0].type == "shield") ability_GetArmorMat();
		else if (abilityArray[0].type == "speed") {
			StartCoroutine("ability_GetSpeedBoost");
			// The local player's camera is pulled back 2 units; ability_SetActivityTime or the
			// usage coroutine restores the default.
			if (!isBot) weaponSysScript.currentCamTargetDist += 2.0f;			
		}
		else if (abilityArray[0].type == "impulse") {
			ability_GetImpulseShield();
			if (!isBot) weaponSysScript.currentCamTargetDist += 2.0f;			
		}

		//For 'USEAGE EXPIRE' sake-keeping
		if (Network.isServer) {	StartCoroutine("abilityProcess_DoUseage"); }
	
	}
	
	
	//////// ABILITY WATCH-DOG COR-ROUTINE
	private IEnumerator abilityProcess_DoUseage() {
		// Server-only countdown, one tick per second, broadcast to the other peers. A use time of
		// 5 broadcasts 4, 3, 2, 1, 0 and then hands over to recharge.
		while (char_ABILITYTime > 0) {
			yield return new WaitForSeconds(1);
			char_ABILITYTime -= 1;
			
			myNetworkView.RPC("ability_SetActivityTime", RPCMode.Others, char_ABILITYTime);
		}
		
		//START RECHARGE...
	StartCoroutine("abilityProcess_DoRecharge");
		
		// Puts the camera back on the server's own non-bot player once the use time is spent.
		if (!isBot) weaponSysScript.currentCamTargetDist = weaponSysScript.CameraDefaultDist; 
	}
	/// <summary>
	/// Continues from 0 down to -abilityRechargeTime; a recharge of 10 needs ten more one-second
	/// ticks before doSERVER_AbilityUseRequest accepts again.
	/// </summary>
	private IEnumerator abilityProcess_DoRecharge() {
		while (char_ABILITYTime > -abilityArray[0].abilityRechargeTime) {
			yield return new WaitForSeconds(1);
			char_ABILITYTime -= 1;
			
			myNetworkView.RPC("ability_SetActivityTime", RPCMode.Others, char_ABILITYTime);
		}
	}
	///////////////////////
	
	[RPC]
	public void ability_SetActivityTime(float time) { 
		// Called on every peer that receives the server's broadcasts, and on all peers, the server
		// included, after getEMPd. Zero or below resets the local camera distance.
		char_ABILITYTime = time; 
		if (!isBot && char_ABILITYTime <= 0) weaponSysScript.currentCamTargetDist = weaponSysScript.CameraDefaultDist; 
	}
	
	//Audio Clip Stop start
	public AudioSource PlayAudioClip(AudioClip clip, float volume, int priority) {
		// Plays a clip once from a temporary child object that copies rolloff and distances from
		// this object's AudioSource. The object is destroyed after the clip's length, so the clip
		// must not be null.
		GameObject go = new GameObject("oneShot abilityAudio");
		go.transform.position = transform.position;
		go.transform.parent = transform;
		AudioSource source = go.AddComponent<AudioSource>();
		source.spread = 360;
		source.clip = clip;
		source.volume = volume;
		source.priority = priority;
		source.dopplerLevel = 2.0f;
		source.rolloffMode = audio.rolloffMode;
		source.minDistance = audio.minDistance;
		source.maxDistance = audio.maxDistance;
		source.Play();
		Destroy (go, clip.length);
		return source;
	}
	
	
	//Player Radar Position
	public void showOnRadar(float time, bool scramble) {
		// No blip is shown for dead players or on a dedicated server.
		if (playerHealth <= 0 || GAME_isDEDICATED) return;
		
		Vector3 initPos = transform.position;
		if (scramble) {
			// The integer overload excludes the maximum, so each offset is a whole number from -15
			// to 14.
			initPos.x += UnityEngine.Random.Range(-15, 15);
			initPos.z += UnityEngine.Random.Range(-15, 15);
		}

		// The height is always pinned to -201, whatever the player's own height.
		initPos.y = -201.0f;
		gameRadarBlip.transform.position = initPos;
		gameRadarBlip.renderer.enabled = true;
		
		gameRadarOnTime = time;
	}
	
	/// <summary>
	/// The server activates and tells everyone at once. A client delays its own copy by the
	/// measured latency, so 120 ms waits 0.12 s, and asks the server to confirm.
	/// </summary>
	public void global_ActiveAbility_and_sendRequest() {
		if (Network.isServer) {
			ability_ACTIVATE();
			networkView.RPC("ability_ACTIVATE", RPCMode.Others);
		} else
			Invoke("ability_ACTIVATE", GAMEManagement_Script.NETManagement_Script.myNetworkLatency/1000.0f);
		
		if (Network.isClient) {
			gameObject.networkView.RPC ("doSERVER_AbilityUseRequest", RPCMode.Server, transform.position);
		}
	}
	
	[RPC]
	private void doSERVER_AbilityUseRequest(Vector3 sourcePos, NetworkMessageInfo info) {
		// Rejects the request if the ability is already active, the player is dead, recharge is
		// unfinished, an EMP is active or the player holds the objective. With a recharge of 10
		// and a time of -6, -6 > -10, so it is rejected. On rejection the server's copy is moved
		// to the position the sender reported.
		if (charAbilityEnabled[char_ABILITYType] || playerHealth <= 0 || char_ABILITYTime > -abilityArray[0].abilityRechargeTime || myEMPTime > 0 || playerHasObjective) {
			transform.position = sourcePos;
			return;
		}
		ability_ACTIVATE();
		// The sender already ran its own copy, so it is skipped here.
		foreach (NetworkPlayer player in Network.connections) {
			if (player != info.sender)
				networkView.RPC("ability_ACTIVATE", player);
		}
	}
	
	//EQUIPMENT FUNCTIONS
	[RPC]
	public void equipment_SetActivityTime(float time) { char_EQUIPMENTTime = time; }
	
	/// <summary>
	/// Counts the equipment's recharge time down to 0 once a second and sends each value to the
	/// other peers.
	/// </summary>
	public IEnumerator equipmentProcess_DoRecharge() {
		char_EQUIPMENTTime = equipmentArray[0].equipmentRechargeTime;
		while (char_EQUIPMENTTime > 0) {
			yield return new WaitForSeconds(1);
			char_EQUIPMENTTime -= 1;
			
			myNetworkView.RPC("equipment_SetActivityTime", RPCMode.Others, char_EQUIPMENTTime);
		}
	}
	
	#endregion

	#region CS_DATACLASS_GENERIC
	
	/// <summary>
	/// Pairs a renderer's transform with its default materials; pl_setupPlayerColor restores the
	/// materials only when transorm matches the current renderer.
	/// </summary>
	public class CS_pl_defRenderers {
		public Transform transorm;
		public Material[] materials;
		public CS_pl_defRenderers(Transform trans, Material[] mats) {
			transorm = trans;
			materials = mats;
		}
	}

	#endregion
}
