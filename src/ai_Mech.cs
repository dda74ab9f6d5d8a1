/*
 * Runs a networked bot mech character built on characterScript. inovStart wires up manager
 * references, bones, animation states, equipment and the optional ability, then starts the
 * inovUpdate coroutine, which loops once per frame. On the server that loop picks lower-body
 * animation states from the bot's move target, streams position and animation state to the other
 * peers and applies burn damage. On clients it plays back buffered position snapshots by
 * interpolation or short extrapolation. Hits go through request methods to server-side
 * verificators that lower playerHealth and award score, and inovUpdate then sees the drop and
 * calls GLOBAL_doLocalDeath, which drops pickups, spawns a ragdoll on every peer and destroys the
 * character.
 */
using UnityEngine;
using System.Collections;

public class ai_Mech : characterScript
{
 
 	/// <summary>
 	/// Movement and targeting controller for this bot. It supplies the move target, grounded and
 	/// sprint flags and look direction, and takes damage reactions, melee rage and ability time.
 	/// </summary>
 	public ai_MechController MOVEScript;
	/// <summary>
	/// Weapon state for this bot: which weapons are owned, their in-clip ammo, the current weapon
	/// and its network view.
	/// </summary>
	public ai_WeaponsController WEAPONScript;
	public NetworkViewID WEAPSys_viewID;

	public int ai_Class;
	public int ai_Module;
	public float ai_Ease;
	public int ai_StartWeap;
	public int myNumOfLives;
	public bool ai_doMelee;

	public bool ai_doEquipment;
	public int ai_CurrentState;
	/// <summary>
	/// aiState_attack and aiState_melee are fixed codes that ai_CurrentState can be compared
	/// against; aiState_hunt keeps the default of 0.
	/// </summary>
	public int aiState_attack = 1;
	public int aiState_melee = 2;
	public int aiState_hunt;

	public ai_ManagementScript AI_ManagementScript;
	public ExtractionGameManager EXTScript;// added this as a fast fix
	public weapons_manager WEAPONSManagerScript;
	public pickupsManager PICKUPSManagementScript;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	/// <summary>
	/// Static, so every instance shares one right-hand transform and the most recently set up bot
	/// overwrites it.
	/// </summary>
	public static Transform plRight_hand;
	[System.NonSerialized] public Transform plLeft_hand;
	[System.NonSerialized] public Transform plSpineMain;
	public GameObject plRight_Weapon;

	private LineRenderer aiDebugLine;
	private bool canTossItem = true;
	private bool canDealMeleeDamage = true;
	public int livesTillDrop = 4;

	/// <summary>
	/// One snapshot received in global_PositionalUpdate. The timestamp is the sender's network time
	/// and is what interpolationUpdate uses to choose which snapshots to blend.
	/// </summary>
	internal struct State
	{
		internal double timestamp;    
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		internal Vector3 angularVelocity;
	}

	private bool ai_DoDropinAnimation;
	private float upperBodySendDelay;
	/// <summary>
	/// The LastSentState fields start at -1 so the first comparison in synchronize_localStateData
	/// differs from any real state and forces an initial send.
	/// </summary>
	private int LastSentState_UpperBody = -1;
	private int LastSentState_LowerBody = -1;
	private int LastSentState_Fire_Key = -1;
	private int LastSentState_Alt_Key = -1;
	private int LastSentState_ActionKey = -1;
	/// <summary>
	/// Seconds between server position broadcasts, so 0.05 gives about 20 updates per second.
	/// </summary>
	[System.NonSerialized] public float position_UPDATERATE = 0.05f;
	[System.NonSerialized] public float position_UpdateTimeStamp;
	public bool interpolation_isEnabled;
	/// <summary>
	/// Clients render the bot this many seconds in the past, so there are usually two snapshots on
	/// either side of the playback time to blend between.
	/// </summary>
	public double m_InterpolationBackTime = 0.2;
	public double m_ExtrapolationLimit = 0.5;
	/// <summary>
	/// Ring of the 20 most recent snapshots, newest in slot 0. m_TimestampCount counts how many
	/// slots hold real data, so slots that were never filled are not read.
	/// </summary>
	State[] m_BufferedState = new State[20];
	int m_TimestampCount;
	
    /// <summary>
    /// Raises the inherited burn damage per tick by half a point for this character type.
    /// </summary>
    void Start() { fireBurnDamage += 0.5f; }
	
	/// <summary>
	/// Setup coroutine. The order matters: manager references must be set before setupAnimEnt uses
	/// the VFX manager, and the character stays hidden while equipment and ability are initialised.
	/// inovUpdate starts only at the end, once every reference it reads is in place.
	/// </summary>
	IEnumerator inovStart()
	{
		isBot = true;
		playerHealth = 100;
		lastHealth = playerHealth;
		myRagdollType = 1;
		FactionArmorType = 4;

		plTrans = transform;
		// Rotation is frozen so physics only moves the body and never tips it over; facing is set
		// by code.
		plRigidbody = rigidbody;
		myNetworkView = gameObject.networkView;
		rigidbody.freezeRotation = true;

		WEAPONSManagerScript = GAMEManagement_Script.WEAPONManagement_Script;
		PICKUPSManagementScript = GAMEManagement_Script.PICKUPSManagementScript;
		SERVERManagement_Script = GAMEManagement_Script.SERVERManagement_Script;
		OBJECTSManagerScript = GAMEManagement_Script.OBJECTSManagerScript;
		
		AnimEventScript.PICKUPSManagementScript = PICKUPSManagementScript;

		// Replaces the prefab reference with a live, hidden copy parented to the bot, so later the
		// blip only needs repositioning and enabling.
		gameRadarBlip = Instantiate(gameRadarBlip, transform.position, transform.rotation) as GameObject;
		gameRadarBlip.renderer.enabled = false;
		gameRadarBlip.transform.parent = plTrans;

		SCRIPTplayerData = new PlayerData();

		setupAnimEnt();
		hide_ThisPlayer();
		equipment_Initialize();
		// An ai_Module of 0 means no ability. Other values are shifted down by one, so for example
		// module 3 gives abilityType 2.
		if (ai_Module != 0)
		{
			SCRIPTplayerData.abilityType = ai_Module -1;
			ability_Initialize();
		}
		
		// deathBolt_ID holding the bot's own view ID means it was not bolted. GLOBAL_doLocalDeath
		// compares against this to choose the kind of ragdoll.
		deathBolt_ID = myNetworkView.viewID;
		pl_setupPlayerColor();
		interpolation_isEnabled = true;
		unhide_ThisPlayer();
		MOVEScript.enabled = true;
		StartCoroutine("inovUpdate");
		
		yield return null;
	}
	
	//SHOW BLIP ON CLIENTS//
 	public void showOnRadar(float time, bool scramble)
	{
		// Dead bots never show on radar.
		if (playerHealth <= 0) return;
		Vector3 blipPosition = transform.position;
		// Scrambling offsets x and z by a whole number from -15 to 14 each, so the blip points
		// near the bot but not exactly at it.
		if (scramble)
		{
			blipPosition.x += Random.Range(-15,15);
			blipPosition.z += Random.Range(-15,15);
		}
		// The blip always sits at this fixed height no matter where the bot stands.
		blipPosition.y = -201;
		gameRadarBlip.transform.position = blipPosition;
		gameRadarBlip.renderer.enabled = true;
		// inovUpdate counts this down by myBlipFadeTime per second and hides the blip once it
		// reaches zero.
		gameRadarOnTime = time;
	}
	
	/// <summary>
	/// Waits frame by frame until anm_Spawn has been assigned, so the spawn RPC can come in before
	/// the clip is ready.
	/// </summary>
	IEnumerator char_PlaySpawnAnimation()
	{
		while (anm_Spawn == null) yield return null;
		AnimEnt.animation.CrossFade(anm_Spawn.name, 0.08f);
	}

	[RPC] private void char_DoSpawnAnimation()
	{
		StartCoroutine("char_PlaySpawnAnimation");
		// Flags the drop-in so other code can know the spawn animation was started.
		ai_DoDropinAnimation = true;
	}
	
	private void createAccessory() //instantiate the accessory pieces
	{
		// The accessory type indexes the manager's model array. A null entry means that type has
		// no model, and nothing is created.
		if (GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType] == null) return;
		pl_EquippedAccessory = Instantiate(GAMEManagement_Script.GAME_MDLplayerAccessoryArr[SCRIPTplayerData.accessoryType], transform.position, Quaternion.identity) as GameObject; //instantiate the current actual backpack model from the player list of models
		// Every accessoryManager under the new model gets a reference to this character through
		// init.
		accessoryManager[] accessorySubList = pl_EquippedAccessory.GetComponentsInChildren<accessoryManager>(); //get every piece of the list thats the current type being selected
		foreach (accessoryManager tmpAccessories in accessorySubList)
			tmpAccessories.init(this);
	}
	
	/// <summary>
	/// Finds skeleton bones, effect systems and accessory renderers by walking every descendant and
	/// matching exact object names or tags. A bone that is not found leaves its field as it was.
	/// After that it configures the animation states that inovUpdate crossfades between.
	/// </summary>
	private void setupAnimEnt()
	{
		Transform[] childrenTrans = GetComponentsInChildren<Transform>();
		foreach (Transform anmChild in childrenTrans)
		{
			if (anmChild.name == "waist_jnt")
			{
				upperBodyAnimsTransform = anmChild;
				Debug.Log(anmChild);
			}
			if (anmChild.name == "pelvis_jnt")
				lowerBodyAnimsTransform = anmChild;
			if (anmChild.name == "R_palm")
				plRight_hand	= anmChild;			
			if (anmChild.name == "R_palm")
				plLeft_hand = anmChild;			
			if (anmChild.name == "waist_jnt")
				plSpineMain = anmChild;
			if (anmChild.name == "R_ankle")
				plRight_foot = anmChild;
			if (anmChild.name == "L_ankle")
				plLeft_foot	= anmChild;
			if (anmChild.name == "U3DMesh")
				pl_AvatarRenderer		= anmChild.renderer;
			if (anmChild.name == "flameBurn")
			{
				myVFX_burn = anmChild.particleSystem;
				// The burn particle system starts switched off; processPersistentEffects turns it
				// on only while fireBurnTime is positive.
				GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, false);
			}
			if (anmChild.name == "empElec")
			{
				myVFX_shock = anmChild.particleSystem;
				myVFX_shock.enableEmission = false;
			}
			// Accessory-tagged renderers start hidden, and each one's original materials are
			// recorded so they can be restored later.
			if (anmChild.tag == "accessory")
			{
				anmChild.renderer.enabled = false;
				playerRendererList.Add(new characterScript.CS_pl_defRenderers(anmChild, anmChild.renderer.materials));
				pl_crrnt_RendererList.Add(anmChild.renderer);
			}
		}
		
		// Indexing the animation by name returns that clip's single state, so anm_Sprint and
		// anm_Frun share the Frun state, and later assignments such as speed override earlier
		// ones.
		anm_Sprint =	AnimEnt.animation["Frun"];
		anm_Sprint.AddMixingTransform(AnimEnt.transform);
		anm_Sprint.speed = 1.25f;
		anm_Sprint.time = 0;
		anm_Sprint.blendMode = AnimationBlendMode.Blend;
		anm_Sprint.wrapMode = WrapMode.Loop;
		
		anm_TakeDmg =	AnimEnt.animation["gotHit"];
		anm_TakeDmg.AddMixingTransform(AnimEnt.transform);
		anm_TakeDmg.speed = 1;
		// Layer 4 with additive blending plays the hit reaction on top of whatever movement clip
		// runs on layer 0, without replacing it.
		anm_TakeDmg.layer = 4;
		anm_TakeDmg.time = 0;
		anm_TakeDmg.blendMode = AnimationBlendMode.Additive;
		
		anm_Stand =	AnimEnt.animation["Stand"];
		anm_Stand.speed = 0.5f;
		anm_Stand.layer = 0;
		anm_Stand.time = 0;
		anm_Stand.wrapMode = WrapMode.PingPong;
		
		anm_Jump =	AnimEnt.animation["Jump"];
		anm_Jump.speed = 1;
		anm_Jump.layer = 0;
		anm_Jump.time = 0;
		anm_Jump.wrapMode = WrapMode.PingPong;
		
		anm_Frun =	AnimEnt.animation["Frun"];
		anm_Frun.speed = 1;
		anm_Frun.layer = 0;
		anm_Frun.time = 0;
		anm_Frun.wrapMode = WrapMode.Loop;
		
		// anm_FRrun, anm_BRrun and anm_Rrun all name the Rrun state, and the left-side fields all
		// name Lrun. inovUpdate sets the speed sign on these shared states to play them forward or
		// backward.
		anm_FRrun =	AnimEnt.animation["Rrun"];
		anm_FRrun.layer = 0;
		anm_FRrun.time = 0;
		anm_FRrun.wrapMode = WrapMode.Loop;
		
		anm_FLrun =	AnimEnt.animation["Lrun"];
		anm_FLrun.layer = 0;
		anm_FLrun.time = 0;
		anm_FLrun.wrapMode = WrapMode.Loop;
		
		anm_BLrun =	AnimEnt.animation["Lrun"];
		anm_BLrun.layer = 0;
		anm_BLrun.time = 0;
		anm_BLrun.wrapMode = WrapMode.Loop;
		
		anm_BRrun =	AnimEnt.animation["Rrun"];
		anm_BRrun.layer = 0;
		anm_BRrun.time = 0;
		anm_BRrun.wrapMode = WrapMode.Loop;
		
		anm_Rrun =	AnimEnt.animation["Rrun"];
		anm_Rrun.speed = 1;
		anm_Rrun.layer = 0;
		anm_Rrun.time = 0;
		anm_Rrun.wrapMode = WrapMode.Loop;
		
		anm_Lrun =	AnimEnt.animation["Lrun"];
		anm_Lrun.speed = 1;
		anm_Lrun.layer = 0;
		anm_Lrun.time = 0;
		anm_Lrun.wrapMode = WrapMode.Loop;
    }
	
	/// <summary>
	/// Runs every frame while the bot is alive. Effects are switched only when their state changes,
	/// not every frame. Burn time, fire damage and the RPC that ends burning are handled only on
	/// the server; EMP time counts down on every peer.
	/// </summary>
	private void processPersistentEffects()
	{
		if (fireBurnTime > 0)
		{
			if (myVFX_burn.enableEmission == false) 
			{
				GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, true);
				myVFX_burn.light.enabled = true;
			}
			if (Network.isServer)
			{			
				// Fire damage is dealt once every fireDmgDelay seconds, not every frame, and goes
				// through the same damage path as other instant hits, so shields and scoring still
				// apply.
				if (Time.time > fireDmgTimer)
				{
					ai_SERVER_dealInstantDamage(fireDamageOwner, fireCause, fireBurnDamage);
					fireDmgTimer = Time.time + fireDmgDelay;
				}
				fireBurnTime -= Time.deltaTime;
				// When the burn runs out, clients are told to clear their burn state with a value
				// of 0. The server's own count simply stays below zero, which ends the burning
				// branch.
				if (fireBurnTime < 0)
					myNetworkView.RPC("rpc_setBurnState_Global", RPCMode.Others, 0);
			}
			// Melee rage rises by one point per second of burning.
			MOVEScript.updateMeleeRage(1 * Time.deltaTime);
		}
		else if (myVFX_burn.enableEmission == true)
		{
			GAMEManagement_Script.VFXManagementScript.CompoundEmit(myVFX_burn, false);
			myVFX_burn.light.enabled = false;
		}
		if (myEMPTime > 0)
		{
			myEMPTime -= Time.deltaTime;
			if (myVFX_shock.enableEmission == false)
			{
				myVFX_shock.enableEmission = true;
				myVFX_shock.light.enabled = true;
			}
		}
		else if (myVFX_shock.enableEmission == true)
		{
			myVFX_shock.enableEmission = false;
			myVFX_shock.light.enabled = false;
		}
	}
		
	
	/// <summary>
	/// Main per-frame loop. It watches health changes, fades the radar blip, runs effects and
	/// network sync, and then crossfades the lower-body clip chosen for currentLowerBody_AnimState.
	/// </summary>
	IEnumerator inovUpdate()
	{
		while (true)
		{
			// Health is compared with the value from the last frame, so damage from any source,
			// whether a server hit or a client RPC, is reacted to here once.
			if (lastHealth != playerHealth)
			{
				float healthDiff = lastHealth - playerHealth;
				// For example, going from 100 to 91 (a difference of 9) plays the hit flinch only,
				// while 100 to 85 (15) also spawns blood and a hurt sound. Health below zero
				// always flinches.
				if (healthDiff >= 8 || playerHealth < 0)
				{
					anm_TakeDmg.time = 0;
					AnimEnt.animation.CrossFade("gotHit", 0.08f);
					
					if (healthDiff > 10)
					{
						GameObject tmpBloodSplash = GAMEManagement_Script.VFXManagementScript.char_BloodSplash;
						GameObject tmpEffect = Instantiate(tmpBloodSplash, plTrans.position, tmpBloodSplash.transform.rotation) as GameObject;
						AnimEventScript.playerEvent_doHurtSound();
					}
				}
				// The server is the authority on health and pushes each change to everyone else
				// through rpc_updateHealth_Global.
				if (Network.isServer) 
					myNetworkView.RPC("rpc_updateHealth_Global", RPCMode.Others, playerHealth);

				if (playerHealth <= 0)
					GLOBAL_doLocalDeath();

				lastHealth = playerHealth;
			}
			
			if (gameRadarOnTime > 0)
				gameRadarOnTime -= myBlipFadeTime * Time.deltaTime;
			else gameRadarBlip.renderer.enabled = false;
			
			// Dead bots skip all movement, sync and animation work. The health check above has
			// already started their death cleanup.
			if (playerHealth > 0)
			{
				processPersistentEffects();
				
				//LOCAL NET UPDATE// PLAYER/BOT POSITION/LOOK/ANIM
				if (Network.isClient)
					interpolationUpdate();
				
				else if (Network.isServer)
				{
					// Position goes out at most once every position_UPDATERATE seconds, while the
					// animation state check runs every frame.
					if (interpolation_isEnabled == true)
					{
						//SERVER SEND POSITION TO ALL STATIONS// UPDATES OTHER PLAYERS ON WHERE YOU ARE LOOKING AIMING AND MOVING

						if (Time.time > position_UpdateTimeStamp)
						{				
							myNetworkView.RPC("global_PositionalUpdate", RPCMode.Others, plRigidbody.position, plRigidbody.velocity, plRigidbody.rotation, MOVEScript.pl_lookDirection);
							position_UpdateTimeStamp = position_UPDATERATE + Time.time;
						}
						
						//HERE AI BOTS PICK ANIM STATES FOR SERVER AND UPDATE TO CLIENTS//
						synchronize_localStateData();
					}
					
					//FOR CLIENTS - AI //
					if (playerAbilityBoosting == false)
					{
						//AI BASE DATA
						Vector3 tmp_targetDist = MOVEScript.movePosition - plTrans.position;
						// Projects the vector to the move target onto the bot's forward and right
						// axes. For example, a target 5 units ahead and 4 to the right gives
						// AheadCheck 5 and StrafeCheck 4, which selects FRrun. A value exactly on
						// a threshold, such as StrafeCheck of exactly 3, matches no branch and
						// keeps the previous state.
						float AheadCheck = Vector3.Dot(plTrans.forward, tmp_targetDist);
						float StrafeCheck = Vector3.Dot(plTrans.right,  tmp_targetDist);
	
						if (MOVEScript.isGrounded == 1)
						{
							if (MOVEScript.ai_is_SPRINTING == false)
							{
								if (MOVEScript.ai_is_WALKING == true)
								{
									//BOT IS MOVING//
									if (AheadCheck > 2)
									{
										if (StrafeCheck > -3 && StrafeCheck < 3)
											currentLowerBody_AnimState = anmStateLower_Frun;
										if (StrafeCheck > 3)
											currentLowerBody_AnimState = anmStateLower_FRrun;
										if (StrafeCheck < -3)
											currentLowerBody_AnimState = anmStateLower_FLrun;
									}
									// When the target is nearly level with the bot, any strafe
									// value of 1 or less counts as moving left.
									if (AheadCheck < 2 && AheadCheck > -2)
									{
										if (StrafeCheck > 1)
											currentLowerBody_AnimState = anmStateLower_Rrun;
										else
											currentLowerBody_AnimState = anmStateLower_Lrun;
									}
									if (AheadCheck < -2)
									{
										if (StrafeCheck > -3 && StrafeCheck < 3)
											currentLowerBody_AnimState = anmStateLower_Brun;
										if (StrafeCheck > 3)
											currentLowerBody_AnimState = anmStateLower_BRrun;
										if (StrafeCheck < -3)
											currentLowerBody_AnimState = anmStateLower_BLrun;
									}
								}
								else currentLowerBody_AnimState = anmStateLower_Stand;
							}
							else
								currentLowerBody_AnimState = anmStateLower_Sprint;
						}
						else currentLowerBody_AnimState = anmStateLower_Jump;
					}
				}

				//PLAYER ANIM
				if (currentLowerBody_AnimState == anmStateLower_Stand)
					AnimEnt.animation.CrossFade("Stand");
				else if (currentLowerBody_AnimState == anmStateLower_Jump)
					AnimEnt.animation.CrossFade("Jump");
				else if (currentLowerBody_AnimState == anmStateLower_Frun)
					AnimEnt.animation.CrossFade("Frun");
				else if (currentLowerBody_AnimState == anmStateLower_FRrun)
				{	AnimEnt.animation["Rrun"].speed = generalAnimSpeed;	AnimEnt.animation.CrossFade("Rrun"); }
				else if (currentLowerBody_AnimState == anmStateLower_FLrun)
				{	AnimEnt.animation["Lrun"].speed = generalAnimSpeed;	AnimEnt.animation.CrossFade("Lrun"); }
				else if (currentLowerBody_AnimState == anmStateLower_Rrun)
					AnimEnt.animation.CrossFade("Rrun");
				else if (currentLowerBody_AnimState == anmStateLower_Lrun)
					AnimEnt.animation.CrossFade("Lrun");
				else if (currentLowerBody_AnimState == anmStateLower_Brun)
					AnimEnt.animation.CrossFade("Brun");
				else if (currentLowerBody_AnimState == anmStateLower_BRrun)
				{	AnimEnt.animation["Lrun"].speed = -generalAnimSpeed;	AnimEnt.animation.CrossFade("Lrun"); }
				else if (currentLowerBody_AnimState == anmStateLower_BLrun)
				{	AnimEnt.animation["Rrun"].speed = -generalAnimSpeed;	AnimEnt.animation.CrossFade("Rrun"); }
				else if (currentLowerBody_AnimState == anmStateLower_Sprint)	
				{	sprintNeedsReset = true; anm_Sprint.wrapMode = WrapMode.Loop;	AnimEnt.animation.CrossFade(anm_Sprint.name); }
				else if (currentLowerBody_AnimState == anmStateLower_SpdBoost)	
					AnimEnt.animation.CrossFade("SpeedSlide", 0.05f);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// All four recoil states are rewound first so that the named one always restarts from the
	/// beginning, even if it was already playing.
	/// </summary>
	public void doRecoilAnim(string recoilType)
	{
		anm_SmlRecoil.time = 0;
		anm_MedRecoil.time = 0;
		anm_ShotgunRecoil.time = 0;
		anm_SniperRecoil.time = 0;
		AnimEnt.animation.CrossFade(recoilType, 0.08f);
	}
	
	/// <summary>
	/// Sent by the server to the other peers. The change is handled on their next inovUpdate frame,
	/// through the lastHealth check.
	/// </summary>
	[RPC] private void rpc_updateHealth_Global(float health) { playerHealth = health; }
	
	/// <summary>
	/// Lowers the manager's bot count, clears this view's buffered RPCs so late joiners don't
	/// replay them, and then destroys the object for every peer.
	/// </summary>
	private void destroy_ThisPlayer()
	{
		EXTScript.reduceAiCount();
		Network.RemoveRPCs(myNetworkView.viewID);
		Network.Destroy(myNetworkView.viewID);
	}
	
	/// <summary>
	/// Hides every renderer except VFX-tagged ones, and takes the body out of collisions and
	/// physics so it neither blocks nor falls while hidden.
	/// </summary>
	public void hide_ThisPlayer()
	{
		Transform[] allobjects = GetComponentsInChildren<Transform>();
		foreach (Transform tObj in allobjects)
			if (tObj.tag != "VFX" && tObj.renderer != null)
				tObj.renderer.enabled = false;

		collider.enabled = false;
		plRigidbody.isKinematic = true;
	}
	
	public void unhide_ThisPlayer()
	{
		Transform[] allobjects = GetComponentsInChildren<Transform>();
		// Showing the bot again leaves out SP_enemy-tagged parts, the weapon holder clone and VFX.
		// Those parts keep whatever visibility they already have.
		foreach (Transform tObj in allobjects)
			if (tObj.renderer != null && tObj.tag != "SP_enemy" && tObj.name != "ai_rightWeapHolder(Clone)" && tObj.tag != "VFX")
				tObj.gameObject.renderer.enabled = true;
				
		collider.enabled = true;
		plRigidbody.isKinematic = false;
		interpolation_isEnabled = true;
		
		// Copies the current health into the player data record once the bot is visible.
		SCRIPTplayerData.playerHealth = playerHealth;
	}	
	
	//SERVER AND CLIENTS CHECK// CLEANUP ON DEATH// DESTROY CHARACTER ACROSS NETWORK
	public void GLOBAL_doLocalDeath()
	{
		// Only the server drops pickups, detaches stickies and chooses the ragdoll. Each peer then
		// spawns the ragdoll itself when it receives the RPC.
		if (Network.isServer)
		{
			dropAllOwnedEquipment();
			SERVER_CleanupPlayerOnDeath();
			
			if (deathBolt_ID == myNetworkView.viewID)//enemy non bolter / checking bolter on ragdoll
				myNetworkView.RPC("rpcGLOBAL_spawnRagdoll", RPCMode.All, plTrans.position, plTrans.rotation, plRigidbody.velocity);
			else//BOLTER HIT
			{
				// Picks an index from 0 to 11, which rpcGLOBAL_spawnBoltedRagdoll compares against
				// its 1-based count of ragdoll rigidbodies.
				int boltDollJoint = Mathf.Abs(Random.Range(0,12));
				myNetworkView.RPC("rpcGLOBAL_spawnBoltedRagdoll", RPCMode.All, deathBolt_ID, plTrans.rotation, boltDollJoint);
				// Resets to the bot's own ID, which marks it as not bolted.
				deathBolt_ID = myNetworkView.viewID;
			}
		} //SERVER PLAYER & BOTS// SEND RAGDOLL SPAWN TO ALL CLIENTS
		
		if (Network.isServer)
		{
			// Buffered RPCs for this view are cleared so that players who join later do not replay
			// its spawn or state messages.
			Network.RemoveRPCs(myNetworkView.viewID);
			AI_ManagementScript.ai_DoDeathCleanup(myNetworkView.viewID);
		}
		//FOR DEAD PLAYERS AND BOTS // WITHOUT THIS EVERYONE HAS TO WAIT FOR STUFF TO BE FINISHED BEFORE RESPAWN
		Destroy (this.gameObject); //get rid of character
	} 
	
	/// <summary>
	/// Copies the first three material colours from the live avatar onto the ragdoll, so both
	/// renderers need at least three materials.
	/// </summary>
	public void RD_setupRagdollColor(Renderer dollRenderer)
	{
		if (dollRenderer == null || pl_AvatarRenderer == null) return;
		dollRenderer.materials[0].color = pl_AvatarRenderer.materials[0].color;
		dollRenderer.materials[1].color = pl_AvatarRenderer.materials[1].color;
		dollRenderer.materials[2].color = pl_AvatarRenderer.materials[2].color;
	}
	
	/// <summary>
	/// Instantiates the armour ragdoll for myRagdollType and poses it to match the live skeleton.
	/// Each ragdoll rigidbody is matched by name through Search. Bodies with a match take that
	/// bone's position and rotation, and every body gets the same launch velocity.
	/// </summary>
	[RPC] private void rpcGLOBAL_spawnRagdoll(Vector3 dollPosition, Quaternion dollRotation, Vector3 dollVelocity)
	{
		GameObject localRagdoll = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType], plTrans.position, dollRotation) as GameObject;
		RD_setupRagdollColor(localRagdoll.transform.Find("Renderer").renderer);

		Transform tmpRagdollTrans = null;
		Rigidbody[] subDollRigidbodies = localRagdoll.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody tmpSubDolls in subDollRigidbodies)
		{
			tmpRagdollTrans =  null;
			tmpRagdollTrans = AnimEnt.transform.Search(tmpSubDolls.gameObject.name);
			// The body named godFather becomes the spectator camera's follow target.
			if (tmpSubDolls.gameObject.name == "godFather")
				SCRIPTplayerData.spectatorAvatar = tmpSubDolls.transform;
			if (tmpRagdollTrans != null)
			{
				//SERVER IS SUPPOSED TO SEND THE NETWORK VALUE FOR ALL THE POSITIONS OF THE RAGDOLLS FROM THE LAST FRAME UNTIL THE MOMENT OF DEATH AND SPAWN ALL FROM THERE
				tmpSubDolls.rigidbody.position = tmpRagdollTrans.position;
				tmpSubDolls.rigidbody.rotation = tmpRagdollTrans.rotation;
			}
			tmpSubDolls.rigidbody.velocity = dollVelocity;
		}
	}
	
	//SERVER WITH BOLT RAGDOLL//
	[RPC] private void rpcGLOBAL_spawnBoltedRagdoll(NetworkViewID deathBolt_ID, Quaternion dollRotation, int BoltedDoll_Joint)
	{
		GameObject localRagdoll = Instantiate(OBJECTSManagerScript.ArmorRagdolls[myRagdollType], transform.position, dollRotation) as GameObject;
		RD_setupRagdollColor(localRagdoll.transform.Find("Renderer").renderer);

		ragdoll_Script thisRagdollScript = localRagdoll.GetComponent<ragdoll_Script>();// get local ragdoll script
		int doll_JointCounter = 0;//find bolted ragdoll Joint/rigidbody			
		Rigidbody[] alldollRigidBodies = localRagdoll.GetComponentsInChildren<Rigidbody>();// get doll joint rigidbodys to hook up				
		foreach (Rigidbody tmpDollBodies in alldollRigidBodies)
		{
			doll_JointCounter++;
			if (doll_JointCounter == BoltedDoll_Joint)
			{
				thisRagdollScript.BoltID = deathBolt_ID;
				thisRagdollScript.JointAttachedBy = tmpDollBodies;
			}
		}
	}
	
	/// <summary>
	/// SendMessage calls getDetachd on every child object whose name starts with Sticky, so each
	/// one can run its own detach handling before this object is destroyed.
	/// </summary>
	private void SERVER_CleanupPlayerOnDeath()
	{
		//INVOKE A FAKE RETURN MESSAGE TO STICKY IN ORDER TO KEEP CLEANED
		Transform THIS_TRANS = null;
		Transform[] ChildTransform = GetComponentsInChildren<Transform>();
		foreach (Transform child_T in ChildTransform)
		{
			if (child_T.gameObject.name.StartsWith("Sticky"))
				child_T.gameObject.SendMessage("getDetachd");
		}
	}
	
	/// <summary>
	/// Server only. For each owned weapon it creates a server pickup and tells clients to mirror it
	/// under the same newly allocated view ID. A health pickup is always dropped. A customisation
	/// item drops only on every fourth call.
	/// </summary>
	public void dropAllOwnedEquipment()
	{
		NetworkViewID tmp_prefab_viewID;
		for (int i = 0; i < WEAPONSManagerScript.numOfWeaps; i++) //sending all equipment (check if the HAVE the item before trying to WORK with them)
		{
			if (WEAPONScript.weapArray[i].Owned && i != 13 && i != 14)// IF NOT A BLADE
			{
				tmp_prefab_viewID = Network.AllocateViewID();
				// Carried ammo is the weapon's maximum divided by a random 1.1 to 4 and truncated.
				// A maximum of 100 gives between 25 and 90, for example 100 / 2.5 = 40.
				PICKUPSManagementScript.createServerPickupEquipment(tmp_prefab_viewID, plRight_Weapon.transform.position, plRight_Weapon.transform.rotation, i, WEAPONScript.weapArray[i].inclipAmmo, (int)(WEAPONSManagerScript.weapArray[i].weapMaxCarriedAmmo/Random.Range(1.1f, 4)));
				GAMEManagement_Script.networkView.RPC("createClientPickupEquipment", RPCMode.Others, tmp_prefab_viewID, plRight_Weapon.transform.position, plRight_Weapon.transform.rotation, i);
			}
		}
		
		//DROP HEALTH ALWAYS!!!
		PICKUPSManagementScript.networkView.RPC("createServerHealthPickup", RPCMode.All, Network.AllocateViewID(), plTrans.position);
		// Countdown from 4: the first three calls stop here, and the fourth resets the counter to
		// 4 and goes on to drop an item.
		livesTillDrop--;
		if (livesTillDrop <= 0)
			livesTillDrop = 4;
		else return;
		
		//DROP CUSTOMIZATION
		int item_type = 0;
		// The integer overload excludes its upper bound, so the result is 0 to 3, one for each
		// kind listed.
		item_type = Random.Range(0,4);//0 = colors 1 = icons bg 2 = icons fg 3 = accessories
		int item_type_var = 0;
		if(item_type == 0) // if color - random between colors to drop if any
		{
			if (Random.Range(0,2) == 1)
				item_type_var = SCRIPTplayerData.colorPrimary;
			else
				item_type_var = SCRIPTplayerData.colorSecondary;
		}
		else if(item_type == 1) item_type_var = SCRIPTplayerData.iconBackground; //icon bg
		else if(item_type == 2) item_type_var = SCRIPTplayerData.iconForeground; // icon fg
		else if(item_type == 3) item_type_var = SCRIPTplayerData.accessoryType; // acc		
		NetworkViewID tmp_custom_viewID = Network.AllocateViewID();
		PICKUPSManagementScript.networkView.RPC("createServerPickupItem", RPCMode.All, tmp_custom_viewID, plTrans.position, item_type, item_type_var);			
		return;
	}
	
	//HIT DETECTION
	public void ai_SERVER_dealInstantDamage(NetworkViewID attckrID, int equipmentID, float damageToDeal) // ONLY FOR SERVER
	{
		if (playerHealth <= 0) return;
		damageToDeal *= ShieldDamageREDUCTION;
		playerHealth -= damageToDeal;
		if (NetworkView.Find(attckrID).tag != "SP_enemy")
		{
			PlayerScript_main tmp_attckr_PlScript = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;// WHO OWNS THE THING BEING USED
			MOVEScript.ai_takeDamage(tmp_attckr_PlScript.gameObject); //ai will check the character name of the hitter and will auto swich between PPL and BOTS
			SERVERManagement_Script.doDamageToScoreAddition(tmp_attckr_PlScript, playerHealth, damageToDeal);
			if (playerHealth <= 0)
			{
				SERVERManagement_Script.SERVER_updatePointsGlobal(tmp_attckr_PlScript.myNetworkView.viewID, 5);
				SERVERManagement_Script.SERVER_updateKillsGlobal(tmp_attckr_PlScript.networkView.viewID, 1);
				SERVERManagement_Script.processPotentialMedals(tmp_attckr_PlScript);
			}
		}
		// For example, a 30-point hit adds a random 5 to 30 seconds toward the bot's ability
		// trigger.
		MOVEScript.ai_AbilityTime += Random.Range(5, damageToDeal); //will make ai trigger ability eventually on itself
		return;
	}
	
	/// <summary>
	/// Server-side check for a client-reported hit. The damage depends on the equipment ID. An ID
	/// of -1 means the attacker's current weapon, and shotgun damage doubles within 5 units. The
	/// melee ID gives a flat 50.1. Any other ID must be a valid weapon index, or the hit is dropped
	/// before health changes.
	/// </summary>
	[RPC] private void ai_SERVER_globalHitVerificator(NetworkViewID attckrID, int equipmentID)			
	{	//CHECK KILLA//IS THIS ALREADY DEAD
		// Hits on a bot that is already dead, or hits from another SP_enemy, are ignored.
		if (playerHealth <= 0 || NetworkView.Find(attckrID).tag == "SP_enemy") return;
		PlayerScript_main tmp_attckr_PlScript = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;// WHO OWNS THE THING BEING USED
		MOVEScript.ai_takeDamage(tmp_attckr_PlScript.gameObject); //ai will check the character name of the hitter and will auto swich between PPL and BOTS
		//CHECK DAMAGE RULES
		float tmpDamageToDeal = 10;
		if (equipmentID == -1)
		{
			tmpDamageToDeal = WEAPONSManagerScript.weapArray[tmp_attckr_PlScript.currentWeapon].weapDamage * ShieldDamageREDUCTION;
			if (tmp_attckr_PlScript.currentWeapon == (int)WeaponType.Shotgun && ScriptExtensions.getDistance (tmp_attckr_PlScript.plTrans.position, plTrans.position) <= 5) //shotgun check
				tmpDamageToDeal *= 2;
		}
		else if (equipmentID == GAMEManagement_Script.SERVERManagement_Script.meleeID)
			tmpDamageToDeal = 50.1f;
		else if (equipmentID < 0 || equipmentID >= WEAPONSManagerScript.weapArray.Length)
			return;
		else tmpDamageToDeal = WEAPONSManagerScript.weapArray[equipmentID].weapDamage * ShieldDamageREDUCTION;
		// The attacker's hit statistic counts only hits that pass the checks above.
		tmp_attckr_PlScript.SCRIPTplayerData.dat_totHITS++;
		
		playerHealth -= tmpDamageToDeal;
		//FEEDBACK/STATS/POINTS
		SERVERManagement_Script.doDamageToScoreAddition(tmp_attckr_PlScript, playerHealth, tmpDamageToDeal);
		if (playerHealth <= 0)
		{
			SERVERManagement_Script.SERVER_updatePointsGlobal(tmp_attckr_PlScript.myNetworkView.viewID, 5);
			SERVERManagement_Script.SERVER_updateKillsGlobal(tmp_attckr_PlScript.myNetworkView.viewID, 1);
			SERVERManagement_Script.processPotentialMedals(tmp_attckr_PlScript);
		}
		MOVEScript.ai_AbilityTime += Random.Range(5, tmpDamageToDeal); //will make ai trigger ability eventually on itself
		return;
	}
	
	/// <summary>
	/// A server applies the hit at once. A client forwards it to the server, which is the only peer
	/// that changes health.
	/// </summary>
	public void ai_client_request_Hit(NetworkViewID attckrID, int equipmentID)
	{
		if (Network.isServer)
			ai_SERVER_globalHitVerificator(attckrID, equipmentID);
		else
			myNetworkView.RPC("ai_SERVER_globalHitVerificator", RPCMode.Server, attckrID, equipmentID);
	}
	
	/// <summary>
	/// Records the bolt that killed the bot on clients, matching deathBolt_ID on the server.
	/// </summary>
	[RPC] private void CLIENT_globalBolterRagdollAttach(NetworkViewID boltID)
	{
		deathBolt_ID = boltID;
	}
	
	//HIT DETECTION
	[RPC] private void ai_SERVER_globalBoltHitVerificator(NetworkViewID attckrID, NetworkViewID boltID)
	{
		if (playerHealth <= 0 || NetworkView.Find(attckrID).tag == "SP_enemy") return;
		PlayerScript_main tmp_attckr_PlScript = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID).playerScript;// WHO OWNS THE THING BEING USED
		MOVEScript.ai_takeDamage(tmp_attckr_PlScript.gameObject); //ai will check the character name of the hitter and will auto swich between PPL and BOTS
		//CHECK DAMAGE RULES
		float tmpDamageToDeal;
		tmpDamageToDeal = WEAPONSManagerScript.weapArray[tmp_attckr_PlScript.currentWeapon].weapDamage * ShieldDamageREDUCTION;
		tmp_attckr_PlScript.SCRIPTplayerData.dat_totHITS++;
		playerHealth -= tmpDamageToDeal;
		//FEEDBACK/STATS/POINTS
		SERVERManagement_Script.doDamageToScoreAddition(tmp_attckr_PlScript, playerHealth, tmpDamageToDeal);
		if (playerHealth <= 0)
		{
			deathBolt_ID = boltID;
			// Clients get the bolt ID before the death is handled, so their deathBolt_ID matches
			// the server's.
			networkView.RPC("CLIENT_globalBolterRagdollAttach",RPCMode.Others, boltID);
			SERVERManagement_Script.SERVER_updatePointsGlobal(tmp_attckr_PlScript.myNetworkView.viewID, 5);
			SERVERManagement_Script.SERVER_updateKillsGlobal(tmp_attckr_PlScript.myNetworkView.viewID, 1);
			SERVERManagement_Script.processPotentialMedals(tmp_attckr_PlScript);
		}
		MOVEScript.ai_AbilityTime += Random.Range(5, tmpDamageToDeal); //will make ai trigger ability eventually on itself
		return;
	}
	
	public void ai_client_BoltrequestHit(NetworkViewID attckrID, NetworkViewID boltID)
	{
		if (Network.isServer)
			ai_SERVER_globalBoltHitVerificator(attckrID, boltID);
		else
			myNetworkView.RPC("ai_SERVER_globalBoltHitVerificator", RPCMode.Server, attckrID, boltID);
	}

	[RPC] private void global_getUpprBdy_AnmState(int newState)
	{
		currentUpperBody_AnimState = newState;
	}
	
	[RPC] private void global_getLowrBdy_AnmState(int newState)
	{
		currentLowerBody_AnimState = newState;
	}
	
	/// <summary>
	/// Upper-body changes go out at most once every 0.1 seconds, and only when the state changed or
	/// a forced send was requested. Lower-body changes go out every time they differ from the last
	/// value sent.
	/// </summary>
	private void synchronize_localStateData()
	{
		if (Time.time > upperBodySendDelay + 0.1f)
		{
			if (LastSentState_UpperBody != currentUpperBody_AnimState || UpperBody_ForceSend)
			{
				myNetworkView.RPC("global_getUpprBdy_AnmState", RPCMode.Others, currentUpperBody_AnimState);
				LastSentState_UpperBody = currentUpperBody_AnimState;
				UpperBody_ForceSend = false;
				upperBodySendDelay = Time.time;
			}
		}
		
		if (LastSentState_LowerBody != currentLowerBody_AnimState)
		{
			myNetworkView.RPC("global_getLowrBdy_AnmState", RPCMode.Others, currentLowerBody_AnimState);
			LastSentState_LowerBody = currentLowerBody_AnimState;
		}
	}
	
    /// <summary>
    /// Received by clients from the server's broadcast. It pushes the snapshot into slot 0, shifts
    /// older ones back and drops the oldest. The look direction is applied right away rather than
    /// buffered.
    /// </summary>
    [RPC] void global_PositionalUpdate(Vector3 pos, Vector3 velocity, Quaternion rot, Quaternion lookDir, NetworkMessageInfo info)
	{
		MOVEScript.pl_lookDirection = lookDir;
	    // Shift the buffer sideways, deleting state 20
	    for (int i=m_BufferedState.Length-1;i>=1;i--)
	    {
	        m_BufferedState[i] = m_BufferedState[i-1];
	    }
	    
	    // Record current state in slot 0
	    State state;
	    state.timestamp = info.timestamp;
	    state.pos = pos;
		state.velocity = velocity;
	    state.rot = rot;
	    // Angular velocity is always stored as zero, so during extrapolation the rotation stays at
	    // the last received value.
	    state.angularVelocity = Vector3.zero;
	    m_BufferedState[0] = state;
        
        // Update used slot count, however never exceed the buffer size
        // Slots aren't actually freed so this just makes sure the buffer is
        // filled up and that uninitalized slots aren't used.
        m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
        
        // Check if states are in order
        //// SHOULD NEVER HAPPEN, BUT CAN WHEN A PLAYER JOINS //////
        for (int i=0;i<m_TimestampCount-1;i++)
        {
            if (m_BufferedState[i].timestamp < m_BufferedState[i+1].timestamp)
                Debug.Log("State inconsistent");
        }
	}

	/// <summary>
	/// Runs on clients every frame while the bot is alive. It plays the bot back
	/// m_InterpolationBackTime seconds in the past. If the newest snapshot is newer than that
	/// playback time, it blends the two snapshots around it. Otherwise it projects forward from the
	/// newest one along its velocity, but only while the gap is under m_ExtrapolationLimit.
	/// </summary>
	private void interpolationUpdate()
	{
		
		// This is the target playback time of the rigid body
        double interpolationTime = Network.time - m_InterpolationBackTime;
        
        // Use interpolation if the target playback time is present in the buffer
        if (m_BufferedState[0].timestamp > interpolationTime)
        {
            // Go through buffer and find correct state to play back
            for (int i=0;i<m_TimestampCount;i++)
            {
                // If no snapshot is old enough, the oldest valid slot is used with i-1 as its
                // partner, so playback clamps to the oldest snapshot in the buffer.
                if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount-1)
                {
                    // The state one slot newer (<100ms) than the best playback state
                    State rhs = m_BufferedState[Mathf.Max(i-1, 0)];
                    // The best playback state (closest to 100 ms old (default time))
                    State lhs = m_BufferedState[i];
                    
                    // Use the time between the two slots to determine if interpolation is necessary
                    double length = rhs.timestamp - lhs.timestamp;
                    float t = 0.0F;
                    // As the time difference gets closer to 100 ms t gets closer to 1 in 
                    // which case rhs is only used
                    // Example:
                    // Time is 10.000, so sampleTime is 9.900 
                    // lhs.time is 9.910 rhs.time is 9.980 length is 0.070
                    // t is 9.900 - 9.910 / 0.070 = 0.9 // 90 % of rhs, 10 % of lhs
                    if (length > 0.0001)
                        t = (float)((interpolationTime - lhs.timestamp) / length);
                        
                    // if t=0 => lhs is used directly
                	transform.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
                	transform.localRotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
					return;
                }
            }
        }
        // Use extrapolation
        else
        {
            State latest = m_BufferedState[0];
            
            // For example, with the 0.2 back time and a newest snapshot 0.1 s older than the
            // playback time, the bot is moved 0.1 s along its last velocity. Once the gap reaches
            // 0.5 s the transform is left where it is.
            float extrapolationLength = (float)(interpolationTime - latest.timestamp);
            // Don't extrapolation for more than 500 ms, you would need to do that carefully
            if (extrapolationLength < m_ExtrapolationLimit)
            {
                float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
                Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);
            	transform.position = latest.pos + latest.velocity * extrapolationLength;
                transform.rotation = angularRotation * latest.rot;
            	
				// The rigidbody also takes the latest velocity, so physics keeps moving the bot in
				// the same direction between snapshots.
				plRigidbody.velocity = latest.velocity;
			}
		}
	}
	
	/// <summary>
	/// Applies the weapon and health sent to a player who just joined. Setting the upper-body
	/// tracking states to -1 makes the next comparison treat the current state as new and apply it
	/// again.
	/// </summary>
	[RPC] private void sendThisPlayerInfoToNewPlayers(int weap, float health)
	{
		WEAPONScript.currentWeapon = weap;
		WEAPONScript.updateCurrentWeaponModel();
		previousUpperBody_AnimState = -1;
		stampUpperBody_AnimState = -1;
		playerHealth = health;
	}
	
	/// <summary>
	/// Called when a player connects. The new player's view is checked with isMine; if it belongs
	/// to this peer, nothing is sent.
	/// </summary>
	void OnNewPlayerConnect(NetworkViewID newPlayer)
	{
		if (newPlayer.isMine == true) return;
		//send my current clientside stats and items to server to let all new characters know my current state
		AI_ManagementScript.networkView.RPC("send_ai_to_newClient", newPlayer.owner,
			myNetworkView.viewID, WEAPONScript.weapNetView.viewID, ai_Class, ai_Module, ai_Ease, WEAPONScript.currentWeapon,
			char_EQUIPMENTType, playerHealth, false);
	}
}
