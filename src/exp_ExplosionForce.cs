/*
 * Applies explosion forces and, on the server, distance-scaled damage to each rigidbody within
 * radius that has a clear line from a point 2 units above the blast. The caller sets power,
 * vehiclePower, Exp_dmgMultiplier, equipmentType and ownerViewID before calling
 * doExplosionDamageAndForce, as the rocket script does. Force depends on tag, equipment is pushed
 * through a synced RPC, and damage goes to the server events script, the enemy AI or the vehicle
 * script. Fire effects are attached as children, at most one per target.
 */
using UnityEngine;

/*
============================================
Script that creates explosion forces at given layers.
============================================
*/
public class exp_ExplosionForce : MonoBehaviour
{

    private float _scaledRange;
    private float _scaledIntensity;
    public GameObject fireObject;
    public float fireObjectLife;
    private Collider[] _colliders;
    private GameObject _tempFireObject;
    public LayerMask expObstacles;
    public float power;
    [System.NonSerialized]
    public float vehiclePower;
    public NetworkViewID ownerViewID;
    public int equipmentType = 11;

    private Vector3 expPos;
    private Transform myTrans;

    public float radius = 10.0f;
    public float upwardForce = 5f;
    [System.NonSerialized]
    public float Exp_dmgMultiplier = 8;

    public GameObject GameManagement_Object;
    private _NetworkServerEvents_Script SERVERManagement_Script;

    /// <summary>
    /// Expects an object named _GlobalGameSetup carrying the server events script, which damage
    /// calls need later.
    /// </summary>
    void Awake()
    {

        myTrans = transform;
        GameManagement_Object = GameObject.Find("_GlobalGameSetup");
        SERVERManagement_Script = GameManagement_Object.GetComponent<_NetworkServerEvents_Script>();
    }
	
    public void doExplosionDamageAndForce()
    {
        expPos = transform.position;

        // Get all colliders, those which are rigidbodies will get pushaway
        _colliders = Physics.OverlapSphere(expPos, radius);


        foreach (Collider hit in _colliders)
        {
            // Colliders without a rigidbody get no force, damage, message or fire.
            if (!hit || !hit.rigidbody)
                continue;

            RaycastHit hittmp;
            // Any collider on the expObstacles layers between the raised blast point and the
            // target's pivot shields that target completely.
            Physics.Linecast(new Vector3(myTrans.position.x, myTrans.position.y + 2f, myTrans.position.z), hit.transform.position, out hittmp, expObstacles);

            //Check for obstacles
            if (hittmp.transform != null)
            {
                continue;

            }
                GameObject hitObj = hit.transform.gameObject;

            if (hit.rigidbody)
            {
                if (hitObj.tag == "Vehicle")
                {
                    hit.rigidbody.AddExplosionForce(vehiclePower, expPos, radius, upwardForce, ForceMode.Impulse);
                }
                else if (hitObj.tag == "GameEquipment" || hitObj.tag == "GamePickup")
                {

                    if (Network.isServer)
                    {
                        // Only the server sends this, to all peers, so everyone moves the object
                        // from the same pose.
                        hit.networkView.RPC("global_gameEquipmentMovementUpdate", RPCMode.All, hit.transform.position, hit.transform.rotation, expPos, power, radius);
                    }
                }
                else if (hitObj.tag == "Player")
                {
                    // Players take force through their own script rather than a direct rigidbody
                    // push.
                    hitObj.GetComponent<PlayerScript_main>().getExpForce(power , expPos, radius, upwardForce);
                }
                else
                {
                    hit.rigidbody.AddExplosionForce(power, expPos, radius, upwardForce, ForceMode.Impulse);
                }



                //HANDLE DAMAGE HERE WITH FALL OFF BASED ON RANGE
                if (Network.isServer)
                {
                    // Linear fall-off measured to the target's pivot: with radius 10 a target 4
                    // units away gets 6, times 20 from a rocket gives 120 damage; at or beyond the
                    // radius it gets 0.
                    float tmpDistFallOff = Mathf.Clamp(radius - Vector3.Distance(hit.transform.position, transform.position), 0, 9999f);
                    if (hit.tag == "Player")
                    {
                        //Deal damage.
                        SERVERManagement_Script.SERVER_dealInstantDamage_player(ownerViewID, hit.gameObject.networkView.viewID, equipmentType, tmpDistFallOff * Exp_dmgMultiplier);
                    }
                    else if (hitObj.tag == "SP_enemy")
                    {
                        hitObj.GetComponent<ai_ExtBoT>().ai_SERVER_dealInstantDamage(ownerViewID, equipmentType, tmpDistFallOff * Exp_dmgMultiplier);
                    }
                    else if (hitObj.tag == "Vehicle")
                    {
                        // The vehicles take it as splash damage: the bike's SERVER_dealDamageToObject is a method, the tank's an RPC.
                        Script_veh_bike bike = hitObj.GetComponent<Script_veh_bike>();
                        if (bike != null) { bike.SERVER_dealDamageToObject(ownerViewID, equipmentType, tmpDistFallOff * Exp_dmgMultiplier); }
                        else { hitObj.networkView.RPC("SERVER_dealDamageToObject", Network.player, ownerViewID, equipmentType, tmpDistFallOff * Exp_dmgMultiplier); }
                    }
                }
              
               


                // Each unblocked rigidbody object is told the blast position; objects without a
                // receiver ignore it.
                hit.transform.gameObject.SendMessage("OnHitByExplosion", expPos, SendMessageOptions.DontRequireReceiver);

                if (fireObject)
                {
                    //Skip this object if an instance is already running. To prevent instance overload.
                    if (hit.transform.Find(fireObject.name + "(Clone)"))
                        continue;

                    // The fire copy is spawned at the blast, then parented to the target and moved
                    // to its origin so it follows the object.
                    _tempFireObject =
                    Instantiate(fireObject, transform.position, transform.rotation) as GameObject;
                    _tempFireObject.transform.parent = hit.transform;
                    _tempFireObject.transform.localPosition = new Vector3(0, 0, 0);
                    // Only legacy particle emitters are switched on and given a timed destroy.
                    if (_tempFireObject.particleEmitter)
                    {
                        _tempFireObject.particleEmitter.emit = true;
                        Destroy(_tempFireObject, fireObjectLife);
                    }
                }
            }
        }
    }
}
