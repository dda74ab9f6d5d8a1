/*
 * An expanding shockwave sphere that eases toward scale 15 and loses 0.6 alpha per second, and is
 * destroyed at 0 alpha. Every 0.2 s it pushes networked rigidbodies inside its current radius.
 * foundObjects ensures each object is pushed only once per sphere. On start it casts down for the
 * ground and spawns a concrete or dirt effect, chosen by the surface object's name prefix.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImpulseShieldScript : MonoBehaviour {
	Collider[] _colliders;
	public LayerMask impulseObstacles;
	public LayerMask possibleCollisions;
	
	float impulseCheckRate;
	[System.NonSerialized]
	public float ImpulseRadius = 8f;
	public float power = 150f;
	[System.NonSerialized]
	public float vehiclePower = 1250f;
	public float upwardForce = 10f;
	Vector3 maxScale = new Vector3(15f, 15f, 15f);
	
	[System.NonSerialized]
	public float standardPushForce = 1250f;
	
	//bullet effects
	public float bulletRepelFactor = 1f;
	
	public GameObject concSurf_vfxGO;
	public GameObject dirtSurf_vfxGO;
	
	Color myColor;
	Transform myTrans;
	
	// Use this for initialization
	void Start () {
		myColor = renderer.material.GetColor("_Color");
		myTrans = transform;
		
		//raycast for nearby surface effect
		RaycastHit surfRayHit;
		// The ray starts 1 unit above the centre and runs 4.1 down. The distance check drops
		// misses (distance 0) and hits within 0.1 of the start.
		Physics.Raycast(new Vector3(myTrans.position.x, myTrans.position.y+1f, myTrans.position.z), -Vector3.up, out surfRayHit, 4.1f, possibleCollisions);
		if(surfRayHit.distance <= 4.1f && surfRayHit.distance > 0.1f){
				GameObject target = surfRayHit.collider.gameObject;
				if(target != null){
					if(target.name.StartsWith("c_")){ //check if surface was concrete
						Instantiate(concSurf_vfxGO, myTrans.position, concSurf_vfxGO.transform.rotation);
					}else if(target.name.StartsWith("d_")){ //check if surface was dirt
						Instantiate(dirtSurf_vfxGO, myTrans.position, concSurf_vfxGO.transform.rotation);
					}
				}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame covers 8 times deltaTime of the remaining gap, about 13% at 60 fps, so growth
		// slows as the scale nears 15.
		myTrans.localScale = Vector3.Lerp(myTrans.localScale, maxScale, Time.deltaTime * 8);
		
		if(myColor.a <= 0){
			Destroy(gameObject);
		}
		renderer.material.color = myColor;
		myColor.a -= 0.6f * Time.deltaTime;
		
		// impulseCheckRate starts at 0, so the first pulse fires on the first Update and then
		// every 0.2 s.
		if(Time.time > impulseCheckRate){
			AOE_doImpulse();
			impulseCheckRate = 0.2f + Time.time;
		}
	}
	
	
	List<GameObject> foundObjects = new List<GameObject>();
	public void AOE_doImpulse () {
		// The search radius is half the current z scale, so the reach grows with the sphere: scale
		// 15 gives 7.5.
		_colliders = Physics.OverlapSphere(myTrans.position, myTrans.localScale.z/2.0f);
		
		foreach(Collider g in _colliders) {
			//Check that it can be moved
			if(!g){continue;}
			if(!g.rigidbody){continue;}
			if(!g.networkView){continue;}
			
			bool foundAlready = false;
			GameObject gameobject = g.gameObject;
			Transform gameobjectTrans = gameobject.transform;
			
			// A linear scan of objects already pushed; any match skips the object for the rest of
			// this sphere's life.
			foreach(GameObject obj in foundObjects){
				if(obj == gameobject){
					foundAlready = true;
				}
			}
			if(foundAlready){continue;}
			
			foundObjects.Add(gameobject);
			
			// Every push uses ImpulseRadius (8) as its falloff radius, whatever the sphere's
			// current size.
			if(gameobject.tag == "Vehicle"){
				gameobject.rigidbody.AddExplosionForce(vehiclePower, myTrans.position, ImpulseRadius, upwardForce, ForceMode.Impulse);
			}else if(gameobject.tag == "GameEquipment" || gameobject.tag == "GamePickup"){
					// Equipment and pickups are never pushed locally. The server broadcasts their
					// pose with the blast centre, power and radius.
					if(Network.isServer){
						gameobject.networkView.RPC("global_gameEquipmentMovementUpdate", RPCMode.All, gameobjectTrans.position, gameobjectTrans.rotation, myTrans.position, power, ImpulseRadius);
					}
			}else if(gameobject.tag == "Player"){
				gameobject.GetComponent<PlayerScript_main>().getImpulseForce(standardPushForce, myTrans.position, ImpulseRadius, upwardForce);
			}else if(gameobject.layer == 10){ //bullets
				gameobject.rigidbody.AddExplosionForce(standardPushForce * bulletRepelFactor, myTrans.position, ImpulseRadius, upwardForce * bulletRepelFactor, ForceMode.Impulse);
			}else{
				gameobject.rigidbody.AddExplosionForce(standardPushForce, myTrans.position, ImpulseRadius, upwardForce, ForceMode.Impulse);
			}
			
		}
	}
}
