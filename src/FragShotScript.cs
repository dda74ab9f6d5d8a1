/*
 * A networked grenade tossed by an impulse at start. On the server, a timer fires after 2.5 s,
 * broadcasts doGlobal_explosion to all peers and sets ReadyToDestroy. Each peer disables this
 * script and spawns the visual effect unless it is dedicated. It then loads the frag values into
 * the attached exp_ExplosionForce and runs its damage and force pass.
 */
using UnityEngine;

public class FragShotScript : equipmentObject {
	
	exp_ExplosionForce forcesAndDamageScript;
	public GameObject explosionVFXObj;
	
	private float shotLifeTime = 2.5f;
	public float forwardTossForce = 1.8f;
	public float upwardTossForce = 0.4f;
	
	public float nadeExp_radius = 10f;
	public float nadeExp_power = 50f;
	public float nadeExp_vehiclePower = 1000f;
	public float nadeExp_upForce = 1f;
	public float fragDamageMultiplier = 9f;
	
	void Start () {
	if(Network.isServer){
		Invoke("SERVER_handleEquipmentAction", shotLifeTime);
	}
	
	forcesAndDamageScript = GetComponent<exp_ExplosionForce>();
	// The explosion component is credited with damageDealingOwner, so damage from this grenade is
	// attributed to that ID.
	forcesAndDamageScript.ownerViewID = damageDealingOwner;
	
	rigidbody.AddRelativeForce(0f, initialForce * upwardTossForce, initialForce * forwardTossForce, ForceMode.Impulse);
}
	
	//EMP
	[RPC]
	void getEMPd_GLOBAL(float time){
		myEMPTime = time;
	}
	
	void SERVER_handleEquipmentAction(){
			networkView.RPC("doGlobal_explosion", RPCMode.All, transform.position);
			ReadyToDestroy = true;
	}
	
	[RPC]
	void doGlobal_explosion(Vector3 equipPos){
	enabled = false;
		if(!GAME_isDEDICATED){
			Instantiate(explosionVFXObj, transform.position, explosionVFXObj.transform.rotation);
		}
		// These values are set on every peer right before doExplosionDamageAndForce, so that call
		// always runs with the frag settings.
		forcesAndDamageScript.Exp_dmgMultiplier = fragDamageMultiplier;
		forcesAndDamageScript.equipmentType = 13;
		forcesAndDamageScript.power = nadeExp_power;
		forcesAndDamageScript.vehiclePower = nadeExp_vehiclePower;
		forcesAndDamageScript.doExplosionDamageAndForce();
	}
}
