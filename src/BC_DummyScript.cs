/*
 * Drives a boot camp target dummy. It starts with its collider and crosshair collider off until
 * EnableDummies runs, loses health through gotShot, and keeps the manager's ActiveDummies count in
 * step as it turns on and dies. Each frame it eases its x rotation toward 90 while alive and back
 * to its starting rotation otherwise.
 */
using UnityEngine;

public class BC_DummyScript : MonoBehaviour
{
    private BootCampManager BCMScript;
    public float myHealth = 0;
    public int myRange = 0;

    private Vector3 initialRot;

    private Vector3 myLeftPos;
    private Vector3 myRightPos;
    private Vector3 targetSide;

    bool Static = true;
    public GameObject CrosshairCollider;
    // Use this for initialization
    void Start()
    {
        // The patrol ends are half a unit either side in local space and are fixed once here, so
        // Update compares against constant points.
        myLeftPos = transform.TransformPoint(-(Vector3.right * 0.5f));
        myRightPos = transform.TransformPoint(Vector3.right * 0.5f);
        targetSide = myLeftPos;

        initialRot = transform.eulerAngles;

        BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();

        if (CrosshairCollider != null)
        {
            CrosshairCollider.SetActive(false);
        }
        collider.enabled = false;
    }

    /// <summary>
    /// Range 0 turns on every dummy and lets those with myRange above 1 move. A matching range
    /// turns on only those dummies. Any other range turns off live dummies and decrements the
    /// count, while already dead ones are left uncounted.
    /// </summary>
    void EnableDummies(int Range)
    {
        if (Range == 0)
        {
            if (myRange > 1)
            {
                Static = false;
            }
            BCMScript.ActiveDummies++;
            myHealth = 100;
            collider.enabled = true;
            if (CrosshairCollider != null)
            {
                CrosshairCollider.SetActive(true);
            }
        }
        else if (Range == myRange)
        {
            BCMScript.ActiveDummies++;
            myHealth = 100;
            collider.enabled = true;
            if (CrosshairCollider != null)
            {
                CrosshairCollider.SetActive(true);
            }
        }
        else if (myHealth > 0)
        {
            collider.enabled = false;
            if (CrosshairCollider != null)
            {
                CrosshairCollider.SetActive(false);
            }
            myHealth = 0;
            BCMScript.ActiveDummies--;
        }
    }

    void DisableDummies()
    {
        collider.enabled = false;
        if (CrosshairCollider != null)
        {
            CrosshairCollider.SetActive(false);
        }
        myHealth = 0;
    }

    void gotShot(NetworkViewID attckrID)
    {
        PlayerData attckrPData = BCMScript.GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID);
        if (myHealth > 0)
        {
            // While a melee animation is still playing, the hit does a fixed 50 damage. Otherwise
            // the damage comes from the weapon table, indexed by the manager's tmpPlayerScript
            // weapon.
            if (attckrPData.playerScript.anm_PistolMelee.time > 0 || attckrPData.playerScript.anm_RifleMelee.time > 0)
            {
                myHealth -= 50;
            }
            else
            {
                myHealth -= (BCMScript.GAMEManagement_Script.WEAPONManagement_Script.weapArray[BCMScript.tmpPlayerScript.currentWeapon].weapDamage);
            }
            // The outer health check means only the hit that crosses zero decrements the count.
            if (myHealth <= 0)
            {
                collider.enabled = false;
                BCMScript.ActiveDummies--;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!Static && myHealth > 0)
        {
            // Exact equality works because MoveTowards lands exactly on the target once it is
            // within one step.
            if (transform.position == myRightPos)
            {
                targetSide = myLeftPos;
            }
            else if (transform.position == myLeftPos)
            {
                targetSide = myRightPos;
            }

            transform.position = Vector3.MoveTowards(transform.position, targetSide, Time.deltaTime * 3);
        }

        if (myHealth > 0)
        {
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(90, transform.eulerAngles.y, transform.eulerAngles.z), Time.deltaTime * 3);
        }
        else
        {
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, initialRot, Time.deltaTime * 3);
        }
    }
}
