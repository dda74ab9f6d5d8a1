/*
 * Shows the ability tutorial while a Player-tagged collider is inside this trigger. On entry it
 * moves the SpawnSpot object to this object's SpawnPosition child and has the BootCampManager,
 * cached in Start, show the text and an announcement. On exit it clears the text.
 */
using UnityEngine;

public class AbilityMsgOnTrigger : MonoBehaviour 
{
    private BootCampManager BCMScript;
    bool spawnerMoved = false;

    // Use this for initialization
    void Start()
    {
        BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();

    }

    void moveSpawner()
    {
        // The flag limits the move to the first entry, but the text and announcement repeat on
        // every entry.
        if (spawnerMoved == false)
        {
            GameObject.Find("SpawnSpot").transform.position = transform.Find("SpawnPosition").position;
            spawnerMoved = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            moveSpawner();
            BCMScript.changeTutorialText("Use ability[" + PlayerConfiguration.KeyABILITY + "] \n to avoid the turrets", 30);
            // The announcement index is the player's ability type plus a fixed offset of 31.
            BCMScript.doAnnoucement(BCMScript.tmpPlayerScript.SCRIPTplayerData.abilityType + 31);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            BCMScript.changeTutorialText(string.Empty, -1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
