/*
 * Brief sword-swing probe, built like the melee shot, that reports hits on players, enemies and
 * vehicles and passes through them, while any other contact destroys it. With isEnabled set, Start
 * fetches the server events script used by the player and vehicle branches.
 */
using UnityEngine;

public class SwordShotScript : MonoBehaviour
{

    private Vector3 projectileDirection = new Vector3(0, 0, 0);
    private float shotSpeed = 25f;

    /// <summary>
    /// With a 0.02 s fixed step the ages checked are 0, 0.02 and 0.04, so the probe takes three
    /// steps, about 1.5 units at 25 units per second, before it is destroyed.
    /// </summary>
    private float shotLifeTime = 0.025f;
    public bool isEnabled;
    private float currntlifetime;
    private GameObject ServerManagement_Object;

    public _NetworkServerEvents_Script SERVERManagement_Script;

    public NetworkViewID shot_ownerViewID;
    public proj_bulletCollisionEffects bulletCollisionsScript;
	
	void Start () {
        if (isEnabled)
        {
            ServerManagement_Object = GameObject.Find("_GlobalGameSetup");
            SERVERManagement_Script = ServerManagement_Object.GetComponent<_NetworkServerEvents_Script>();
        }
        projectileDirection = new Vector3(0, 0, shotSpeed);

        
	}
	
	void FixedUpdate () {
        transform.Translate(projectileDirection * Time.deltaTime);

        if (currntlifetime >= shotLifeTime) Destroy(gameObject);
        currntlifetime += Time.deltaTime;
	}

	void OnCollisionEnter (Collision collision) 
	{
        GameObject hitObject = collision.gameObject;
        Vector3 targetScreenPoint = Camera.mainCamera.WorldToViewportPoint(transform.position);
	//==================|| Bullethole Effect |==================//
	if (targetScreenPoint.x > 0 & targetScreenPoint.x < 1 & targetScreenPoint.y > 0 & targetScreenPoint.y < 1)
        {
        bulletCollisionsScript.OnBulletHit(hitObject.name, collision.contacts[0].point, collision.contacts[0].normal);
        }
        /*================================================================
        Hit Detection
        ================================================================*/
        if (hitObject.tag == "Player" || hitObject.tag == "SP_enemy" || hitObject.tag == "Vehicle" || hitObject.tag == "GameEquipment")
        {
            // Tagged targets do not destroy the probe, so it can still strike something behind
            // them within its short life; GameEquipment has no branch of its own and sends
            // nothing.
            if (hitObject.tag == "Player")
            {
                if (isEnabled) 
                {
                    SERVERManagement_Script.client_requestHit(shot_ownerViewID, -1, hitObject.networkView.viewID);
					// Ignoring the pair keeps the same player from being reported again on a later
					// contact.
					Physics.IgnoreCollision(transform.collider, hitObject.collider);
                }
            }
            else if (hitObject.tag == "SP_enemy")
            {
                
                // The enemy request is sent whether or not isEnabled is set, with -1 as the weapon
                // argument like the other branches.
                hitObject.GetComponent<ai_ExtBoT>().ai_client_request_Hit(shot_ownerViewID, -1);
                
            }
            else if (hitObject.tag == "Vehicle")
            {
                if (isEnabled) 
                {
                SERVERManagement_Script.client_requestVehicleHit(shot_ownerViewID, -1, hitObject.networkView.viewID);
				Physics.IgnoreCollision(transform.collider, hitObject.collider);
                }
            }
        }
        else
        {
            // Any other contact, such as scenery, ends the probe at once.
            Destroy(gameObject);
        }

    }
}
