/*
 * Handles the stream's particle hits on the server only. Players and bots other than the owner are
 * set on fire with 6 and take instant damage using weapon entry 6's damage value. At most one hit
 * is handled per 0.12 s.
 */
using UnityEngine;

public class WaterStreamScript : MonoBehaviour {
	
	public GameObject burningVfx;
	float lastCollisionTime;
	
	public NetworkView ownerNetview;
	
	public _NetworkServerEvents_Script SERVERManagement_Script;
	public weapons_manager WEAPONSManagerScript;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnParticleCollision(GameObject hitObject) {
		
		if(Network.isServer && Time.time > lastCollisionTime && ownerNetview.gameObject != hitObject){
			
			if(hitObject.tag == "Player"){
				PlayerScript_main hitObjScript = hitObject.GetComponent("PlayerScript_main") as PlayerScript_main;
				
				hitObjScript.getSetOnFire(ownerNetview.viewID, 6);
				
				SERVERManagement_Script.SERVER_dealInstantDamage_player(ownerNetview.viewID, hitObject.networkView.viewID, 10, WEAPONSManagerScript.weapArray[6].weapDamage);
			}else if(hitObject.tag == "SP_enemy"){
				ai_ExtBoT hitAiScript = hitObject.GetComponent("ai_ExtBoT") as ai_ExtBoT;
				hitAiScript.getSetOnFire(ownerNetview.viewID, 6);
				hitAiScript.ai_SERVER_dealInstantDamage(ownerNetview.viewID, 15, WEAPONSManagerScript.weapArray[6].weapDamage);
			}
			
			// The cooldown is shared by all targets and restarts after any hit that passes the
			// check. If two players are struck within 0.12 s, only the first is handled.
			lastCollisionTime = Time.time + 0.12f;
		}
	}
}
