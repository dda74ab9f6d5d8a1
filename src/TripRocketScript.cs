/*
 * Pushes a rocket forward with a constant relative force every physics step. On its first
 * collision it spawns an explosion effect and destroys itself. If it hit a Player-tagged object,
 * it also marks the boot camp module test as failed and damages that player, using the victim's
 * own view ID as the attacker.
 */
using UnityEngine;

public class TripRocketScript : MonoBehaviour {

	public float Speed = 10.0f;
	private BootCampManager BCMScript;
	public GameObject explosionVFXObj;
	
	// Use this for initialization
	void Start () {
		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
	}
	
	void FixedUpdate () {
		// The force is added every fixed step with no cap, so the rocket keeps gaining speed until
		// drag or a collision stops it.
		rigidbody.AddRelativeForce (new Vector3(0, 0, Speed));
		
	}
	
	void global_gameEquipmentMovementUpdate(Vector3 equipPos, Quaternion equipRot, Vector3 expPos, float expPower, float expRadius){
		
		
		// Velocity and spin are cleared before the rocket is placed, so the explosion impulse
		// starts from rest; power is divided by 5 and radius doubled.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		rigidbody.position = equipPos;
		rigidbody.rotation = equipRot;
		
		rigidbody.AddExplosionForce(expPower/5, expPos, expRadius*2, 1.0f, ForceMode.VelocityChange);
		
	}
	
	void OnCollisionEnter(Collision collision){
		
		GameObject otherObject = collision.gameObject;
		
		if(otherObject.tag == "Player"){
			BCMScript.moduleTestFailed = true;
			PlayerScript_main pScript = otherObject.GetComponent<PlayerScript_main>();
			pScript.SERVER_dealDamageToObject(otherObject.networkView.viewID, 11, 100);
		}
		
		Instantiate(explosionVFXObj, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
