/*
 * Short-lived melee hit probe that slides forward along its local z axis for a few physics steps
 * and reports what it touches. On contact it may spawn an impact effect, and when isEnabled is set
 * it forwards player hits to the server events script and enemy hits to the enemy's AI script.
 * isEnabled must be set before Start, which fetches the server script only in that case.
 */
using UnityEngine;

public class MeleeShotScript : MonoBehaviour
{

    private Vector3 projectileDirection = new Vector3(0, 0, 0);
    private float shotSpeed = 25f;

    /// <summary>
    /// With a 0.02 s fixed step the checks see ages 0, 0.02 and 0.04 before 0.06 passes the limit,
    /// so the probe moves four times, about 2 units at 25 units per second, before it is destroyed.
    /// </summary>
    private float shotLifeTime = 0.05f;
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

    void OnCollisionEnter(Collision collision)
    {
        GameObject hitObject = collision.gameObject;
        Vector3 targetScreenPoint = Camera.mainCamera.WorldToViewportPoint(transform.position);
        // Only x and y of the viewport point are compared, so the effect spawns when the probe's
        // position falls inside the camera's rectangle.
        if (targetScreenPoint.x > 0 & targetScreenPoint.x < 1 & targetScreenPoint.y > 0 & targetScreenPoint.y < 1)
        {
        bulletCollisionsScript.OnBulletHit(hitObject.name, collision.contacts[0].point, collision.contacts[0].normal);
        }
        // Ignoring this pair stops the same collider from raising the hit request again on later
        // contacts.
        Physics.IgnoreCollision(transform.collider,hitObject.collider);
        /*================================================================
        Hit Detection
        ================================================================*/
        if (isEnabled) {
        if (hitObject.tag == "Player")
        {
            SERVERManagement_Script.client_requestMeleeHit(shot_ownerViewID, hitObject.networkView.viewID);
            
        }
        else if (hitObject.tag == "SP_enemy")
        {
            hitObject.GetComponent<ai_ExtBoT>().ai_client_request_Hit(shot_ownerViewID, SERVERManagement_Script.meleeID);
        }
        }
    }
}
