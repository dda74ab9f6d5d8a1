/*
 * Runs a scripted introduction: the camera follows two iTween paths while timed captions are
 * shown, and the captions are drawn through OnGUI. The coroutine sets `introductionMessage`, and
 * `displayIntroMessage` animates each new caption. iTween calls `On_iTweenComplete` at the end of
 * each path, which clears `introPlaying`. The coroutine waits on that flag before the next path
 * starts. `StopIntroduction` can cut the sequence short at any point, and both the skip and the
 * normal end set `introductionComplete`.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// `tmpGUIStyle` must be assigned by another script before any caption is drawn, because
/// `displayIntroMessage` writes to it unguarded.
/// </summary>
public class ExtCameraManager : MonoBehaviour {
    [System.NonSerialized]
    public GUIStyle tmpGUIStyle;
    [System.NonSerialized]
    public _globalGameSetup GAMEmanager;

    public bool introductionComplete = false;
    string introductionMessage = string.Empty;
    string STAMP_introMsg = string.Empty;
    bool introPlaying = false;
    Hashtable ht;
    float introMsgPosX;
    Color tmpColor;

    IEnumerator doExtraction_intro()
    {
        //STAGE 2
        ht = new Hashtable();
        // Each path runs for 7.5 s. iTween uses the "oncomplete" name to call `On_iTweenComplete`
        // on this object when the path ends.
        ht.Add("path", iTweenPath.GetPath("intro_1"));
        ht.Add("time", 7.5f);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        ht.Add("oncomplete", "On_iTweenComplete");
        iTween.MoveTo(gameObject, ht);

        introPlaying = true;
        introductionMessage = "[SURVIVE]\nand\nCapture as much resources as possible.";
        
        yield return new WaitForSeconds(5.0f);
        introductionMessage = "Defend these [EXTRACTORS]\nYou need the [CANISTERS] they eject.";

        yield return new WaitForSeconds(5.0f);

        //STAGE 3
        while (introPlaying)
        {
            // The first path ends at 7.5 s and the two waits total 10 s, so this loop usually sees
            // the flag already cleared.
            yield return null;
        }

        // A new Hashtable is built here so that no option from the first move carries over.
        ht = new Hashtable();
        ht.Add("path", iTweenPath.GetPath("intro_2"));
        ht.Add("time", 7.5f);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        ht.Add("oncomplete", "On_iTweenComplete");
        iTween.MoveTo(gameObject, ht);

        introPlaying = true;
        introductionMessage = "Take the canisters to the\n[AIRCRAFT]";

        yield return new WaitForSeconds(5.0f);
        // The caption is set again on each frame until the second path finishes, which is about
        // 2.5 s after the 5 s wait.
        while (introPlaying)
        {
            introductionMessage = "Each canister gives all players 50 points\n and adds to the [match bonus]";
            yield return null;
        }

        //STAGE 5
        yield return new WaitForSeconds(3.0f);
        // The shop hint is read from `PlayerConfiguration` each time, so it shows the currently
        // bound key.
        introductionMessage = "["+PlayerConfiguration.KeySHOP+"] to open shop\nUse points to purchase Weapons and Support.";
        yield return new WaitForSeconds(4.0f);
        introductionMessage = string.Empty;

        introductionComplete = true;
    }

    /// <summary>
    /// Clearing the message stops OnGUI from drawing, so both the caption and the skip hint vanish
    /// at once.
    /// </summary>
    public void StopIntroduction()
    {
        iTween.Stop(gameObject);
        // Unity can stop a coroutine by name only if it was started by the same string name.
        StopCoroutine("doExtraction_intro");

        introductionComplete = true;
        introductionMessage = string.Empty;
    }

    void On_iTweenComplete()
    {
        // Resetting the flag is what lets the intro coroutine leave either of its wait loops.
        introPlaying = false;
        Debug.Log(introPlaying);
    }

    void OnGUI()
    {
        //DISPLAY introduction message
        if (introductionMessage != string.Empty)
            displayIntroMessage();
    }

    /// <summary>
    /// Lays out the caption in screen-relative units, so the layout scales with the resolution.
    /// </summary>
    void displayIntroMessage()
    {
        float ScreenWidth = Screen.width;
        float ScreenHeight = Screen.height;

        tmpGUIStyle.alignment = TextAnchor.MiddleCenter;

        // The last shown text is remembered, so a change of caption restarts the slide-in and
        // fade-in.
        if (STAMP_introMsg != introductionMessage)
        {
            STAMP_introMsg = introductionMessage;
            introMsgPosX = ScreenWidth; //offscreen
            tmpColor = new Color(0.2f, 1, 0.2f, 0.1f); //new green
        }

        // Lerping by `deltaTime * 2.5` moves the colour a share of the remaining gap on each
        // frame, so the fade slows as it nears its target.
        tmpColor = Color.Lerp(tmpColor, new Color(0.6f, 1, 0.6f, 0.95f), Time.deltaTime * 2.5f);
        GUI.color = tmpColor;

        // The target x centres a box 0.8 × height wide. At 1920×1080 the box is 864 px wide and
        // settles at x = 960 − 432 = 528, sliding in from x = 1920.
        introMsgPosX = Mathf.Lerp(introMsgPosX, (ScreenWidth / 2f) - ScreenHeight * 0.4f, Time.deltaTime * 5f);

        Rect drawSpace = new Rect(introMsgPosX, ScreenHeight * 0.1f, ScreenHeight * 0.8f, ScreenHeight * 0.25f);

        ScriptExtensions.customLabel(drawSpace, introductionMessage, Mathf.FloorToInt(0.03f * ScreenHeight), tmpGUIStyle);

        GUI.color = Color.white;
        // The skip hint reuses the caption's size but is placed at 70% of the screen height, and
        // it is already centred, so it does not slide.
        drawSpace.y = ScreenHeight * 0.7f;
        drawSpace.x = (ScreenWidth / 2f) - ScreenHeight * 0.4f;
        ScriptExtensions.customLabel(drawSpace, "["+PlayerConfiguration.KeyJUMP+"] to skip", Mathf.FloorToInt(0.024f * ScreenHeight), tmpGUIStyle);
    }

}
