/*
 * Holds references to the player script and the global game setup script, with no behaviour.
 */
using UnityEngine;



public class AbilityCore : MonoBehaviour
{
    public PlayerScript_main PLAYERObject_Script;

    public _globalGameSetup GAMEManagement_Script;

}
