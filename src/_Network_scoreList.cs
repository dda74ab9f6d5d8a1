/*
 * Builds and draws the in-game score list. Each frame, Update decides whether the list is visible:
 * during team selection, at the end of a match, or while the match detail key is held. If it is
 * visible, Update rebuilds myList from the network manager's player data and sorts it by points,
 * using this class as the comparer. OnGUI then draws it with displayScoreList, reading the same
 * SLState_CURRENT that Update set. The class also resets team scores and votes between matches and
 * shares team availability with newly connected players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A per-frame snapshot of one player's row. The constructor does not assign playerDeaths or
/// playerLives, so they stay 0.
/// </summary>
public class playerScoringList
{
    public NetworkViewID ID;
    public string playerName;
    public int priColor;
    public int secColor;
    public int emblemBG;
    public int emblemFG;
    public float playerPing;
    public int playerPoints;
    public int playerDeaths;
    public int playerKills;
    public int playerLives;
    public int playerTeam;
    public float playerHealth;
    public int datRep;

    public playerScoringList(   NetworkViewID aID, 
                                string aName, 
                                int aPriCol, 
                                int aSecCol, 
                                int aBG, 
                                int aFG, 
                                float aPing, 
                                int aTeam, 
                                int aValue, 
                                int kills,
                                float health,
                                int rep)
    {
        ID = aID;
        playerName = aName;
        priColor = aPriCol;
        secColor = aSecCol;
        emblemBG = aBG;
        emblemFG = aFG;
        playerPing = aPing;
        playerTeam = aTeam;
        playerPoints = aValue;
        playerKills = kills;
        playerHealth = health;
        datRep = rep;
    }
}
public class _Network_scoreList : MonoBehaviour, IComparer<playerScoringList>
{

    public GUIStyle GUIstyle_scoreList;
    public Texture2D tex_scoreList_defbg;
    public int[] GAME_teamsScore = new int[4];
    public int[] GAME_teamsNumPlayers = new int[4];
    /// <summary>
    /// Score list display modes. SLState_CURRENT holds one of them and is recomputed at the start
    /// of every Update.
    /// </summary>
    private int SLState_hide = -1;
    private int SLState_teamselect = 1;
    private int SLState_endgame = 2;
    private int SLState_playershow = 3;

    private int SLState_CURRENT;
    private float SLPosX = 300;
    private float SLWidth = 300.1f;
    private float SLPosY = 50.1f;
    private float SLHeight = 35.1f;
    private float SLInfoPosX;
    public float tmpA_ = 0.01f;
    public float tmpB_ = 0.01f;
    public float tmpC_ = 0.01f;
    public float tmpD_ = 0.01f;
    private float SLPointsOffset = 1.5f;

    public _NetworkManagement NETManagement_Script;
    public _globalGameSetup GAMEManagement_Script;
    public _NetworkMessagesScript netMsgsScript;

    public int[] availableTeams =new int [2];

    private float REP_multiplier;
    void Start()
    {
        myList = new List<playerScoringList>();
        REP_multiplier = GAMEManagement_Script.DATAManagementScript.REP_multiplier;
    }

    public void setPoints(int pointsToAdd)
    {
    }
    public List<playerScoringList> myList;
    public Texture2D HUD_scoreDisplayIMG;

	void Update ()
    {
        // The checks run in priority order. Team selection comes first, then end of match (hidden
        // while match or campaign stats are showing), and only otherwise the held match detail
        // key.
        SLState_CURRENT = SLState_hide;
        //TRIGGERS FOR ENABLING SCORELIST
        if (GAMEManagement_Script.currentGameMenu == GAMEManagement_Script.GameMenu_TeamSelect)
        {
            SLState_CURRENT = SLState_teamselect;
        }

        else  if (GAMEManagement_Script.currentGameMenu == GAMEManagement_Script.GameMenu_EndGame)
        {
            if (!GAMEManagement_Script.displayMatchStats && !GAMEManagement_Script.displayCampStats) 
            {
                SLState_CURRENT = SLState_endgame;
            }
        }
        else if (Input.GetKey(PlayerConfiguration.KeyMATCHDETAIL))
        {
            SLState_CURRENT = SLState_playershow;
        }


        if (SLState_CURRENT != SLState_hide)
        {
            // The list is rebuilt from scratch each visible frame so it reflects that frame's
            // player data. While hidden it keeps its last contents.
            myList.Clear();

            //check each player under NETManagement_Script
            foreach (PlayerData theEntry in NETManagement_Script.playerList)
            {
                // Rank comes from experience: the square root of experience divided by the
                // multiplier, truncated, plus one. For example, 400 experience with a multiplier
                // of 100 gives sqrt(4) + 1 = 3.
                int tmpRep = ( int) Mathf.Sqrt( theEntry.dat_EXPERIENCE/REP_multiplier) +1 ;

                myList.Add(new playerScoringList(theEntry.playerID,
                                                  theEntry.playerName,
                                                  theEntry.colorPrimary,
                                                  theEntry.colorSecondary,
                                                  theEntry.iconBackground,
                                                  theEntry.iconForeground,
                                                  theEntry.playerPing,
                                                  theEntry.playerTeam,
                                                  theEntry.playerPoints,
                                                  theEntry.playerKills,
                                                  theEntry.playerHealth,
                                                  tmpRep));
            }
            //sort highest to lowest
            myList.Sort(this);
        }
    }

    //SORTING KEY: PLAYER POINTS
    public int Compare(playerScoringList I1, playerScoringList I2)
    {
        // The arguments are compared in reverse to sort descending. A player with 10 points
        // against one with 5 gives 5.CompareTo(10) = -1, so the 10 point player comes first.
        // List.Sort is not stable, so equal scores may swap order.
        return I2.playerPoints.CompareTo(I1.playerPoints);
    }

	void OnGUI () 
	{
        if (SLState_CURRENT != SLState_hide)
        {
            displayScoreList();
        }

    }
	
	/// <summary>
	/// Lays out the list in one of three positions: the right half of the screen under team score
	/// boxes for team selection, a right-hand strip for end of match, or centered otherwise. Row 1
	/// holds the column labels and each player takes the next row, all SLHeight tall.
	/// </summary>
	public void displayScoreList()
	{
        string tmpStr;


        float tmpXtraSpacer = 0;
        // Row height scales with the screen; at 1080 pixels high each row is about 35 pixels.
        SLHeight = Screen.height * 0.0325f;

        
        //VISIBILITY OF EACH COLUMN IS SET HERE: CAN BE DIFFERENT FOR EACH GAME MODE
        bool NAME_VISIBLE = true;
        bool DEATHS_VISIBLE = false;
        bool ASSISTS_VISIBLE = false;
        string POINTS_NAME = "points";
        string ASSIST_NAME = "assists";

        if (SLState_CURRENT == SLState_teamselect)
        {
            SLWidth = Screen.width / 2;
            SLPosX = Screen.width / 2;
            SLPosY = Screen.height * 0.15f;

            float TS_posY = Screen.height * 0.07f;

            if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
            {
                int numTeamsAvailable = 0;
                for (int tt = 0; tt < GAMEManagement_Script.MATCH_NumberOfTeams; tt++)
                {
                    GUIstyle_scoreList.normal.background = tex_scoreList_defbg;

                    // Each team takes a quarter of the list width. It is tinted with the team
                    // color array entry at index tt * 2 + 1, and its score is drawn over it.
                    GUI.color = GAMEManagement_Script.GAME_teamColorArr[tt * 2 + 1];
                    GUI.DrawTexture(new Rect(SLPosX + (SLWidth / 4) * numTeamsAvailable, SLPosY, SLWidth / 4, TS_posY), tex_scoreList_defbg, ScaleMode.StretchToFill, true, 1f);
                    GUI.color = Color.white;


                    GUIstyle_scoreList.fontSize = Mathf.FloorToInt(0.03f * Screen.height);
                    GUIstyle_scoreList.normal.background = null;

                    tmpStr = "" + GAME_teamsScore[tt];
                    GUI.Label(new Rect(SLPosX + 10 + (SLWidth / 4) * numTeamsAvailable, SLPosY, SLWidth / 4, TS_posY), tmpStr, GUIstyle_scoreList);
                    numTeamsAvailable++;

                }
            }

            // Pushes the player rows below the team boxes. At 1080 pixels high the boxes are 75.6
            // tall and the list starts at 162 + 94.5 = 256.5.
            SLPosY += TS_posY * 1.25f;
        }

        else if (SLState_CURRENT == SLState_endgame)
        {
            SLPosX = Screen.width * 0.73f;
            SLPosY = Screen.height * 0.01f;
            // Fills the remaining 27% of the screen width to the right of SLPosX.
            SLWidth = Screen.width - (Screen.width * 0.73f);
            ASSISTS_VISIBLE = false;
        }
        else
        {
            SLWidth = Screen.width / 2;
            SLPosX = (Screen.width * 0.5f) - SLWidth / 2;
            SLPosY = Screen.height * 0.15f;
        }

        // Stat columns start 47% of the way across a row, after the name. On a 1920 wide screen in
        // the centered layout that is 480 + 451.2 = 931.2 pixels, and each column adds its
        // fraction of the width to that.
        SLInfoPosX = SLPosX +( SLWidth*0.47f);


        GUIstyle_scoreList.fontSize = Mathf.FloorToInt(0.026f * Screen.height);
        int posCount = 1;

        if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
        {
            DEATHS_VISIBLE = true;
        }
 
        string gameType = GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].Type;
        // The mode type string chooses the points column title. Every listed mode hides the kills
        // column, which NAME_VISIBLE controls.
        if (gameType == "DM")
        {
            POINTS_NAME = "Kills";
            NAME_VISIBLE = false;
        }
        else if ( gameType == "CTF")
        {
            POINTS_NAME = "Captures";
            ASSIST_NAME = "Points";
            NAME_VISIBLE = false;
        }
        else if (gameType == "KOTH")
        {
            NAME_VISIBLE = false;
        }
        else if (gameType == "ERAD")
        {
            NAME_VISIBLE = false;
        }
        else if (gameType == "CON")
        {
            NAME_VISIBLE = false;
        }
        else if (gameType == "BCN")
        {
            NAME_VISIBLE = false;
        }

        //LABELS AREA
        float PING_WINDOW = 0.41f;
        float POINTS_WINDOW = 0.04f;
        float KILLS_WINDOW = 0.16f; 
        float DEATHS_WINDOW = 0.25f; 
        float ASSISTS_WINDOW = 0.36f;

        GUIstyle_scoreList.normal.background = null;
        

        GUI.Label(new Rect(SLInfoPosX + (SLWidth * PING_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "Ping", GUIstyle_scoreList);
        GUI.Label(new Rect(SLInfoPosX + (SLWidth * POINTS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), POINTS_NAME, GUIstyle_scoreList);
        
        if (NAME_VISIBLE)
        {
            GUI.Label(new Rect(SLInfoPosX + (SLWidth * KILLS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "Kills", GUIstyle_scoreList);
        }
        else
        {
             // With the kills column hidden, the later column offsets move left.
             ASSISTS_WINDOW = 0.3f;
             DEATHS_WINDOW = 0.14f;
         }


        if (ASSISTS_VISIBLE)
        {
            GUI.Label(new Rect(SLInfoPosX + (SLWidth * ASSISTS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "Deaths", GUIstyle_scoreList);
        }

        Color tmpOriginalBackgroundColor = GUI.backgroundColor;
        //PLAYER NAME LIST
        foreach (playerScoringList ii in myList)
        {
            // posCount starts at 1 for the label row, so the first player is drawn on row 2.
            posCount++;
            GUI.enabled = true;
            // Players at zero health or below are greyed out only while a match is being played.
            // GUI.enabled is set back to true at the start of each following row.
            if (ii.playerHealth <= 0 && GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing)
            {
                GUI.enabled = false;
            }

           

            // Team -1 keeps the original background color. Otherwise, team games tint by team and
            // other modes by the player's primary color.
            if (ii.playerTeam != -1)
            {
                if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
                {
                    GUI.backgroundColor = GAMEManagement_Script.GAME_teamColorArr[ii.playerTeam * 2 + 1];
                }
                else {
                    GUI.backgroundColor = GAMEManagement_Script.GAME_playerColorArr[ii.priColor];
                }

            }

            //PLAYER NAME BUTTON
            GUIstyle_scoreList.normal.background = tex_scoreList_defbg;
            // The leading spaces leave room for the emblem drawn over the left end of the row.
            // Clicking the name requests that player's card by ID.
            if (GUI.Button(new Rect(SLPosX, SLPosY + SLHeight * posCount, SLWidth, SLHeight), "       " + ii.playerName, GUIstyle_scoreList))
            {
                GAMEManagement_Script.NETManagement_Script.GAME_RequestPlayerCard(ii.ID);
            }

            tmpStr = "" + ii.playerPoints;
            GUIstyle_scoreList.normal.background = null;
            GUI.Button(new Rect(SLInfoPosX + (SLWidth * POINTS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), tmpStr, GUIstyle_scoreList);

            if (NAME_VISIBLE)
            {
                GUI.Label(new Rect(SLInfoPosX + (SLWidth * KILLS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "" + ii.playerKills, GUIstyle_scoreList);
            }

            if (ASSISTS_VISIBLE)
            {
                GUI.Label(new Rect(SLInfoPosX + (SLWidth * ASSISTS_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "" + ii.playerDeaths, GUIstyle_scoreList);
            }

            //PLAYER PING LISTING
            GUI.Label(new Rect(SLInfoPosX + (SLWidth * PING_WINDOW), SLPosY + SLHeight * posCount, SLWidth, SLHeight), "" + ii.playerPing, GUIstyle_scoreList);
            //PLAYER COLOUR ATTRIBUTES
            GUI.color = GAMEManagement_Script.GAME_playerColorArr[ii.priColor];
            // The emblem is two square icons, SLHeight on each side, at the row's left edge. The
            // background is tinted by the primary color and the foreground by the secondary, with
            // the rank number drawn on top.
            GUI.DrawTexture(new Rect(SLPosX, (SLPosY + SLHeight * posCount), SLHeight, SLHeight), GAMEManagement_Script.GAME_IconsBackGrnd[ii.emblemBG], ScaleMode.StretchToFill, true, 1f);

            GUI.color = GAMEManagement_Script.GAME_playerColorArr[ii.secColor];
            GUI.DrawTexture(new Rect(SLPosX, (SLPosY + SLHeight * posCount), SLHeight, SLHeight), GAMEManagement_Script.GAME_IconsForeGrnd[ii.emblemFG], ScaleMode.StretchToFill, true, 1f);

            ScriptExtensions.customLabel(new Rect(SLPosX, SLPosY + SLHeight * posCount,SLHeight,SLHeight), "" + ii.datRep, Mathf.FloorToInt(0.026f * Screen.height), Color.white, GUIstyle_scoreList);
            
            //PLAYER COLOUR RESET
            GUI.backgroundColor = tmpOriginalBackgroundColor;
            // Colors are restored after each row, so the next row and any later GUI drawing start
            // from the original tint.
            GUI.color = Color.white;
        }


	}

    /// <summary>
    /// Clears per-team scores, player counts and ERAD node state for each team up to
    /// MATCH_NumberOfTeams, which must not exceed the four entries of GAME_teamsScore. It then
    /// clears the limit announcement flag and every vote count.
    /// </summary>
    public void scorelist_ResetAll()
    {
        for (int ttN = 0; ttN < GAMEManagement_Script.MATCH_NumberOfTeams; ttN++)
        {
            GAME_teamsScore[ttN] = 0;
            GAME_teamsNumPlayers[ttN] = 0;

            GAMEManagement_Script.SERVERManagement_Script.ERAD_TeamNodeActive[ttN] = true;
            GAMEManagement_Script.SERVERManagement_Script.ERAD_TeamNodeHealth[ttN] = 0;
            GAMEManagement_Script.SERVERManagement_Script.ERAD_TeamRemainingPlayers[ttN] = 0;
        }

        GAMEManagement_Script.SERVERManagement_Script.LimitAnnoucementPlayed = false;

        //reset votes
        for (int i = 0; i < GAMEManagement_Script.voteList_gameModes.Length; i++) GAMEManagement_Script.voteList_gameModes[i].numVotes = 0;
        for (int i = 0; i < GAMEManagement_Script.voteList_mapWeaps.Length; i++) GAMEManagement_Script.voteList_mapWeaps[i].numVotes = 0;
        for (int i = 0; i < GAMEManagement_Script.voteList_priWeap.Length; i++) GAMEManagement_Script.voteList_priWeap[i].numVotes = 0;
        for (int i = 0; i < GAMEManagement_Script.voteList_secWeap.Length; i++) GAMEManagement_Script.voteList_secWeap[i].numVotes = 0;
        for (int i = 0; i < GAMEManagement_Script.voteList_maps.Length; i++) GAMEManagement_Script.voteList_maps[i].numVotes = 0;

    }


     void OnNewPlayerConnect(NetworkViewID newPlayer)
     {
         // Only views owned by another player are sent the current team availability, by RPC to
         // that view's owner.
         if (newPlayer.isMine)
         {
             return;
         }
         else
         {                
             networkView.RPC("clientGet_teamAvailability", newPlayer.owner, availableTeams[0], availableTeams[1]);
         }
     }

     /// <summary>
     /// The receiving side of that RPC stores the two values in availableTeams.
     /// </summary>
     [RPC]
     void clientGet_teamAvailability(int Rteam, int Bteam)
     {
         availableTeams[0] = Rteam;
         availableTeams[1] = Bteam;
     }
}
