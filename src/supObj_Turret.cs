/*
 * Runs a networked auto-turret that deploys after landing, picks the nearest enemy and fires
 * tracer shots. A collision on a deployable surface starts supportObjectOpen, which plays the
 * deploy animation and waits for it to finish. It then sets up the weapons and starts
 * subObj_turret. On the server, subObj_turret starts target scanning and rotation syncing, and
 * fires through an RPC to all peers while it has a target and no EMP, losing 2 health per shot.
 * LateUpdate aims the two controller bones, on the server from the target and on clients from the
 * synced rotation.
 */
using UnityEngine;
using System.Collections;

public class supObj_Turret : supportObject
{
	#region VarList
	//sfx
	public AudioClip			turretShotSfx;
	
	//targeting
	public Transform 			currentTarget;
	public LayerMask 			potentialTargets;
	
	//animation
	private AnimationState currentAnim;
	public Transform horizontalController, verticalController;
	public playerWeapon[] weapArray;
	
	//muzzle flash
	public LayerMask			turret_tracerTargets;
	
	public Transform			turret_muzzleTrans;
	
	private Quaternion actualRotation;
	private Quaternion			turret_targetRot;
	private Quaternion			turret_lookDirection;
	private Quaternion			projectileAccuracy;
	private GameObject			projectileClone;
	
	//particle
	private CompoundParticleEmitter crrntWeap_muzSystem;
	
	//variables
	private float				turretFireRate = 0.2f;
	/// <summary>
	/// Maximum spread in degrees added to each shot in weaponActivate_Global.
	/// </summary>
	private float				turretAccuracy = 5.5f;
	private float 				turretShotSpeed = 125.0f;
	/// <summary>
	/// Index into weapArray for ammo, recoil and projectile sizing; 7 is not one of the excluded
	/// types 4, 6, 10 and 13, so shots get the full setup.
	/// </summary>
	private int					turretWeapType = 7;
	public int 					turretAmmo = 1000;
	private int 				turretRange = 50;
	#endregion
	
	#region Deployment Mechanics
	private IEnumerator supportObjectOpen()
	{
		yield return new WaitForSeconds(1);
		
		//play sfx here
		PlayAudio(audio.clip, 1f, 200, 50f);
		
		//turretDeploy Anmation
		currentAnim = supportPodObject.animation["turretDeploy"];
		currentAnim.speed = 1.0f;
		supportPodObject.animation.Play(currentAnim.name);
		
		while (supportPodObject.animation.isPlaying) {yield return null;}
		
		initializeWeaponry();
		StartCoroutine("subObj_turret");
	}
	
	private void initializeWeaponry()
	{
		turret_targetRot = myTrans.rotation;
		currentAnim = supportPodObject.animation["turretShot"];
		// AddMixingTransform limits the turretShot clip to the verticalController subtree, so the
		// firing animation moves only that part of the turret.
		currentAnim.AddMixingTransform(verticalController);
		weapArray = WEAPONSManagerScript.getNewWeapArray();
		weapArray[turretWeapType].inclipAmmo = turretAmmo; weapArray[turretWeapType].carriedAmmo = 1000;
		crrntWeap_muzSystem = turret_muzzleTrans.GetComponent<CompoundParticleEmitter>();
	}
	#endregion
	
	private IEnumerator handleEMPTime()
	{
		//Activate emp vfx
		empVFX.enableEmission = true;
		while(myEMPTime > 0)
		{
			myEMPTime--;
			yield return new WaitForSeconds(1);		
		}
		//Deactivate emp vfx
		empVFX.enableEmission = false;
	}
	
	[RPC]
	private void getEMPd_GLOBAL(float time)
	{
		myEMPTime = time;
		StopCoroutine("handleEMPTime");
		StartCoroutine("handleEMPTime");
	}
	
	private void OnCollisionEnter(Collision Col)
	{
		if(!initialized)
		{
			//get the gameObject which the supportObject prefab is colliding with
			GameObject colObj = Col.gameObject;
			
			//"report" it to the server and deduct this supportObject's HP
			if(Network.isServer && rigidbodySpeed > 2f){ handleCollisionDamage(colObj); }
			rigidbodySpeed = 0;
			
			//Check what this supportObject object is standing on
			//if it is a building or something that's deployable:
			if(CheckForDeployableCollision(colObj))
			{
				StartCoroutine ("supportObjectOpen");
			}
		}
	}
	
	#region FiringMechanics

	private IEnumerator updateCalculations()
	{
		while(myHealth > 0)
		{
			// A target is kept while it stays within turretRange as measured by
			// ScriptExtensions.V3_to_V2_Dist, even if a closer enemy appears; only when it is lost
			// or out of range is the area scanned again.
			if(currentTarget == null || ScriptExtensions.V3_to_V2_Dist(currentTarget.position, myTrans.position) > turretRange)
			{
				currentTarget = null;
				Collider[] foundTargets = Physics.OverlapSphere(myTrans.position, turretRange, potentialTargets);
				
				// Large start value so the first SP_enemy collider found always becomes the
				// candidate; later ones replace it only when strictly closer.
				float closest = 999999;
				
				foreach(Collider col in foundTargets)
				{
					if(col.tag == "SP_enemy")
					{
						Transform colTrans = col.transform;
						float colDist = ScriptExtensions.V3_to_V2_Dist(colTrans.position, myTrans.position);
						
						if(colDist < closest)
						{
							closest = colDist;
							currentTarget = colTrans;
						}
					}
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	private IEnumerator subObj_turret()
	{
		currentAnim = supportPodObject.animation["turretShot"];
		currentAnim.speed = 2.5f;
		
		if(Network.isServer)
		{
			StartCoroutine("updateCalculations");
			StartCoroutine("GlobalTargettingSynch");
			while(myHealth > 0)
			{
				if(currentTarget != null && myEMPTime <= 0)
				{
					// RPCMode.All runs the shot on the server as well, so every peer plays the
					// effects and spawns a tracer.
					networkView.RPC("weaponActivate_Global", RPCMode.All, turret_muzzleTrans.position, turret_muzzleTrans.rotation);
					
					//reduce health over time
					myHealth -= 2;
					networkView.RPC("updateHealth_Global", RPCMode.Others, myHealth);

					// Waits between shots, and the yield below adds one more frame; with 200
					// health the turret fires 100 shots over at least 20 seconds of targeting.
					yield return new WaitForSeconds(turretFireRate);
				}
				yield return null;
			}
			Invoke("timedNetDestruction", 0.1f);
		}
	}
	
	[RPC]
	private void clientGetTargetting(Quaternion rot)
	{
		actualRotation = rot;
	}
	
	private IEnumerator GlobalTargettingSynch()
	{
		while(myHealth > 0)
		{
			// Sent every 0.1 s; clients smooth toward this rotation in LateUpdate, so they see the
			// aim move without tracking targets themselves.
			networkView.RPC("clientGetTargetting", RPCMode.Others, actualRotation);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	private void LateUpdate()
	{
		// LateUpdate runs after animation is applied, so these rotations override the animated
		// pose of the controllers; while EMP'd nothing is set and the turret holds its last aim.
		if(myEMPTime <= 0)
		{
			if(Network.isServer)
			{
				if(currentTarget != null)
				{
					// Aims from 0.2 units above the turret's origin; the target rotation is
					// smoothed at a rate of 4 per second and the yaw bone at 3.
					actualRotation = Quaternion.LookRotation(currentTarget.position - new Vector3(myTrans.position.x, myTrans.position.y+0.2f, myTrans.position.z));
					
					turret_targetRot = Quaternion.Slerp(turret_targetRot, actualRotation, Time.deltaTime*4);
					
					horizontalController.rotation = Quaternion.Slerp(horizontalController.rotation, Quaternion.Euler(new Vector3(-90, turret_targetRot.eulerAngles.y,0)), Time.deltaTime*3);
						
					turret_lookDirection.eulerAngles = new Vector3(turret_targetRot.eulerAngles.x, horizontalController.eulerAngles.y, 0);
					
					verticalController.rotation = horizontalController.rotation;
					// The vertical bone copies the yaw bone, then pitches by the smoothed target's
					// x angle minus 180.
					verticalController.Rotate(new Vector3(turret_lookDirection.eulerAngles.x - 180, 0, 0));
				}
			}
			else //Only gets this far when you're a client
			{
				turret_targetRot = Quaternion.Slerp(turret_targetRot, actualRotation, Time.deltaTime*3.5f);
				
				horizontalController.rotation = Quaternion.Slerp(horizontalController.rotation, Quaternion.Euler(new Vector3(-90, turret_targetRot.eulerAngles.y,0)), Time.deltaTime*3);
						
				turret_lookDirection.eulerAngles = new Vector3(turret_targetRot.eulerAngles.x, horizontalController.eulerAngles.y, 0);
				
				verticalController.rotation = horizontalController.rotation;
				verticalController.Rotate(new Vector3(turret_lookDirection.eulerAngles.x -180, 0, 0));
			}
		}
	}

	[RPC]
	public void weaponActivate_Global(Vector3 sourcePos, Quaternion sourceRot)
	{
		cs_Projectile projectile = null;
		
		// Only the server tracks ammo; clients skip the decrement.
		if(Network.isServer && weapArray[turretWeapType].inclipAmmo > 0)
			weapArray[turretWeapType].inclipAmmo--;
		
		//both server and client can use this block of code as it is Client-driven firing
		if(weapArray[turretWeapType].weapRecoilAnim != null)
		{
			supportPodObject.animation.Play(currentAnim.name);
		}
		
		crrntWeap_muzSystem.doEmit();
		PlayAudioOneShot(turretShotSfx, 0.7f, 100, 140f);
		
		projectileAccuracy = sourceRot;
		// Random.Range(0,2) yields 0 or 1 and Random.Range(-1,2) yields -1, 0 or 1, so the x
		// offset is always 0 or a positive value of up to 5.5 degrees, while the yaw offset may go
		// either way or be none.
		projectileAccuracy.eulerAngles += new Vector3(	Random.Range(0.0f,turretAccuracy)*Random.Range(0,2), 
														Random.Range(0.0f,turretAccuracy)*Random.Range(-1,2),
														0);
		
		projectile = new cs_Projectile();
		//set projectile with projectile prefab, and set position to arrive to projectileLocation
		projectile.GO = Instantiate(weapArray[2].Projectile, sourcePos, projectileAccuracy) as GameObject;
		projectile.proj_Script = projectile.GO.GetComponent<stndrd_tracerRayshotScript>();
		
		
		//Very important to make the layermask that the player can use.
		projectile.proj_Script.mLayerMask = turret_tracerTargets;
		
		if(turretWeapType != 4 && turretWeapType != 6 && turretWeapType != 10 && turretWeapType != 13)
		{
			projectile.proj_Script.projectile_Size = weapArray[turretWeapType].ProjectileSize;
			projectile.proj_Script.projectile_ScaleMax = weapArray[turretWeapType].ProjectileLength;
			projectile.proj_Script.projectile_ShotSpeed = turretShotSpeed;
			projectile.GO.active = true;
			//reset position to the projectileSpawnPosition
			projectile.proj_Script.reset(myTrans.position);
			// Only the peer that owns this networkView gets a live projectile dealing 7 damage
			// under the owner's view ID; on other peers it stays visual with isEnabled false.
			if(networkView.isMine)
			{
				projectile.proj_Script.isEnabled = true;
				projectile.proj_Script.enabled = true;
				projectile.proj_Script.shotDamage = 7;
				projectile.proj_Script.shot_ownerViewID = ownerViewID;
				projectile.proj_Script.SERVERManagement_Script = SERVERManagement_Script;
			}
			else
			{
				projectile.proj_Script.isEnabled = false;
			}
		}
	}
	#endregion
	
	#region AudioMethods
	public void PlayAudio(AudioClip clip, float volume, int priority, float distance)
	{
		audio.clip = clip;
		audio.volume = volume;
		audio.priority = priority;
		audio.minDistance = 0.0f;
		audio.maxDistance = distance;
		audio.Play();
	}
	
	/// <summary>
	/// Leaves audio.clip untouched so a one-shot can overlap the deploy sound; PlayOneShot scales
	/// the source volume again, so a volume of 0.7 plays at about 0.49.
	/// </summary>
	public void PlayAudioOneShot(AudioClip clip, float volume, int priority, float distance)
	{
		audio.volume = volume;
		audio.priority = priority;
		audio.minDistance = 0.0f;
		audio.maxDistance = distance;
		audio.PlayOneShot(clip, volume);
	}
	#endregion
}
