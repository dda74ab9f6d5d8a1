/*
 * Thrown incendiary. Its first server-side collision schedules ignition 0.8 s later. Ignition
 * moves it to the server's position and turns emission on for every peer. The server then burns
 * everything unobstructed within effectRange every 0.12 s, until myDestroy, flameStayTime (5 s)
 * later, turns emission and rendering off everywhere. The coroutine then waits out the particle
 * duration and network-destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ThermalScript : equipmentObject {

	public GameObject explosionEffect;
	
	float dealDamageUPDATERATE = 0.12f;

	float flameStayTime = 5f;
	public float forwardTossForce = 1.5f;
	public float upwardTossForce = 0.2f;
	
	public float effectRange = 7f;
	
	
	public LayerMask expObstacles;
	
	Vector3 expPos;
	Collider[] _colliders;
	
	public float dmgMultiplier = 0.4f;

    void Start()
    {
		particleSystem.enableEmission = false;
        rigidbody.AddRelativeForce(0,  initialForce * upwardTossForce,  initialForce * forwardTossForce,ForceMode.Impulse);
    }
	
	[RPC] void getEMPd_GLOBAL(float time)
	{
		myEMPTime = time;
	}
	
	void startFlames()
	{
		doGlobal_Trigger(networkView.viewID,transform.position);
		networkView.RPC("doGlobal_Trigger", RPCMode.Others, networkView.viewID,transform.position);
	}
	
	void OnCollisionEnter(Collision col) {
		// pinPulled makes only the first collision schedule ignition.
		if (Network.isServer && myEMPTime <= 0 && !pinPulled) {
		    Invoke("startFlames", 0.8f);
			pinPulled = true;
		}
    }
	
	[RPC] void doGlobal_Destruction() {
	    particleSystem.enableEmission = false;
		gameObject.renderer.enabled = false;
	}
	void myDestroy() {
		doGlobal_Destruction();
		networkView.RPC("doGlobal_Destruction", RPCMode.Others);
	}
	
	[RPC] void doGlobal_Trigger(NetworkViewID equipID, Vector3 equipPos) {
		// Snapping to the sender's position puts every peer's flames at the server's location.
		transform.position = equipPos;
	    particleSystem.enableEmission = true;
		
		if(Network.isServer)
		{
			StartCoroutine("SERVER_handleEquipmentAction");
			Invoke("myDestroy", flameStayTime); 
		}
	}
	
	IEnumerator SERVER_handleEquipmentAction()
	{
		// Ticks run at 0, 0.12, 0.24 … 4.92 s, about 42 of them before myDestroy switches emission
		// off at 5 s.
		while(particleSystem.enableEmission)
		{
			AOE_dealDamage();
			yield return new WaitForSeconds(dealDamageUPDATERATE);
		}
		
		if(Network.isServer)
		{
			yield return new WaitForSeconds(particleSystem.duration);
			Network.Destroy(networkView.viewID);
		}
	}


	public void AOE_dealDamage() {
		expPos = transform.position;
		_colliders = Physics.OverlapSphere(expPos, effectRange);

		foreach(Collider _collider in _colliders) {
			if(!_collider || !_collider.rigidbody || !_collider.networkView)
			continue;
			GameObject victim = _collider.gameObject;
			Transform victimTrans = _collider.transform;	
			RaycastHit hit;
			Vector3 direction = victimTrans.position - transform.position;
			// Any expObstacles hit within the target distance plus 1 unit blocks the burn; with no
			// hit, hit.transform is null.
			Physics.Raycast(transform.position, direction, out hit, Vector3.Distance(expPos, victimTrans.position) + 1, expObstacles);
			if (hit.transform != null)
			continue;
			
 			// Players are skipped in co-op mode; otherwise each tick sets them on fire and passes
 			// 5 as the damage amount. SP_enemy bots are burned in every mode.
 			if (victim.tag == "Player" && !GAMEManagement_Script.GAME_isCOOP) {
				PlayerScript_main victimPlayer = victim.GetComponent<PlayerScript_main>();
				victimPlayer.getSetOnFire(damageDealingOwner,6);
				SERVERManagement_Script.SERVER_dealInstantDamage_player(damageDealingOwner,victim.networkView.viewID,6,5f);
			}
			else if(victim.tag == "SP_enemy"){
				ai_ExtBoT botScript = victim.GetComponent<ai_ExtBoT>();
				botScript.getSetOnFire(damageDealingOwner,5);
				botScript.ai_SERVER_dealInstantDamage(damageDealingOwner,6,5f);
			}
            else if (victim.tag == "Vehicle")
			{	
			}
		} 
	}
}
