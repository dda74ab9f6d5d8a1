/*
 * Holds the game's key bindings and cursor settings as static state shared by any caller.
 * loadDefaultKeys fills an 18-slot array of key names, setKeyCodes parses those names into the
 * KeyCode fields by index, and setRemappableButtonsInfo fills an 18-slot array of menu labels and
 * tooltips. Slot N means the same action in all three places. playerKeyConfig must be assigned
 * before setKeyCodes runs, or parsing throws a NullReferenceException.
 */
using UnityEngine;
using System;

public class PlayerConfiguration : MonoBehaviour {

    /// <summary>
    /// Starts at 20; the two position fields below stay at 0 until other code sets them.
    /// </summary>
    public static float GAME_CursorSpeed = 20f;
    public static float GAME_CursorPositionX;
    public static float GAME_CursorPositionY;
    
    // remappable buttons
    public static KeyCode KeyUP;
    public static KeyCode KeyDOWN;
    public static KeyCode KeyLEFT;
    public static KeyCode KeyRIGHT;
    public static KeyCode KeyPRI;
    public static KeyCode KeySEC;
    public static KeyCode KeyCYCLEWEAP;
    public static KeyCode KeyRELOAD;
    public static KeyCode KeyABILITY;
    public static KeyCode KeyUSEEQUIP;
    public static KeyCode KeyMELEE;
    public static KeyCode KeyJUMP;
    public static KeyCode KeySPRINT;
    public static KeyCode KeyUSE;
    public static KeyCode KeyMATCHDETAIL;
    public static KeyCode KeyCHAT;
    public static KeyCode KeyTEAMCHAT;
    public static KeyCode KeySHOP;


    /// <summary>
    /// Null until loadDefaultKeys or other code assigns it. Slots 0 to 17 map, in order, to the
    /// KeyCode fields above, from KeyUP through KeySHOP.
    /// </summary>
    [NonSerialized] public static string[] playerKeyConfig;
    /// <summary>
    /// Created with 18 null entries when the class loads, and filled only by
    /// setRemappableButtonsInfo.
    /// </summary>
    [NonSerialized] public static GUIContent[] remappableButtnsInfo = new GUIContent[18];
   
    public static void loadDefaultKeys () //load the default keybinds.
    {
        // Each call replaces the array with a new one, so any remapped names stored earlier are
        // lost.
        playerKeyConfig = new string[18];

        playerKeyConfig[0] = "W";
        playerKeyConfig[1] = "S";
        playerKeyConfig[2] = "A";
        playerKeyConfig[3] = "D";
        // Every entry must exactly match a UnityEngine.KeyCode member name, because setKeyCodes
        // parses it. Mouse0, Mouse1 and Mouse2 are Unity's mouse button codes.
        playerKeyConfig[4] = "Mouse0";
        playerKeyConfig[5] = "Mouse1";
        playerKeyConfig[6] = "Q";
        playerKeyConfig[7] = "R";
        playerKeyConfig[8] = "Z";
        playerKeyConfig[9] = "Mouse2";
        playerKeyConfig[10] = "E";
        playerKeyConfig[11] = "Space";
        playerKeyConfig[12] = "LeftShift";
        playerKeyConfig[13] = "F";
        playerKeyConfig[14] = "Tab";
        playerKeyConfig[15] = "Return";
        playerKeyConfig[16] = "T";
        playerKeyConfig[17] = "B" ;
        
    }

    public static void setKeyCodes () //parses the configured key names into key codes.
    {
        // Enum.Parse matches names case-sensitively: "LeftShift" gives KeyCode.LeftShift, but
        // "leftshift" throws ArgumentException, and a null slot throws ArgumentNullException. An
        // array shorter than 18 throws IndexOutOfRangeException. If one slot fails, fields
        // assigned before it keep their new codes and later fields keep their old ones.
        KeyUP = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[0]);
        KeyDOWN = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[1]);
        KeyLEFT = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[2]);
        KeyRIGHT = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[3]);
        KeyPRI = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[4]);
        KeySEC = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[5]);
        KeyCYCLEWEAP = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[6]);
        KeyRELOAD = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[7]);
        KeyABILITY = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[8]);
        KeyUSEEQUIP = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[9]);
        KeyMELEE = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[10]);
        KeyJUMP = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[11]);
        KeySPRINT = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[12]);
        KeyUSE = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[13]);
        KeyMATCHDETAIL = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[14]);
        KeyCHAT = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[15]);
        KeyTEAMCHAT = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[16]);
        KeySHOP = (KeyCode) Enum.Parse(typeof(KeyCode), playerKeyConfig[17]);
    }

    public static void setRemappableButtonsInfo () //labels and tooltips for the remappable buttons in the menus.
    {
        // Index 0 lines up with playerKeyConfig[0] and KeyUP, so the menu shows this label next to
        // that binding. The leading space is part of the label text.
        remappableButtnsInfo[0] = new GUIContent(" Move UP", "Holding this key moves your character north.");
        remappableButtnsInfo[1] = new GUIContent (" Move DOWN", "Holding this key moves your character south.");
        remappableButtnsInfo[2] = new GUIContent(" Move LEFT", "Holding this key moves your character west.");
        remappableButtnsInfo[3] = new GUIContent(" Move RIGHT", "Holding this key moves your character east.");
        remappableButtnsInfo[4] = new GUIContent(" Use Primary", "Fires your primary weapon.");
        remappableButtnsInfo[5] = new GUIContent(" Use Secondary / Zoom", "Activates your weapons secondary functionality, fires dual weapons or Zooms for scoped weapons.");
        remappableButtnsInfo[6] = new GUIContent(" Change Weapons", "Switch between the weapons you currently own.");
        remappableButtnsInfo[7] = new GUIContent(" Reload ", "Um.. it makes you reload. >__<");
        remappableButtnsInfo[8] = new GUIContent(" Suit Ability ", "Cycles through equipments you're carrying.");
        remappableButtnsInfo[9] = new GUIContent(" Equipment / grenades ", "Uses your currently selected equipment.");
        remappableButtnsInfo[10] = new GUIContent(" Melee", "Initiates a powerful melee strike.");
        remappableButtnsInfo[11] = new GUIContent(" Jump", " Well, this button makes you um.... Jump?");
        remappableButtnsInfo[12] = new GUIContent(" Sprint", "Unready your weapon and move faster around the map.");
        remappableButtnsInfo[13] = new GUIContent(" Use", " Pickup equipment, weapons and interact with objects.");
        remappableButtnsInfo[14] = new GUIContent(" Match Details", " Display scoring and information related to the currently played match.");
        remappableButtnsInfo[15] = new GUIContent(" Chat", " Press to start typing a chat message.");
        remappableButtnsInfo[16] = new GUIContent(" Team Chat", " Create a message that only your teammembers will see.");
        remappableButtnsInfo[17] = new GUIContent(" Toggle Shop", " Toggles the purchase menu in some game modes.");
    }



    // Use this for initialization
    public static void InitializeConfigurations () {
             // Only the labels are set here. Callers must still run loadDefaultKeys (or assign
             // playerKeyConfig) and then setKeyCodes before the KeyCode fields hold bindings.
             setRemappableButtonsInfo();
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
