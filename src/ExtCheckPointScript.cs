/*
 * Acts as the delivery point for canisters. When a player carrying one enters its trigger, the
 * carrier's objective is removed and 50 points are granted to every listed player. Each frame,
 * OnGUI also draws a screen-space label above the point, kept inside the screen edges. `Start`
 * fetches the shared game manager and the main camera, and the label is drawn only once a camera
 * is known.
 */
using UnityEngine;
using System.Collections;

public class ExtCheckPointScript : MonoBehaviour {
    [System.NonSerialized]
    public float NodeHealth=1000;
    public int CanistersCollected;

    AnimationState currentAnim;
    public Transform myTrans;
    public Transform camTrans;
    public Camera myGUICam;
    _globalGameSetup GAMEManagerScript;
    public Transform triggerZone;
    Vector3 screenPos;

    public Color myGUIColor;

    [System.NonSerialized]
    public GUIStyle tmpGUIStyle;
    /// <summary>
    /// These field initialisers read `Screen` when the component is created, and OnGUI refreshes
    /// both values on each call.
    /// </summary>
    float ScreenHeight = Screen.height;
    float ScreenWidth = Screen.width;

    PlayerScript_main myPlayerScript;

    public Texture2D GeneralWaypointIcon;
    Vector3 GuiWayPoint_lastPos;
    [System.NonSerialized]
    public string myGuiText = "Checkpoint";

    void Start()
    {
        // Setup depends on a scene object named "_GlobalGameSetup" that carries a
        // `_globalGameSetup` component.
        GAMEManagerScript = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
        tmpGUIStyle = GAMEManagerScript.GUIstyle_Empty;

        //attempt to pull main cam from window
        if (Camera.mainCamera != null)
        {
            myGUICam = Camera.mainCamera;
            camTrans = myGUICam.transform;
        }
    }

    void OnMyPlayerInitialized(PlayerScript_main pScript)
    {
        myPlayerScript = pScript;
    }

    void OnTriggerEnter(Collider Col)
    {
        GameObject colObj = Col.gameObject;
        // This local variable hides the field, so only the entering collider's own player script
        // is checked.
        PlayerScript_main myPlayerScript = colObj.GetComponent<PlayerScript_main>();

        if (myPlayerScript != null && myPlayerScript.playerHasCanister)
        {
            CanistersCollected++;
           
            // The carrier's network view is passed along so the loss of the objective can be tied
            // to that player.
            myPlayerScript.client_SERVER_CarrierLoseObjective(myPlayerScript.myNetworkView);

            StartCoroutine("UpdateResources");
        }
    }

    IEnumerator UpdateResources()
    {
        // Each entry in `playerList` receives the 50-point award, whether or not that player has
        // spawned.
        foreach (PlayerData pData in GAMEManagerScript.NETManagement_Script.playerList)
        {
           GAMEManagerScript.SERVERManagement_Script.SERVER_updatePointsGlobal(pData.playerID, 50);
        }
        
        // The counter is cleared as soon as the points are handed out, so it never rises above one
        // between deliveries.
        CanistersCollected = 0;
        yield return null;
    }

    void OnGUI()
    {
        // With no text or no camera nothing is drawn, and this also guards against a missing main
        // camera at `Start`.
        if (myGuiText == string.Empty || myGUICam == null)
        { return; }

        GUI.color = new Color(1, 1, 1, 0.5f);

        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;

        tmpGUIStyle.alignment = TextAnchor.LowerCenter;

        Vector3 dispPos = myTrans.position;
        dispPos.y += 3;

        // The previous screen position is kept so the label can fall back to it when the point is
        // behind the camera.
        GuiWayPoint_lastPos = screenPos;
        screenPos = myGUICam.WorldToScreenPoint(dispPos);

        // A negative dot product means the point lies behind the camera, where
        // `WorldToScreenPoint` gives a mirrored position.
        if (Vector3.Dot(camTrans.forward, dispPos - camTrans.position) < 0)
        {
            screenPos = GuiWayPoint_lastPos;
        }


        // Screen y is flipped for GUI space (y = height − screenPos.y). The box is 0.14 × height
        // wide and is offset by half that width, so it is centred horizontally on the point.
        Rect drawSpace = new Rect(screenPos.x - (ScreenHeight * 0.07f), ScreenHeight - screenPos.y, ScreenHeight * 0.14f, ScreenHeight * 0.024f);

        //Clamp on screen
        if (drawSpace.x < 0)
        {
            // The box is clamped inside the screen on each axis, so an off-screen checkpoint still
            // shows its label at the nearest edge.
            drawSpace.x = 0;
        }
        else if (drawSpace.xMax >= ScreenWidth)
        {
            drawSpace.x = ScreenWidth - drawSpace.width;
        }

        if (drawSpace.y < 0)
        {
            drawSpace.y = 0;
        }
        else
        if (drawSpace.yMax >= ScreenHeight)
        {
            drawSpace.y = ScreenHeight - drawSpace.height;
        }

        Color mBGcol = new Color(myGUIColor.r / 2f, myGUIColor.g / 2f, myGUIColor.b / 2f, 0.7f);
        tmpGUIStyle.fontSize = Mathf.FloorToInt(0.018f * ScreenHeight);

        // A white pixel texture at half alpha forms the backing, and the text is then drawn in
        // 70%-alpha black on top of it.
        GUI.DrawTexture(drawSpace, GAMEManagerScript.tex_pixelWhite, ScaleMode.StretchToFill, true);
        GUI.color = new Color(0, 0, 0, 0.7f);
        GUI.Label(drawSpace, myGuiText, tmpGUIStyle);
    }
}
