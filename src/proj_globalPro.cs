/*
 * Plays a surface-specific impact effect when a projectile collides, picking the effect by the
 * prefix of the target's name. It can also teleport the projectile on every peer.
 */
using UnityEngine;

public class proj_globalPro : MonoBehaviour {
	public GameObject projectileHitEffect;
	public GameObject bloodHitEffect;
	public GameObject concreteHitEffect;
	public GameObject dirtHitEffect;
	GameObject MapEffectsManagement_Object;
	Global_BulletDecalManagement decalManagement_Script;
	
	void Start () {
	}
	
	[RPC]
	void GLOBAL_getTeleportd (Vector3 newPos) {
		// Trails are switched off during the move and back on afterwards, so they do not draw a
		// line across the jump.
		TrailRenderer [] trails = GetComponentsInChildren<TrailRenderer>();
		foreach (TrailRenderer trail in trails){
			trail.enabled = false;
		}
		transform.position = newPos;
		foreach (TrailRenderer trail in trails){
			trail.enabled = true;
		}
	}
	
	void getTeleportd (Vector3 newPos) {
		GLOBAL_getTeleportd(newPos);
		// Moves the local copy first, then buffers the same move for the other peers.
		networkView.RPC ("GLOBAL_getTeleportd", RPCMode.OthersBuffered, newPos);
	}
	
	void OnCollisionEnter(Collision collision) {
		ContactPoint contact = collision.contacts[0];
		// Turns the effect so its forward axis follows the surface normal of the first contact.
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, contact.normal);		//THIS IS THE CATCH UP QUATERNION
		GameObject Decal;
		// m selects the bullet-hole type, and -1 means no hole. Random.Range with ints excludes
		// the upper bound, so concrete gives 0–1, dirt 13–14 and iron 10–11.
		int m = -1;
		string targetObject;
		targetObject = collision.gameObject.name;
		if (targetObject.StartsWith("b_")|targetObject.StartsWith("Pl")){
		    Decal = Instantiate  (bloodHitEffect, transform.position, bloodHitEffect.transform.rotation) as GameObject;
			Decal.transform.rotation = rot * Decal.transform.rotation;
		}		
		if (targetObject.StartsWith("c_")){
		    Decal = Instantiate (concreteHitEffect, transform.position, concreteHitEffect.transform.rotation) as GameObject;
			Decal.transform.rotation = rot * Decal.transform.rotation;
			m = Random.Range(0,2);				
		}
		if (targetObject.StartsWith("d_")){
		    Decal = Instantiate (dirtHitEffect, transform.position, dirtHitEffect.transform.rotation) as GameObject;
			Decal.transform.rotation = rot * Decal.transform.rotation;
			m = Random.Range(13,15);				
		}	
		if (targetObject.StartsWith("s_")){
		    Decal = Instantiate (projectileHitEffect, transform.position, projectileHitEffect.transform.rotation) as GameObject;
			Decal.transform.rotation = rot * Decal.transform.rotation;
		}								
		if (targetObject.StartsWith("i_")){
		    Decal = Instantiate (projectileHitEffect, transform.position, projectileHitEffect.transform.rotation) as GameObject;
			Decal.transform.rotation = rot * Decal.transform.rotation;
			m = Random.Range(10, 12);
		}	
		// Only objects named "tracer…" leave holes, and only on concrete, dirt or iron surfaces.
		if (m != -1 & gameObject.name.StartsWith("tracer")) {
			// The manager is looked up again on every qualifying hit.
			MapEffectsManagement_Object = GameObject.Find ("_MapSetup");
			decalManagement_Script = MapEffectsManagement_Object.GetComponent <Global_BulletDecalManagement>();
			decalManagement_Script.placeDecal(transform, collision.collider, collision.contacts[0], m);  //((SPAWN BULLET HOLE))
		}
	}
}
