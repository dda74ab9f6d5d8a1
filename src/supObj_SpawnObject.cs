/*
 * Runs a dropped supply pod that lands, opens and then acts as a health, ammo or weapon station.
 * The first collision before initialization applies impact damage on the server and, on a
 * deployable surface, starts supportObjectOpen. After one second that launches the station
 * coroutine named by dropType. Each station breaks the shell open. On the server, health and ammo
 * stations serve players within 10 units each second while not EMP'd, spending 50 health per tick
 * and syncing it to the other peers. The weapon station spawns two weapon drops. Every station
 * ends by scheduling timedNetDestruction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class supObj_SpawnObject : supportObject
{
	public LayerMask playerOnlyCol;
	public int[] dropObject_weapons = new int[2];
	/// <summary>
	/// Coroutine names started by string and indexed by dropType: 0 health, 1 ammo, 2 weapons. Each
	/// entry must match a method name exactly.
	/// </summary>
	private string[] supportObjectFunction = {"supObj_healthStation", "supObj_ammoStation", "subObj_weaponStation"};
	
	private IEnumerator supportObjectOpen()
	{
		//do delay on falling
		yield return new WaitForSeconds(1);
		StartCoroutine(supportObjectFunction[dropType]);
	}
	
	private IEnumerator dropObject_shellBreak()
	{
		//destroy original collider
		Destroy(collider);
		
		Transform[] Transforms = supportPodObject.GetComponentsInChildren<Transform>();
		foreach(Transform Trans in Transforms)
		{
			// Only children tagged VFX become loose debris: each gets a Rigidbody, has its
			// collider turned on and receives an instant velocity push away from a point 1.3 units
			// above the pod.
			if(Trans.tag == "VFX")
			{
				Rigidbody rigBody = Trans.gameObject.AddComponent("Rigidbody") as Rigidbody;
				Trans.collider.enabled = true;
				rigBody.AddExplosionForce(20, new Vector3(myTrans.position.x, myTrans.position.y+1.3f, myTrans.position.z), 0, 0, ForceMode.VelocityChange);
			}
		}
		
		//delay vfx breaking
		yield return new WaitForSeconds(0.3f);
		
		AnimationState supportPod_anmOpen = supportPodObject.animation["supObj_open"];
		supportPod_anmOpen.speed = 1.2f;
		supportPodObject.animation.Play(supportPod_anmOpen.name);
	}
	
	private IEnumerator handleEMPTime()
	{
		//Activate emp vfx
		empVFX.enableEmission = true;
		// Counts down in whole seconds: a time of 3.5 passes through 2.5, 1.5, 0.5 and -0.5,
		// keeping the emission on for about four seconds.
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
		// Restarting rather than starting a second copy keeps a single countdown running when EMPs
		// overlap; the new time replaces the old one.
		StopCoroutine("handleEMPTime");
		StartCoroutine("handleEMPTime");
	}
	
	#region Functions
	
	private IEnumerator supObj_healthStation()
	{
		StartCoroutine(dropObject_shellBreak());
		
		if(Network.isServer)
		{
			// For example, with 500 health the station runs ten ticks; seconds spent EMP'd cost no
			// health and add to the running time.
			while(myHealth > 0)
			{
				//check if any player is on the supportObject's colliders
				if(myEMPTime <= 0)
				{
					Collider[] foundPlayers = Physics.OverlapSphere(myTrans.position, 10, playerOnlyCol);
					foreach(Collider player in foundPlayers)
					{
						PlayerScript_main pScript = player.GetComponent<PlayerScript_main>();
						if(pScript != null && pScript.playerHealth > 0)
						{
							//add player health
							pScript.playerHealth += 10;
						}
					}
				
					//reduce health over time
					myHealth -= 50;
					networkView.RPC("updateHealth_Global", RPCMode.Others, myHealth);
				}
				yield return new WaitForSeconds(1);
			}
			Invoke("timedNetDestruction", 0.1f);
		}
	}
	
	private IEnumerator supObj_ammoStation()
	{
		StartCoroutine(dropObject_shellBreak());
		
		if(Network.isServer)
		{		
			while(myHealth > 0)
			{
				if(myEMPTime <= 0)
				{
					//check if any player is on the supportObject's colliders
					Collider[] foundPlayers = Physics.OverlapSphere(myTrans.position, 10, playerOnlyCol);
					foreach(Collider player in foundPlayers)
					{
						//load the player instance
						PlayerScript_main pScript = player.GetComponent<PlayerScript_main>();
						
						//null check
						if(pScript == null)
							continue;
						
						//refill the player's ammo
						pScript.weaponSysScript.weapArray[pScript.currentWeapon].carriedAmmo = Mathf.Clamp(pScript.weaponSysScript.weapArray[pScript.currentWeapon].carriedAmmo + WEAPONSManagerScript.weapArray[pScript.currentWeapon].weapClipSize, 0, WEAPONSManagerScript.weapArray[pScript.currentWeapon].weapMaxCarriedAmmo);
						// As with the current weapon above, carried ammo gains one clip and is
						// clamped to the weapon's maximum: 20 carried, a clip of 30 and a maximum
						// of 40 give 40.
						pScript.weaponSysScript.weapArray[pScript.secondaryWeapon].carriedAmmo = Mathf.Clamp(pScript.weaponSysScript.weapArray[pScript.secondaryWeapon].carriedAmmo + WEAPONSManagerScript.weapArray[pScript.secondaryWeapon].weapClipSize, 0, WEAPONSManagerScript.weapArray[pScript.secondaryWeapon].weapMaxCarriedAmmo);
					}
				
					//reduce health over time
					myHealth -= 50;
					networkView.RPC("updateHealth_Global", RPCMode.Others, myHealth);
				}
				yield return new WaitForSeconds(1);
			}
			Invoke("timedNetDestruction", 0.1f);
		}
	}
	
	private IEnumerator subObj_weaponStation()
	{
		myGuiText = string.Empty;
		StartCoroutine(dropObject_shellBreak());
		if(!Network.isServer)
			yield break;

		List<int> tmp_weapArray = new List<int>();
		
		for(int i=0; i<GAMEManagement_Script.WEAPONManagement_Script.weapArray.Length; i++)
		{
			if(GAMEManagement_Script.WEAPONManagement_Script.weapArray[i].canDrop)
				tmp_weapArray.Add(i);
			// Yields once per weapon entry, so building the candidate list is spread over several
			// frames.
			yield return null;
		}
		
		// Random.Range with int arguments excludes the upper bound, so both picks index into the
		// list and may choose the same weapon.
		CreateWeapon(tmp_weapArray[Random.Range(0, tmp_weapArray.Count)]);
		CreateWeapon(tmp_weapArray[Random.Range(0, tmp_weapArray.Count)]);
		
		Invoke("timedNetDestruction", 10.0f);
	}
	
	#endregion
	
	private void OnCollisionEnter(Collision Col)
	{
		if(!initialized)
		{
			//get the gameObject which the supportObject prefab is colliding with
			GameObject colObj = Col.gameObject;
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
	
	private void CreateWeapon(int Type)
	{
		// The server allocates one view ID and sends it with the position and type, so every
		// peer's copy of the drop shares that ID.
		NetworkViewID newID = Network.AllocateViewID();
		PICKUPSManagementScript.createServerWeaponDrop(newID, supportPodObject.transform.position, Type);
		GAMEManagement_Script.networkView.RPC("createClientWeaponDrop", RPCMode.Others, newID, supportPodObject.transform.position, Type);
	}
}
