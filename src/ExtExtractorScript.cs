/*
 * Drives an extractor node through a loop of drop, hit and raise animations. While the node is
 * active, the server adds one resource per cycle and sends the count to clients by RPC. When the
 * count reaches `Node_MaxResourcesMined`, the node plays its open animation and the server asks
 * every peer to spawn a canister at `EjectSlot`. It then resets the count, closes and restarts the
 * loop. Clients follow the server's count: when an RPC reports the maximum, they stop their own
 * loop and play the eject locally. OnGUI draws a label above the node, with a progress bar filled
 * in proportion to the mined count.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The animation component must hold clips named "Drop", "Raise", "Open" and "Close", because
/// `setNewAnim` looks them up by name.
/// </summary>
public class ExtExtractorScript : MonoBehaviour {
    public bool Node_isActive = false;
    public int Node_resourcesMined = 0;
    [System.NonSerialized]
    public float NodeHealth = 1000;
    [System.NonSerialized]
    public float Node_MaxResourcesMined = 70;			    //total number of resources to be mined before ejecting a canister

    AnimationState currentAnim;
    public Camera myGUICam;
    public Transform myTrans;

    private Transform camTrans;
    public ParticleSystem dustVFX;
    public ParticleSystem ejectDustVFX;
    
    _globalGameSetup GAMEManagerScript;
    public Transform EjectSlot;

    public AudioClip groundHitSfx;
    public AudioClip ejectSfx;

    Vector3 screenPos;
    [System.NonSerialized]
    public GUIStyle tmpGUIStyle;
    float ScreenHeight;
    float ScreenWidth;
    /// <summary>
    /// The shake starts at `camShakeMaxDist * camShakeAmnt * 0.1` and falls linearly with distance
    /// from the camera.
    /// </summary>
    float camShakeAmnt = 0.25f;
    float camShakeMaxDist = 50.0f;
    float shakeDecreaseFactor = 1.25f;
    PlayerScript_main myPlayerScript;

    public Texture2D GeneralWaypointIcon;
    Vector3 GuiWayPoint_lastPos;
    [System.NonSerialized]
    public string myGuiText = "Progress";

    /// <summary>
    /// `camTrans` is set only when a main camera exists, and `doGroundHit` and OnGUI both depend on
    /// it.
    /// </summary>
    void Start()
    {
        GAMEManagerScript = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
        tmpGUIStyle = GAMEManagerScript.GUIstyle_Empty;

        //attempt to pull main cam from window
        if (Camera.mainCamera != null)
        {
            myGUICam = Camera.mainCamera;
            camTrans = myGUICam.transform;
        }

        // Started by name so that `updateResources_Global` can stop it with
        // `StopCoroutine("UpdateResources")`.
        StartCoroutine("UpdateResources");
    }

    IEnumerator doGroundHit()
    {
        // The sound stays audible out to twice the distance at which the camera shakes.
        PlayAudioOneShot(groundHitSfx, 0.7f, 128, camShakeMaxDist * 2f); //play sound

        // Example: at 10 units the shake starts at 0.025 × (50 − 10) = 1.0, then drops by 1.25 per
        // second, so it lasts about 0.8 s.
        float actualDist = Vector3.Distance(camTrans.position, myTrans.position);
        
        if(actualDist < camShakeMaxDist)
        {
            //Shake Camera
            float camShake = camShakeMaxDist * camShakeAmnt * 0.1f - (actualDist * camShakeAmnt * 0.1f);
            // The dust burst is emitted only when the camera is near enough to shake.
            dustVFX.Emit(40);
            while (camShake > 0)
            {
                // A random offset within a sphere of radius `camShake` is added on each frame, so
                // the jolts shrink as the amplitude decays.
                camTrans.localPosition += Random.insideUnitSphere * camShake;
                camShake -= Time.deltaTime * shakeDecreaseFactor;
                yield return null;
            }
        }
        
    }

    IEnumerator UpdateResources()
    {
        // Clients run this loop too, for the visuals, but only the server changes the count.
        while (Node_resourcesMined < Node_MaxResourcesMined)
        {
            setNewAnim("Drop", 1.1f);

            // Waits until the clip's own time reaches its length, which depends on the speed just
            // set in `setNewAnim`.
            while (currentAnim.time < currentAnim.length)
            {
                yield return null;
            }

            // Runs on its own, so the shake overlaps the pause and the raise.
            StartCoroutine(doGroundHit());

            yield return new WaitForSeconds(0.4f);

            setNewAnim("Raise", 0.4f);

            while(currentAnim.time < currentAnim.length)
            {
                yield return null;
            }
        
            if (Network.isServer)
            {
                // An inactive node still animates but gains nothing. The second test stops the
                // count from going above the maximum.
                if (Node_isActive && Node_resourcesMined < Node_MaxResourcesMined)
                {
                    Node_resourcesMined++;
                    // Only the others are told, because the server already holds the new value.
                    networkView.RPC("updateResources_Global", RPCMode.Others, Node_resourcesMined);
                }
            }

            yield return null;
        }

        // Only the server starts the eject here, while clients wait for `updateResources_Global`
        // to report the maximum.
        if (Network.isServer)
        {
            StartCoroutine(EjectResources());
        }
    }

    [RPC]
    void updateResources_Global(int resources)
    {
        // The server's value replaces the local one. When it reaches the maximum, the client stops
        // its loop and runs the eject so the visuals stay in step.
        Node_resourcesMined = resources;

        if(Node_resourcesMined >= Node_MaxResourcesMined)
        {
            StopCoroutine("UpdateResources");
            StartCoroutine(EjectResources());
        }
    }

    /// <summary>
    /// Runs on both the server and clients. Only the server allocates a view ID and sends the spawn
    /// RPC, so each eject makes a single canister.
    /// </summary>
    IEnumerator EjectResources()
    {
        PlayAudioOneShot(ejectSfx, 1f, 128, camShakeMaxDist); //play sound

        setNewAnim("Open", 0.5f);

        while (currentAnim.time < currentAnim.length)
        {
            yield return null;
        }

        ejectDustVFX.Emit(30);

        // The freshly allocated view ID is passed to every peer so that they all refer to the same
        // networked canister.
        if (Network.isServer)
        {
            //grab new view ID for reference
            NetworkViewID newViewID = Network.AllocateViewID();

            GAMEManagerScript.networkView.RPC("GLOBAL_dropResourceCanister", RPCMode.All, newViewID, EjectSlot.position, EjectSlot.rotation);
        }

        yield return new WaitForSeconds(0.1f);
            
        // The count is reset only after the canister is requested, so the bar still shows full
        // while the node is open.
        Node_resourcesMined = 0;

        setNewAnim("Close", 0.75f);

        while (currentAnim.time < currentAnim.length)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        // The loop restarts by name, so a later `StopCoroutine("UpdateResources")` can still stop
        // it.
        StartCoroutine("UpdateResources");
    }

    void setNewAnim(string anim, float speed)
    {
        // Resetting `time` to 0 makes the wait loops start from the beginning of the clip, even
        // when the same clip was just played.
        currentAnim = animation[anim];

        currentAnim.speed = speed;
        currentAnim.time = 0;
        animation.Play(anim);
    }

    void OnMyPlayerInitialized(PlayerScript_main pScript)
    {
        myPlayerScript = pScript;
    }

    /// <summary>
    /// Sets the source's volume, priority and distance range before each one-shot, so the last call
    /// decides these for any clip still playing.
    /// </summary>
    public void PlayAudioOneShot(AudioClip clip, float volume, int priority, float distance)
    {
        audio.volume = volume;
        audio.priority = priority;
        audio.minDistance = 0;
        audio.maxDistance = distance;
        audio.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// Draws the label 5 units above the node, flips y into GUI space and clamps the box to the
    /// screen, as the checkpoint label does.
    /// </summary>
    void OnGUI ()
    {
        if (myGuiText == string.Empty || myGUICam == null)
        {   return; }


        GUI.color = new Color(1, 1, 1, 0.5f);

        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;

        tmpGUIStyle.alignment = TextAnchor.LowerCenter;

        Vector3 dispPos = myTrans.position;
        dispPos.y += 5;

        GuiWayPoint_lastPos = screenPos;
        screenPos = myGUICam.WorldToScreenPoint(dispPos);

        // Behind the camera, the previous frame's screen position is reused so the label does not
        // jump to a mirrored spot.
        if (Vector3.Dot(camTrans.forward, dispPos - camTrans.position) < 0)
        {
            screenPos = GuiWayPoint_lastPos;
        }

        Rect drawSpace = new Rect(screenPos.x - (ScreenHeight * 0.07f), ScreenHeight - screenPos.y, ScreenHeight * 0.10f, ScreenHeight * 0.02f);
        // The progress bar is built from the box before clamping, so it sits 0.01 × height above
        // the label's unclamped position.
        Rect prgDrawSpace = new Rect(drawSpace.x, drawSpace.y - ScreenHeight * 0.01f, drawSpace.width, ScreenHeight * 0.01f);

        //Clamp on screen
        if (drawSpace.x < 0)
        {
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

        GUI.color = new Color(1, 1, 1, 0.5f);
        tmpGUIStyle.fontSize = Mathf.FloorToInt(0.018f * ScreenHeight);
        GUI.DrawTexture(drawSpace, GAMEManagerScript.tex_pixelWhite, ScaleMode.StretchToFill, true);
        GUI.color = new Color(0, 0, 0, 0.7f);
        GUI.Label(drawSpace, myGuiText, tmpGUIStyle);

        //draw progress under
        if (Node_resourcesMined > 0)
        {
            GUI.DrawTexture(prgDrawSpace, GAMEManagerScript.tex_pixelWhite, ScaleMode.StretchToFill, true);
            // The inner bar is inset by 20% of the bar height on each side and scaled by
            // mined/max, using float division because the max is a float. Example at height 1000:
            // the bar is 100×10, and with 35/70 mined the fill is (100 − 4) × 0.5 = 48 wide and 6
            // tall.
            prgDrawSpace = new Rect(prgDrawSpace.x + prgDrawSpace.height * 0.2f, prgDrawSpace.y + prgDrawSpace.height * 0.2f, (prgDrawSpace.width - prgDrawSpace.height * 0.4f) * (Node_resourcesMined / Node_MaxResourcesMined), prgDrawSpace.height - prgDrawSpace.height * 0.4f);
            GUI.color = new Color(1, 1, 1, 0.6f);
            GUI.DrawTexture(prgDrawSpace, GAMEManagerScript.tex_pixelWhite, ScaleMode.StretchToFill, true);
        }
    }
}
