/*
 * Deployable sonar. One second after spawning, the server starts it on all peers. Each peer then
 * runs a coroutine that pulses every 0.5 s, marking players inside effectRange on the radar for 5
 * s. Pulsing stops once an EMP arrives or emission is off. Afterwards only the server waits out
 * the particle duration and network-destroys the object.
 */
using UnityEngine;
using System.Collections;

public class SonarScript : equipmentObject {

	float doPulseUPDATERATE = 0.5f;
	float SONAReffectTime = 5f;
	float doPulseTimeStamp;
	public float effectRange = 50f;
	public LayerMask potentialLTargets;
	
	Vector3 expPos;
	Collider[] _colliders;

	public NetworkViewID ownerViewID;

	void Start() {
        particleSystem.enableEmission = false;
		if(Network.isServer)
		{
			Invoke("SonarBeginPulse", 1f);
		}

	}
	[RPC] void getEMPd_GLOBAL(float time)
	{
		particleSystem.enableEmission = false;
		myEMPTime = time;
	}

	IEnumerator SERVER_handleEquipmentAction()
	{
		// getEMPd_GLOBAL satisfies both exit conditions, so an EMP ends the pulsing within one 0.5
		// s wait.
		while(myEMPTime <= 0 && particleSystem.enableEmission)
		{
			doSonarPulseActivate();
			yield return new WaitForSeconds(doPulseUPDATERATE);
		}
		
		// Clients' coroutines simply end here; only the server removes the networked object.
		if(Network.isServer)
		{
			yield return new WaitForSeconds(particleSystem.duration);
			Network.Destroy(networkView.viewID); 
		}
	}

	 [RPC] void GLOBAL_getTeleportd(Vector3 newPos)
            {
				transform.position = newPos;
            }
            /// <summary>
            /// Applies the move locally and on all other peers, so every copy agrees on the new
            /// position.
            /// </summary>
            void getTeleportd(Vector3 newPos)
            {
				GLOBAL_getTeleportd(newPos);
                networkView.RPC("GLOBAL_getTeleportd", RPCMode.Others, newPos);
            }

	public void doSonarPulseActivate() {
		expPos = transform.position;
		// Only colliders on potentialLTargets layers are gathered, and the loop then skips any
		// without a rigidbody or networkView.
		_colliders = Physics.OverlapSphere(expPos, effectRange,potentialLTargets);
		
		foreach(Collider _collider in _colliders) {
			if(!_collider || !_collider.rigidbody || !_collider.networkView)
			continue;
			
			GameObject victim = _collider.gameObject;
			if(victim.tag == "Player")
			{
                PlayerScript_main TPlayer = victim.GetComponent<PlayerScript_main>();
                // Each pulse renews radar visibility for 5 s, longer than the 0.5 s pulse
                // interval, so targets that stay in range stay shown.
                TPlayer.showOnRadar(SONAReffectTime, false);
			}
            else if (victim.tag == "Vehicle")
			{
			}
		} 
	}
	
	[RPC] void GLOBAL_SonarBeginPulse() {
	    particleSystem.enableEmission = true;
		StartCoroutine("SERVER_handleEquipmentAction");
	}
	
	void SonarBeginPulse() {
		// Runs locally and is sent to Others, so the server that invoked it and every client start
		// emission and the pulse coroutine.
		GLOBAL_SonarBeginPulse();
		networkView.RPC("GLOBAL_SonarBeginPulse", RPCMode.Others);
	}
	
}
