/*
 * Homing projectile that flies at 85 units per second along its local z, turning toward
 * targetVictimPos while inside a tracking radius that shrinks as it homes. It moves in Update, so
 * motion follows frame time; any collision destroys it, and only player hits with isEnabled set
 * are reported to the server.
 */
using UnityEngine;

public class TrailShotScript : MonoBehaviour
{
    
    private Vector3 projectileDirection = new Vector3(0, 0, 0);
    private float shotSpeed = 85f;
    public Vector3 targetVictimPos;

    public float shotLifeTime = 2f;
    private float currntlifetime;
    private float trackingDistance = 25;
    private float trackingForce = 14;
    private float trackTime = 3;
    public bool isEnabled;
    private float projectilesCollisionTime = 0.5f;
    private GameObject ServerManagement_Object;
    public _NetworkServerEvents_Script serverManagement_Script;
    public  NetworkViewID shot_ownerViewID;
	void Start () {        
        projectileDirection = new Vector3(0, 0, shotSpeed);
        if (isEnabled)
        {
            ServerManagement_Object = GameObject.Find("_GlobalGameSetup");
            serverManagement_Script = ServerManagement_Object.GetComponent<_NetworkServerEvents_Script>();
        }
	}

    void Update()
    {
        // A targetVictimPos of Vector3.zero is treated as no target.
        if (targetVictimPos != Vector3.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(targetVictimPos - transform.position);
            if (Vector3.Distance(targetVictimPos, transform.position) < trackingDistance)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * trackingForce);
                // The radius shrinks by 80 units per second only while the shot is inside it; from
                // 25 it is used up after about 0.31 s of tracking, and homing stops once the
                // distance reaches the radius.
                trackingDistance -= Time.deltaTime * 80;
            }
            
        }

        transform.Translate(projectileDirection * Time.deltaTime);

        if (currntlifetime >= shotLifeTime) Destroy(gameObject);
        currntlifetime += Time.deltaTime;
        // The switch to layer 11 compares against the shot's age.
        if (currntlifetime > projectilesCollisionTime) gameObject.layer = 11;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            
            // The weapon argument here is 0, where the sword sends -1.
            if (isEnabled) serverManagement_Script.client_requestHit(shot_ownerViewID, 0, collision.gameObject.networkView.viewID);

        }
         

         Destroy(gameObject);
    }
}
