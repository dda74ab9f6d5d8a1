/*
 * Drives an AI bot's weapon. OnEnable caches the owning bot's components, loads the bot's weapon
 * array and builds the held weapon model with its muzzle effect and chem gun stream. On the
 * server, ai_SERVER_weaponDoUse runs a burst as a coroutine, sending weaponActivate_Global to
 * every peer for each shot and reloading between shots. weaponActivate_Global then spends ammo on
 * the server and spawns tracer projectiles on every peer. Equipment follows the same split:
 * ai_TriggeredEquipment computes the toss on the server and ai_equipmentUse_Global builds the
 * object on all peers.
 */
using UnityEngine;
using System.Collections;

public class ai_WeaponsController : MonoBehaviour {
	
	//--------PUBLIC ASSIGNABLES
	
	[System.NonSerialized] public int currentWeapon = 2;
	[System.NonSerialized] public float ai_Accuracy = 8;	//--accuracy in degrees of deviation	
	[System.NonSerialized] public int equipmentType = 0;
		
	public ai_ExtBoT BOTScript;
	public NetworkView	ownerNetView;
	public NetworkView	weapNetView;
		
	public playerWeapon[] weapArray;
	
	//--------PRIVATE VARS
	private Transform myTrans;
	private GameObject ownerGO;
	private Transform ownerTrans;
	private Collider ownerCollider;
	
	private MeleeWeaponTrail SwordTrail;
	private GameObject avatar_ChemGunStream;
	
	private GameObject currentWeaponModel;	
	private Material currentWeaponMat;						//--for camo diminishing
	private Transform crrntWeap_muzTransform;
	private CompoundParticleEmitter crrntWeap_muzSystem;
	/// <summary>
	/// Set to the weapon index whose model was last built.
	/// </summary>
	private int previousWeaponsStamp = -1;
	
	[System.NonSerialized] public bool ai_alreadyFiring;
	
	private float SERVER_ItemTossTime = 0.2f;						//--for the server to update the client BEFORE the throwable item gets removed.
	
	/// <summary>
	/// Scratch rotation and instance shared by the sword, melee and weapon activation methods; each
	/// call overwrites them.
	/// </summary>
	private Quaternion projectileAccuracy;
	private GameObject projectileClone;
	
	//initializes a weapon
	void OnEnable () {
		myTrans		= transform;									//--cache this transform
		ownerGO		= transform.root.gameObject;
		ownerTrans	= ownerGO.transform;
		// Everything after this reads from the bot script, so the root object must carry ai_ExtBoT
		// before this component is enabled.
		BOTScript 	= ownerGO.GetComponent<ai_ExtBoT>();
		ownerCollider = ownerGO.collider;
		
		ownerNetView = BOTScript.myNetworkView;
		weapNetView = gameObject.networkView;
		
		//load assigned weaps in this player's loadout, if needed
		weapArray = BOTScript.WEAPONSManagerScript.getNewWeapArray();
		
		//set up the player's starting weapons
		if (Network.isServer) {
			weapArray[currentWeapon].inclipAmmo = weapArray[currentWeapon].weapClipSize;
			weapArray[currentWeapon].carriedAmmo = weapArray[currentWeapon].weapMaxCarriedAmmo;
			weapArray[currentWeapon].Owned = true;
        }

		// The minimum is 20 and the maximum is 7.5 times ai_Ease; Mathf.Clamp raises any value
		// below 20 to 20, so the default of 8 becomes 20.
		ai_Accuracy = Mathf.Clamp(ai_Accuracy, 20, 5 * (BOTScript.ai_Ease * 1.5f) );
		
		updateCurrentWeaponModel();
    }
	
	//manage current weapon model: destroy/create
	public void updateCurrentWeaponModel () {
		// Only one weapon model exists at a time: the old one is destroyed before the new one is
		// created.
		if (currentWeaponModel != null) { Destroy (currentWeaponModel); }	//-- DESTROY the CURRENT weapon model	
			
		//if the weapon to switch is NOT the bow, turn Drawing animation off!
		if (currentWeapon != 4 && BOTScript.AnimEnt.animation.IsPlaying(BOTScript.anm_BowPull.name)) {
			BOTScript.AnimEnt.animation.Stop(BOTScript.anm_BowPull.name);
        }
				
        currentWeaponModel = Instantiate (weapArray[currentWeapon].weapModel, myTrans.position, myTrans.rotation) as GameObject;	//--instantiate this weapon model
		// The weapon prefab must have a child named visualObject with a renderer; its material
		// instance is what the camo cutoff fades.
		currentWeaponMat = currentWeaponModel.transform.Find("visualObject").renderer.material;
		currentWeaponModel.transform.parent = myTrans;	
		// The held model keeps no collider of its own.
		Destroy (currentWeaponModel.collider);		
		
		BOTScript.currentUpperBody_AnimState = weapArray[currentWeapon].WeapCarryAnimState;

		//Anim TWEAKS for arms/guns	
		BOTScript.anm_Sprint .AddMixingTransform(BOTScript.AnimEnt.transform);
		BOTScript.anm_Sprint .speed = 2;
		BOTScript.anm_Sprint .layer = 4;
		BOTScript.anm_Sprint .wrapMode = WrapMode.Loop;
		
		//----------if this is a -chemgun-, add a chemgun stream to this weapon
		Transform tmpMuzPointGStream = currentWeaponModel.transform.Find("muzzpoint");
				
        if (avatar_ChemGunStream != null) { Destroy(avatar_ChemGunStream); } //if we have an old stream effect, destroy it
		// A stream is created for every weapon, not only the chem gun, with emission off. The
		// previous stream is destroyed first, so only one exists.
		avatar_ChemGunStream = Instantiate (BOTScript.WEAPONSManagerScript.ChemGunStreamObject, Vector3.zero, Quaternion.identity) as GameObject;
		avatar_ChemGunStream.particleEmitter.emit = false;
		WaterStreamScript avatar_ChemStreamScript = avatar_ChemGunStream.GetComponent<WaterStreamScript>();
		avatar_ChemStreamScript.ownerNetview = ownerNetView;
		avatar_ChemStreamScript.SERVERManagement_Script = BOTScript.GAMEManagement_Script.SERVERManagement_Script;
		avatar_ChemStreamScript.WEAPONSManagerScript = BOTScript.WEAPONSManagerScript;
		avatar_ChemGunStream.transform.parent = tmpMuzPointGStream;
		avatar_ChemGunStream.transform.localPosition = Vector3.zero;
		
		//cache the new muzzle flash during fire, Transform + emitSys
		crrntWeap_muzTransform = currentWeaponModel.transform.Find("muz_fireEffect");
		crrntWeap_muzSystem = crrntWeap_muzTransform.GetComponent<CompoundParticleEmitter>();			
		
		//if we involved the sword, get the weapon trails
		if (currentWeapon == 12) {
			SwordTrail = currentWeaponModel.GetComponent<MeleeWeaponTrail>();
        }
		
		previousWeaponsStamp = currentWeapon;											//--update the previous weapon so not to RE-update current weap model
    }
	
	//reset reload
	public void stopReloading () {
    }
	
	void WeapCamo () {
        // Slot 0 of charAbilityEnabled gates camo. The weapon's cutoff follows
        // ability_PercentageValue every frame, so the weapon fades together with the bot.
        if (BOTScript.charAbilityEnabled[0]) {
			currentWeaponMat.SetFloat("_Cutoff", BOTScript.ability_PercentageValue);		//--set the weapon's camo fade threshold
        }
    }
	
	void WeapCamo_camoBreak () {
        if (BOTScript.charAbilityEnabled[0]) {
            BOTScript.ability_PercentageValue = 0.2f;									//--reset the camo, in order to show past breaks
        }		
    }
	
	void Update() {
		// Camo is only tracked when ai_Module is 1; the same check guards the camo break on
		// firing.
		if ( BOTScript.ai_Module == 1) {
			WeapCamo ();
		}
	}
	
	//similar to PLAYER weapon controller
	public IEnumerator ai_SERVER_weaponDoUse (Vector3 targetPos) {
		// Stays true for the whole burst, including the reload wait, and is cleared only at the
		// end.
		ai_alreadyFiring = true;

		// Fires ai_shotRate shots. Each RPC goes to all peers, this one included, so
		// weaponActivate_Global also runs here and spends the ammo.
		for (int i = 0; i < weapArray[currentWeapon].ai_shotRate; i ++) {
			weapNetView.RPC ("weaponActivate_Global", RPCMode.All, 	//activate the weapon globally (anim/sound)
			                 crrntWeap_muzTransform.position, targetPos);
			// The pause between shots is the weapon's fire rate plus a share of ai_Ease, so a
			// higher ease slows the burst.
			yield return new WaitForSeconds (weapArray[currentWeapon].weapFireRate + (BOTScript.ai_Ease/55));
			
			// The clip is checked after the wait, so it already reflects the ammo spent by the
			// shot just sent.
			if (weapArray[currentWeapon].inclipAmmo <= 0) {
				BOTScript.remote_doReloadAnim (currentWeapon);														//--on RELOAD
				//--sync the individual client over the network (anim/de-sync sound)
				BOTScript.myNetworkView.RPC ("remote_doReloadAnim", RPCMode.Others, currentWeapon);
				
				//wait for the reload animation to finish
				yield return new WaitForSeconds (BOTScript.anm_Reload .length);
				// Refills the clip to full size once the reload animation's length has passed.
				weapArray[currentWeapon].inclipAmmo = weapArray[currentWeapon].weapClipSize;						//--reset AMMO
			}
		}
		
		// Random.Range with integer bounds excludes the top, so this is a 1 in 6 chance. It
		// applies only when the clip is below 30 percent, e.g. under 9 rounds for a 30-round clip.
		if (Random.Range (0,6) == 1 && weapArray[currentWeapon].inclipAmmo < weapArray[currentWeapon].weapClipSize*.30f) {
			BOTScript.playGlobalAudio ("audioEvent_lowOnAmmo");
		}
		
		ai_alreadyFiring = false;
	}
	
	//similar to PLAYER equipment use
	public void ai_TriggeredEquipment (Quaternion sourceRot) {		
		float nadeTossForces = 0;
		float nadeTossModifier = 0;
		
		//setup equipment data: ID of equipment used, trigger spawn zone
		int equipID		= BOTScript.SCRIPTplayerData.equipmentType;							//--What piece of equipment was it?
		
		//throwables, GRENADES, etc
		nadeTossForces = (BOTScript.MOVEScript.distanceToTarget) * BOTScript.WEAPONSManagerScript.FragTossForce; //frag toss force based on distannce
		nadeTossForces *= BOTScript.MOVEScript.distanceToTarget/50;
		nadeTossForces = Mathf.Clamp (nadeTossForces, BOTScript.WEAPONSManagerScript.FragTossForce*8, BOTScript.WEAPONSManagerScript.FragTossForce*16);	//limit forces
        nadeTossModifier = nadeTossForces/10;
		// This is the value sent to the peers: the distance clamped to 15 to 30, replacing the
		// ratio just computed.
		nadeTossModifier = Mathf.Clamp ( BOTScript.MOVEScript.distanceToTarget ,15 ,30);															//limit modifier
		
		Vector3 trigMyPos = BOTScript.plLeft_hand.position;														//--NON-deployables(grenades) LEFT HAND
		//--is this equipment a deployable?  trigger deployment
		if (BOTScript.equipmentArray[0].isDeployable) {
			trigMyPos = transform.TransformPoint( Vector3.forward * 2 );										//---DEPLOYABLES forward at feet
		}
		
		//NETWORKING
		NetworkViewID trigViewID = Network.AllocateViewID();										//--trigger spawns have their own viewID
		weapNetView.RPC ("ai_equipmentUse_Global", RPCMode.All, 
			trigViewID, equipID, 
			trigMyPos, sourceRot,
			nadeTossModifier);																			//--this is the toss modifier (tossed nades)
    }
	
	//similar to PLAYER equipment use
	[RPC]
	public void ai_equipmentUse_Global (NetworkViewID equipmentViewID, int equipmentID, Vector3 sourcePos, 
	                                 Quaternion sourceRot, float nadeTossForces)
	{	//EQUIPMENT: creation
		// The prefab always comes from equipmentArray[0]; equipmentID is only passed on to
		// initData.
		GameObject toolTrigger = Instantiate (BOTScript.equipmentArray[0].equipmentObject, sourcePos, sourceRot ) as GameObject;
		equipmentObject equipScript = toolTrigger.GetComponent<equipmentObject>();
		equipScript.initData ( BOTScript.GAMEManagement_Script, equipmentViewID, equipmentID, BOTScript.gameObject, nadeTossForces );
		
		//make sure we ignore the player collider, if we touch our own nade (throwing backwards,etc)
		Physics.IgnoreCollision(ownerCollider, toolTrigger.collider);
		
		//--add a collider sphere which gets AI to navigate around equipment affect zones
		GameObject joe = Instantiate (	BOTScript.GAMEManagement_Script.OBJECTSManagerScript.ai_ObjectAvoidanceZone, 
																toolTrigger.transform.position, Quaternion.identity ) as GameObject;
		// Parented so the avoidance zone follows the equipment and is destroyed with it.
		joe.transform.parent = toolTrigger.transform;
    }
	
	public void playSfx_swordSlash () {
		// Always takes slot 12's shot sound, which is the sword's.
		audio.clip = weapArray[12].WeapShotSfx;														
		audio.Play();
    }
	
	public void swordUse_Global (NetworkViewID requestID) {			
		playSfx_swordSlash ();
		
		// Sword and melee shots both aim along the look direction turned 4 degrees about the
		// vertical axis.
		projectileAccuracy = BOTScript.MOVEScript.pl_lookDirection;
		projectileAccuracy.eulerAngles += new Vector3(0, 4, 0);
		
		projectileClone = Instantiate (weapArray[12].Projectile, myTrans.position, projectileAccuracy ) as GameObject;
		Physics.IgnoreCollision(BOTScript.collider, projectileClone.collider);						//--ignore weap / own collider
	
		SwordShotScript projClone_Script = projectileClone.GetComponent<SwordShotScript>();
		
		//IF we are the server, setup necessary components
		if (Network.isServer) {
			projClone_Script.isEnabled = true;
			projClone_Script.enabled = true;
			projClone_Script.shot_ownerViewID = requestID;		//--assign the owner
		} else {
			projClone_Script.isEnabled = false;
        }
	}
	
	public void meleeUse_Global (NetworkViewID requestID) {		
		if (currentWeapon == 12) {
			playSfx_swordSlash ();
		} else {
			audio.clip = BOTScript.WEAPONSManagerScript.MeleeShotSfx;
			audio.Play();
		}
		
		projectileAccuracy = BOTScript.MOVEScript.pl_lookDirection;
		projectileAccuracy.eulerAngles += new Vector3(0, 4, 0);
		
		projectileClone = Instantiate (BOTScript.WEAPONSManagerScript.MeleeProjectile, myTrans.position, projectileAccuracy ) as GameObject;
		Physics.IgnoreCollision(BOTScript.collider, projectileClone.collider);					//--ignore weap / own collider
	
		MeleeShotScript projClone_Script = projectileClone.GetComponent<MeleeShotScript>();
		//IF we are the server, setup necessary components
		if (Network.isServer) {
			projClone_Script.isEnabled = true;
			projClone_Script.enabled = true;
			projClone_Script.shot_ownerViewID = requestID;		//--assign the owner
		} else {
			projClone_Script.isEnabled = false;
        }
	}
	
	//similar to PLAYER weapon RPC
	[RPC]
	public void weaponActivate_Global (Vector3 sourcePos, Vector3 targetPos) {
		//aim from the source toward the target
		Quaternion pl_AtTargetPos = Quaternion.LookRotation (targetPos - sourcePos);
		
		cs_Projectile cs_AddEssentials = null;						//-----SHOT SCRIPT: called at the end of the iterator
		int weapID = currentWeapon;
		
		//CAMO: firing breaks the camo
		if (BOTScript.ai_Module == 1) { WeapCamo_camoBreak (); }
			
		//reduce ammo ON SERVER
		if (Network.isServer && weapArray[weapID].inclipAmmo > 0) {
			weapArray[weapID].inclipAmmo -= 1;			//--reduce ammo
		}
		
		//---ANIM: play recoil anim!
		if (weapArray[weapID].weapRecoilAnim != null) {
			BOTScript.doRecoilAnim ( weapArray[weapID].weapRecoilAnim );
		}
		
		//get this fire to tune the radar!
		BOTScript.showOnRadar ( 5 , false );
		
		//EFFECTS: MUZZLE FLARE
		if (weapID != 6) {
			crrntWeap_muzSystem.doEmit();
			PlayAudioOneShot (weapArray[weapID].WeapShotSfx,0.7f,100, 140);			//70% volume
		}
		
		//TRACERS: projectile creation x NumProjectiles
		if (weapArray[weapID].weapNumProjectiles > 1) {										//--if we are shooting more than 1 shot per trigger
            // With a fixed seed, every multi-projectile shot draws the same spread pattern. It
            // also resets Unity's shared random generator for all other code.
            Random.seed = 7;																//--reseed RNG so weapons remain true to "hip" firing
		}
		
		// Each projectile starts again from the aim rotation and adds its own deviation.
		for (int i = 0; i < weapArray[weapID].weapNumProjectiles; i ++) {
            projectileAccuracy = pl_AtTargetPos;										//--reset projectile accuracy
            // Integer Random.Range excludes the top, so the up/down factor is 0 or 1 and the
            // left/right factor is -1, 0 or 1. Pitch deviation is therefore never negative, and a
            // factor of 0 fires straight on that axis. ai_Accuracy widens only the upper bound.
            projectileAccuracy.eulerAngles += new Vector3(Random.Range(weapArray[weapID].weapAccuracyMIN, weapArray[weapID].weapAccuracyMAX + ai_Accuracy) * Random.Range(0, 2),	//--up/down = X
                Random.Range(weapArray[weapID].weapAccuracyMIN, weapArray[weapID].weapAccuracyMAX + ai_Accuracy) * Random.Range(-1, 2),				//--left/right = Y
                0);																																	//--NORTH/SOUTH = Z						
			
			
			
			//SHOT SCRIPT SPAWNED: per tracer fired
				cs_AddEssentials = new cs_Projectile();	//--reset cs_* object
				cs_AddEssentials.GO = Instantiate (weapArray[weapID].Projectile, sourcePos, projectileAccuracy) as GameObject;	//--projectile creation
				cs_AddEssentials.proj_Script = cs_AddEssentials.GO.GetComponent<stndrd_tracerRayshotScript>();					//--get the projectile script
	
				//assign layermask to raycast
				cs_AddEssentials.proj_Script.mLayerMask = BOTScript.AI_ManagementScript.ai_tracerTargets;
				
				//TRACERS: sniper tracers only
				if (weapArray[weapID].weapCanSnipe) {								//--if this weapon/projectile is capable of sniping
					cs_AddEssentials.GO.renderer.material.SetColor ("_TintColor",weapArray[weapID].tracerColor);
				}
				
				//SKIP: BOW, BEACON, BUG OUT, etc non-traceray projectiles!
				if ( weapID != 4 && weapID != 6 && weapID != 10 && weapID != 13 ) {	//--Added (10 = nanoswarm), (13 = BugOut)
					//set the shot's speed/size based on the projectile/weap script
					cs_AddEssentials.proj_Script.projectile_Size = weapArray[weapID].ProjectileSize;					//--get the projectile size
					cs_AddEssentials.proj_Script.projectile_ScaleMax = weapArray[weapID].ProjectileLength;				//--get the proj length
					cs_AddEssentials.proj_Script.projectile_ShotSpeed = weapArray[weapID].ProjectileSpeed;				//--get the proj speed
					
					//SETUP DESTINATION/STATE
					cs_AddEssentials.GO.active = true;
					// reset uses this weapon's position rather than the sourcePos the projectile
					// was spawned at.
					cs_AddEssentials.proj_Script.reset ( myTrans.position );											//--move the start position to the player's gunsight
					
					//SERVER ONLY
					if (BOTScript.networkView.isMine) {
						cs_AddEssentials.proj_Script.isEnabled = true;
						cs_AddEssentials.proj_Script.enabled = true;
						cs_AddEssentials.proj_Script.shot_ownerViewID = ownerNetView.viewID;							//--assign the owner
						cs_AddEssentials.proj_Script.SERVERManagement_Script = BOTScript.SERVERManagement_Script;		//--assign the management script
					} else {
						cs_AddEssentials.proj_Script.isEnabled = false;					//quick fix to eliminate other users saying other players hit something
					}
				}
		} //finish iterating through individual mag # for tracers/shotscripts
	}
	
	//play the reload sound of the given weapon
	public void dolocal_ReloadSound ( int equipmentID ) {
		// equipmentID is used here as an index into weapArray.
		if (weapArray[equipmentID].reloadSfx != null) {									//--do we have a reload sfx?
			PlayAudio (weapArray[equipmentID].reloadSfx, 0.3f, 225, 50);					//--play sound
		}
    }
	//play audioClip at the point of this source at specific volume, priority, and distance
	public void PlayAudio (AudioClip clip, float volume, int priority, float distance) {
		// Replacing the clip and calling Play stops whatever this source was playing.
		audio.clip = clip; 
		audio.volume = volume;
		audio.priority = priority;
		audio.minDistance = 0;
        audio.maxDistance = distance;
		audio.Play (); 
	}
	//play an AudioClip once if that AudioClip ISNT the source (not needed but fine detail)
	public void PlayAudioOneShot (AudioClip clip, float volume, int priority, float distance) {
		audio.volume = volume;
		audio.priority = priority;			//high is better
		audio.minDistance = 0;
        audio.maxDistance = distance;
		// PlayOneShot layers the clip over the current sound without changing audio.clip, so a
		// reload sound started by PlayAudio keeps playing.
		audio.PlayOneShot (clip, volume); 
	}
}
