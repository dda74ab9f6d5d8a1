/*
 * Ends the boot camp when a Player-tagged collider enters this trigger and its PlayerScript_main
 * holds the objective. Without the objective, entering does nothing.
 */
using UnityEngine;

public class BC_EndTrigger : MonoBehaviour
{
    private BootCampManager BCMScript;
    // Use this for initialization
    void Start()
    {
        BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            PlayerScript_main tmpPlayerScript = col.gameObject.GetComponent<PlayerScript_main>();
            if (tmpPlayerScript.playerHasObjective) BCMScript.EndBootCamp();
        }
    }
}
