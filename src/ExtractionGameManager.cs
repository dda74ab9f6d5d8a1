/*
 * Runs the wave-based extraction mode. When the local player connects, it starts the first
 * intermission and initialises AI management. After a 10-second countdown, each wave sizes its
 * enemy count from the wave number and the player count and builds a queue of AI types. A
 * repeating timer then spawns that queue under a concurrency cap. `reduceAiCount` drops the counts
 * as enemies are removed and begins the next wave once none are alive and the queue is empty.
 * Clients get the countdown and wave figures by RPC, and OnGUI draws them at the top of the
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Wiring is two-way: `Start` registers this script on the game and AI managers and gives the
/// camera manager its game manager and GUI style.
/// </summary>
public class ExtractionGameManager : MonoBehaviour {
    [System.NonSerialized]
    public int ext_numAI = 12;
    /// <summary>
    /// Scales both the wave size and the growth of the concurrency cap, so lowering it gives fewer
    /// and sparser enemies.
    /// </summary>
    public float ext_players_aiCount_factor = 0.75f;

    GUIStyle tmpGUIStyle;

    public gamemodes_manager MODESManagementScript;
    public _globalGameSetup GAMEManagement_Script;
	public _NetworkManagement NETManagement_Script;
	public ai_ManagementScript AI_ManagementScript;

    public ExtCameraManager CAMmanager;

    //-------------------------------
    float ai_MaxCount = 2f;

    /// <summary>
    /// The queue of AI type ids for the current wave. `inovUpdate` always spawns from its front.
    /// </summary>
    List<int> aiTypes_Pool = new List<int>();
    /// <summary>
    /// Duplicate entries make the first type more likely. The wave number limits how far into this
    /// table picks may reach.
    /// </summary>
    int[] possibleAI_types = new int[] { 0,
                                            0,
                                            1,
                                            2,
                                            7,
                                            5,
                                            3};

    /// <summary>
    /// Counts down during the intermission, and OnGUI shows a countdown instead of the wave number
    /// while it is above zero.
    /// </summary>
    public int ext_intermission_time;
    public float ext_numOfPlayers;
    public int ext_specialAiCount;
    [System.NonSerialized]
    public int ext_CurrentWave;
    public int ext_crrntWave_totalAI;
    public int ext_crrntWave_remainingAI;
    public int ai_currentCount;
    
    public NetworkView thisNetView;
    public Texture2D HUDtex_scorePrevSolo;
    
	float ScreenWidth, ScreenHeight;
    //-------------------------------

    void Start()
    {
        GAMEManagement_Script=GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
        GAMEManagement_Script.EXTScript = this;
		NETManagement_Script=GAMEManagement_Script.NETManagement_Script;

        AI_ManagementScript.EXTScript = this;

        // The match clock is reset when the mode starts.
        GAMEManagement_Script.MATCH_MatchTime = 0;

        // The main camera must carry an `ExtCameraManager`, because its references are set here
        // without a null check.
        CAMmanager = Camera.mainCamera.gameObject.GetComponent<ExtCameraManager>();
        CAMmanager.GAMEmanager = GAMEManagement_Script;

        tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
        CAMmanager.tmpGUIStyle = tmpGUIStyle;

        GAMEManagement_Script.MESSAGEManagementScript.currentObjective = "Wait for [canisters].";
    }

    void OnNewPlayerConnect(NetworkViewID newPlayer)
    {
        // Only the connection of the local player's own view starts waves and AI setup on this
        // machine.
        if (newPlayer.isMine)
        {
            StartCoroutine(incrementWave());

            AI_ManagementScript.Init();
        }
    }

    /// <summary>
    /// Counts the spawned players and gives one life to any who have none. The count is then
    /// clamped to 1–3, so later wave formulas always see a value from 1 to 3.
    /// </summary>
    void getNumOfPlayers()
    {
        ext_numOfPlayers = 0;
        foreach (PlayerData pData in NETManagement_Script.playerList)
        {
            if (pData.hasSpawned)
            {
                //give player an extra life if they dont have one 
                if (pData.playerScript.myNumOfLives < 1)
                {
                    GAMEManagement_Script.SERVERManagement_Script.SERVER_updateLivesGlobal(pData.playerScript.networkView.viewID, 1);
                }
                ext_numOfPlayers += 1f;
            }
        }

        //clamp number of players to 3 for balancing
        ext_numOfPlayers = Mathf.Clamp(ext_numOfPlayers, 1f, 3f);
    }

    /// <summary>
    /// Splits the wave's total into regular and special picks. Regular picks come from table
    /// entries below the current wave number. For each special pick, there is a one-in-three chance
    /// of taking the entry at the wave number itself.
    /// </summary>
    void getWave_newAIList()
    {
        int ii = 0;

        aiTypes_Pool = new List<int>(); //reset list

        // Example: with 4 enemies and 1 player, 4 − 4 × 0.85 × (1/1.5) × 0.75 = 4 − 1.7 = 2.3,
        // which truncates to 2 special and 2 regular. More players lower the special share.
        ext_specialAiCount = (int)(ext_crrntWave_totalAI - (ext_crrntWave_totalAI * 0.85f) * (ext_numOfPlayers / 1.5f) * ext_players_aiCount_factor);

        //regualar AI
        for (ii = 0; ii < ext_crrntWave_totalAI - ext_specialAiCount; ii++)
        {
            // The integer `Random.Range` excludes its upper bound. At wave 1 only index 0 can be
            // picked, and from wave 7 on every index can be.
            int typePoolLen = Random.Range(0, Mathf.Clamp(ext_CurrentWave, 0, possibleAI_types.Length));
            aiTypes_Pool.Add(possibleAI_types[typePoolLen]);
        }

        //special AI 
        for (ii = 0; ii < ext_specialAiCount; ii++)
        {
            //chance to add max type of enemy
            if (Random.Range(0, 3) == 0)
            {
                // The index is clamped to the table's last slot, so waves past 6 keep taking the
                // last type.
                aiTypes_Pool.Add(possibleAI_types[Mathf.Clamp(ext_CurrentWave, 0, possibleAI_types.Length - 1)]);
            }
            else
            {
                int typePoolLen = Random.Range(0, Mathf.Clamp(ext_CurrentWave, 0, possibleAI_types.Length));
                //ext special AI types
                aiTypes_Pool.Add(possibleAI_types[typePoolLen]);
            }
        }
    }


    /// <summary>
    /// Also used between waves. On a free player tag from wave 4 on, the server ends the match and
    /// a client disconnects with a 200 ms timeout. The rest of the coroutine still runs afterwards.
    /// </summary>
    IEnumerator incrementWave()
    {
        //only allow 4 waves for free players
        if (ext_CurrentWave >= 4 && GAMEManagement_Script.NETManagement_Script.playerTag == "free")
        {
            if (Network.isServer)
            {
                GAMEManagement_Script.GAME_svr_endMatch();
                GAMEManagement_Script.AlertPrompt_Create("Support the creators by purchasing the game. Free players have limited play time.");
            }
            else
            {
                Network.Disconnect(200);
            }
        }

        //Intermission
        ext_intermission_time = 10;
        getNumOfPlayers();

        // Counts down one step per second and sends each remaining value to clients, ending at 0
        // after 10 steps.
        while (ext_intermission_time > 0 || ext_numOfPlayers == 0)
        {
            ext_intermission_time--;
            thisNetView.RPC("CLIENT_intermissionUpdateTime", RPCMode.Others, ext_intermission_time);
            yield return new WaitForSeconds(1f);
        }

        //begin new wave
        ext_CurrentWave++;
        // Example: 12 base AI, wave 1 and 1 player give 12 × (1/1.85) × max(0.8, 1) × 0.75 ≈ 4.86,
        // which truncates to 4.
        ext_crrntWave_totalAI = (int)(ext_numAI * ((float)ext_CurrentWave / 1.85f) * (Mathf.Clamp(ext_numOfPlayers/1.25f, 1,10f))*ext_players_aiCount_factor);
        getWave_newAIList();

        // The total is reset to the queue's real length, so the HUD counts match exactly what will
        // spawn.
        ext_crrntWave_remainingAI = aiTypes_Pool.Count;
        ext_crrntWave_totalAI = ext_crrntWave_remainingAI; //update starting total AI count

        // The concurrency cap grows each wave until it passes 3 + 1.6 × players. With 1 player it
        // starts at 2, grows by 0.4125 per wave and stops once past 4.6.
        if(ai_MaxCount < (3f + ext_numOfPlayers * 1.6f))
        {
            ai_MaxCount += 0 + (ext_numOfPlayers * 0.55f * ext_players_aiCount_factor);
        }
        

        // Clients get the new wave number and counts in a single RPC.
        thisNetView.RPC("CLIENT_UpdateWaveInfo", RPCMode.Others, ext_CurrentWave, ext_crrntWave_remainingAI, ext_crrntWave_totalAI);

        //Begin wave spawning
        CancelInvoke("inovUpdate");
        // Cancelling first ensures that only one spawn timer runs, ticking every 0.2 s.
        InvokeRepeating("inovUpdate", 0.01f, 0.2f);
    }

    /// <summary>
    /// Each call counts one enemy as gone. `ext_crrntWave_remainingAI` counts down over the whole
    /// wave, while `ai_currentCount` tracks the enemies alive at once.
    /// </summary>
    public void reduceAiCount()
    {
        ai_currentCount--;
        ext_crrntWave_remainingAI--;
        thisNetView.RPC("CLIENT_UpdateWaveInfo", RPCMode.Others, ext_CurrentWave, ext_crrntWave_remainingAI, ext_crrntWave_totalAI);

        // The next wave begins once the alive count reaches zero and the pool is empty.
        if(ai_currentCount <= 0 && aiTypes_Pool.Count == 0)
        {
            // Started by name, the same coroutine also runs the free-tier check and the
            // intermission before the next wave.
            StartCoroutine("incrementWave");
        }
    }

    void inovUpdate()
    {
        // Spawning waits while alive enemies are at the truncated cap, while the queue is empty,
        // or while the AI manager has no potential targets.
        if (ai_currentCount < (int)ai_MaxCount && aiTypes_Pool.Count > 0 && AI_ManagementScript.aiList_potentialTargets.Count > 0)
        {
            int spportTypes = 0;
            //chance to spawn support class
            if ((ext_crrntWave_remainingAI <= ext_specialAiCount && Random.Range(0, 2) == 0) || Random.Range(0, 10) == 0)
            {
                // A support type from 1 to 4 is rolled with a 10% chance per spawn. Once remaining
                // AI is at or below the special count, the chance rises to 55%.
                spportTypes = Random.Range(1, 5);
            }

            // The front of the queue is spawned and then removed, so the queue shrinks by exactly
            // one per spawn.
            AI_ManagementScript.ai_SpawnNewAI(aiTypes_Pool[0], spportTypes);
            aiTypes_Pool.RemoveAt(0);

            ai_currentCount += 1;
        }
    }

    [RPC]
    void CLIENT_intermissionUpdateTime(int time)
    {
        ext_intermission_time = time;
    }

    [RPC]
    void CLIENT_UpdateWaveInfo(int crrntWave, int remAI, int totAI)
    {
        ext_CurrentWave = crrntWave;
        ext_crrntWave_remainingAI = remAI;
        ext_crrntWave_totalAI = totAI;
    }

    void OnGUI()
    {
        GUI.color = Color.white;
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;

        tmpGUIStyle.alignment = TextAnchor.UpperCenter;

        // While a countdown runs, the header shows the time left, and it shows the wave number
        // otherwise.
        if(ext_intermission_time > 0)
        {
            ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - ScreenHeight * 0.1f, ScreenHeight * 0.009f, ScreenHeight * 0.2f, ScreenHeight * 0.1f), "Next Wave:   " + GAMEManagement_Script.FormatTime(ext_intermission_time), Mathf.FloorToInt(0.016f * ScreenHeight), tmpGUIStyle);
        }
        else
        {
            ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - ScreenHeight * 0.1f, ScreenHeight * 0.009f, ScreenHeight * 0.2f, ScreenHeight * 0.1f), "WAVE:   " + ext_CurrentWave, Mathf.FloorToInt(0.016f * ScreenHeight), tmpGUIStyle);
        }

        //BEGIN TARGET LIST----------------------------------------------
        tmpGUIStyle.alignment = TextAnchor.UpperLeft;

        // The texture keeps its aspect ratio at 8% of screen height. A 512×128 image at 1080 px
        // height is drawn 345.6 × 86.4.
        float texWidth = (ScreenHeight * 0.08f) * ((float)HUDtex_scorePrevSolo.width / (float)HUDtex_scorePrevSolo.height);
        Rect texDrawSpace = new Rect(ScreenWidth * 0.5f - texWidth / 2f, 0, texWidth, ScreenHeight * 0.08f);
        GUI.DrawTexture(texDrawSpace, HUDtex_scorePrevSolo, ScaleMode.StretchToFill, true, 1f);

        // The remaining count is drawn larger over the texture's left part, with "/ total" smaller
        // to its right.
        ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f - texDrawSpace.width * 0.2f, texDrawSpace.height * 0.4f, texDrawSpace.height, texDrawSpace.height), "" + ext_crrntWave_remainingAI, Mathf.FloorToInt(0.027f * ScreenHeight), Color.white,tmpGUIStyle);
        ScriptExtensions.customLabel(new Rect(ScreenWidth * 0.5f + texDrawSpace.width * 0.1f, texDrawSpace.height * 0.5f, texDrawSpace.height, texDrawSpace.height), "/ " + ext_crrntWave_totalAI, Mathf.FloorToInt(0.017f * ScreenHeight), Color.white, tmpGUIStyle);
    }
}
