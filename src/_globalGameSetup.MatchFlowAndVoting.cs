/*
 * Runs the per-frame match clock and the match end, lobby and next-match cycle, and handles the
 * lobby votes for game mode, map, map items and starting weapons. Update counts the match and
 * lobby time down. On the server it ends a match through GAME_svr_endMatch and
 * GAME_GETMatchWinner, and starts the next one through GAME_svr_StartNewMatch. While the
 * end-of-match slow motion runs, the server builds fresh vote pools. Each vote category follows
 * the same path: the server fills the ballot slots and sends them as a comma-separated string,
 * clients cast votes through a server RPC, and the server broadcasts the new counts. When the
 * lobby ends, the server picks the winners. Timing shares timerStamp between the match and lobby
 * clocks, and GAMEcurrentState decides which clock runs.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour
{

    
    
    
    /// <summary>
    /// Unity per-frame callback. Only non-dedicated instances move the cursor and read menu keys.
    /// Every instance runs the match timer, the lobby timer and the slow-motion end sequence.
    /// </summary>
    void Update()
    {
        if(!GAME_isDEDICATED){
            // The virtual cursor moves by mouse-axis delta times GAME_CursorSpeed, so it never
            // jumps to the hardware cursor position.
            PlayerConfiguration.GAME_CursorPositionX += PlayerConfiguration.GAME_CursorSpeed * Input.GetAxis("Mouse X"); 
            PlayerConfiguration.GAME_CursorPositionY += PlayerConfiguration.GAME_CursorSpeed * Input.GetAxis("Mouse Y");
            
            // Keeps the cursor inside the middle 90% of the screen. At 1920x1080, X stays within
            // 96..1824 and Y within 54..1026.
            PlayerConfiguration.GAME_CursorPositionX = Mathf.Clamp(PlayerConfiguration.GAME_CursorPositionX, Screen.width*0.05f, Screen.width*0.95f);
            PlayerConfiguration.GAME_CursorPositionY = Mathf.Clamp(PlayerConfiguration.GAME_CursorPositionY, Screen.height*0.05f, Screen.height*0.95f);
            
            if(MainCameraTrans!=null){
                // GAMEManagerTrans follows the main camera every frame, once the camera is found
                // in OnLevelWasLoaded.
                GAMEManagerTrans.position = MainCameraTrans.position;
            }
            
            
            if(GAMEcurrentState == GameState_Playing){
                KeyCode keyNorm = KeyCode.Escape;
                // Web player builds use Tab instead of Escape to open the in-game menu.
                if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer){
                    keyNorm = KeyCode.Tab;
                }
                // The preferences screen takes the key itself (back to the menu that opened it, saving).
                if(Input.GetKeyDown(keyNorm) && currentGameMenu != GameMenu_Preferences){
                    if(currentGameMenu != GameMenu_Ingame){
                        // Saves the menu that was showing so that closing the in-game menu can
                        // return to it.
                        menStamp_ingameMenu = currentGameMenu;
                        currentGameMenu = GameMenu_Ingame;
                        currentSubMenu = 0;
                    
                        // Shows the cursor. The player is flagged as in a menu, and the co-op menu
                        // is hidden so the two menus never overlap.
                        enableMouse();
                    
                        if(NETManagement_Script.localPlayerDataEntry != null){
                            NETManagement_Script.localPlayerDataEntry.playerScript.player_inMenu = true;
                            NETManagement_Script.localPlayerDataEntry.playerScript.CoopMenu_Displayed = false;
                        }
                    }else{
                        // The menu closes only from its top level. Inside a submenu, the key does
                        // nothing here.
                        if(currentSubMenu == 0){
                            currentGameMenu = menStamp_ingameMenu;
                            // The cursor is hidden after 0.1 s rather than at once.
                            Invoke("disableMouse", 0.1f);
                            
                            if(NETManagement_Script.localPlayerDataEntry != null){
                                NETManagement_Script.localPlayerDataEntry.playerScript.player_inMenu = false;
                            }
                        }
                    }
                }
            }
            
        }
        
        // The clock ticks while playing, either with a set match time or in bootcamp. Bootcamp
        // counts up, so it has no end.
        if((GAMEcurrentState == GameState_Playing && MATCH_MatchTime != belnetecVar_Empty) || (Game_isBOOTCAMP && GAMEcurrentState == GameState_Playing)){
            // Ticks once per whole second of scaled time since the last tick. timerStamp is also
            // used by the lobby clock, and only one of the two runs in a given state.
            if((Time.time - timerStamp) >= 1){
                
                if(!Game_isBOOTCAMP){
                    MATCH_MatchTime--;
                }else{
                    MATCH_MatchTime++;
                }
                
                timerStamp = Time.time;
                
                // With no starting time set, the clock can tick but never gives the warning or
                // ends the match.
                if(startingMatchTime!=belnetecVar_Empty){
                    // GAMEState_ending makes the one-minute warning and the end music fire once
                    // per match. OnLevelWasLoaded clears it.
                    if(MATCH_MatchTime <= 60 && !GAMEState_ending && !Game_isBOOTCAMP){
                        GAMEState_ending = true;
                        MESSAGEManagementScript.AddGameMessageToQue(18, 0);
                        MUSICProcessingScript.startMatchEndMusic();
                    }
                    if(Network.isServer && GAMEcurrentState == GameState_Playing){
                        // The match ends one tick after reaching zero. From 600 s, that is the
                        // 601st tick, when the value becomes -1. Only the server ends the match
                        // and picks the winner.
                        if(MATCH_MatchTime < 0){
                            GAME_svr_endMatch();
                            GAME_GETMatchWinner();
                        }
                    }
                }
            }
        }
        
        if(GAMEcurrentState == GameState_Lobby && GAME_LobbyTime > 0){
            if((Time.time - timerStamp) >= 1){
                GAME_LobbyTime--;
                timerStamp = Time.time;
                
                if(Network.isServer && GAMEcurrentState == GameState_Lobby){
                    // When the lobby time reaches 0, the server starts the next match. The vote
                    // winners are tallied inside GAME_svr_StartNewMatch.
                    if(GAME_LobbyTime <= 0){
                        GAME_svr_StartNewMatch();
                    }
                }
            }
        }
        

        if(GAMEcurrentState == GameState_MatchEnding){
            // Slow motion: the scale starts from slowMo_timer = 1 and drops 0.4 per second of
            // scaled time. Because deltaTime shrinks as timeScale drops, the slowdown itself slows
            // as it goes.
            slowMo_timer -= 0.4f * Time.deltaTime;
            Time.timeScale = slowMo_timer;
            Time.fixedDeltaTime = Time.timeScale * 0.2f;
        }
        // This check runs in any state. It fires once the slow motion reaches 0.2 and turns the
        // ended match into the lobby, then restores normal speed so it does not fire again.
        if(Time.timeScale <= 0.2f){
            if(Network.isServer){
                // Only the server builds the new ballots. Clients get them through the
                // GET_voteList_* RPCs.
                MATCH_getNewMATCHVotingPool();
            }
            NETManagement_Script.GAME_flushAllNecessaryData();
            
            if(!GAME_isDEDICATED){
                getMyPlayerCard();
            }
            
            initLobbyMenu();
            
            // slowMo_timer goes back to 1 so the next match end starts its slow motion from full
            // speed.
            slowMo_timer = 1;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            MESSAGEManagementScript.OnMatchEnd();
        }
    }
    
    
    /// <summary>
    /// Picks the winner on the server and tells every player whether they won. Team modes compare
    /// team results. Other modes pick the player with the most points. In ERAD, a team wins if only
    /// its node is active. If both nodes are down, the team with more remaining players wins. If
    /// both are up, the team with the healthier node wins.
    /// </summary>
    public void GAME_GETMatchWinner(){
        float returnNum = -9999;
        if(MODESManagementScript.gameModeArray[currentGameMode].teamGame){
            if(MODESManagementScript.gameModeArray[currentGameMode].Type != "ERAD"){
                if(SCOREManagement_Script.GAME_teamsScore[0] > SCOREManagement_Script.GAME_teamsScore[1]){
                    GAME_BroadcastTeamMATCHPLACEMENT( 0 );
                }else if(SCOREManagement_Script.GAME_teamsScore[0] < SCOREManagement_Script.GAME_teamsScore[1]){
                    GAME_BroadcastTeamMATCHPLACEMENT( 1 );
                }else{
                    // Equal scores pass team 2. Players whose team equals the value passed get
                    // message 33 and a win, and every other player gets message 34.
                    GAME_BroadcastTeamMATCHPLACEMENT( 2 );
                }
            }else{
                if(SERVERManagement_Script.ERAD_TeamNodeActive[0] && !SERVERManagement_Script.ERAD_TeamNodeActive[1]){
                    GAME_BroadcastTeamMATCHPLACEMENT( 0 );
                    return;
                }
                if(SERVERManagement_Script.ERAD_TeamNodeActive[1] && !SERVERManagement_Script.ERAD_TeamNodeActive[0]){
                    GAME_BroadcastTeamMATCHPLACEMENT( 1 );
                    return;
                }
                if(!SERVERManagement_Script.ERAD_TeamNodeActive[0] && !SERVERManagement_Script.ERAD_TeamNodeActive[1]){
                    if(SERVERManagement_Script.ERAD_TeamRemainingPlayers[0] > SERVERManagement_Script.ERAD_TeamRemainingPlayers[1]){
                        GAME_BroadcastTeamMATCHPLACEMENT( 0 );
                    }else if(SERVERManagement_Script.ERAD_TeamRemainingPlayers[1] > SERVERManagement_Script.ERAD_TeamRemainingPlayers[0]){
                        GAME_BroadcastTeamMATCHPLACEMENT( 1 );
                    }
                    // Both nodes are down and the remaining players are equal, so no placement
                    // message is sent.
                    return;
                }else{
                    if(SERVERManagement_Script.ERAD_TeamNodeHealth[0] > SERVERManagement_Script.ERAD_TeamNodeHealth[1]){
                        GAME_BroadcastTeamMATCHPLACEMENT( 0 );
                    }else if(SERVERManagement_Script.ERAD_TeamNodeHealth[1] > SERVERManagement_Script.ERAD_TeamNodeHealth[0]){
                        GAME_BroadcastTeamMATCHPLACEMENT( 1 );
                    }else{
                        GAME_BroadcastTeamMATCHPLACEMENT( 2 );
                    }
                    return;
                }
            }
        }else{
            // Starts from this object's own view ID and -9999 points. Strict > keeps the first
            // player in list order on a tie. With points [5, 9, 9], the second player wins.
            NetworkViewID PlayerWID = networkView.viewID;
            int i = 0;
            foreach (PlayerData pDATA in NETManagement_Script.playerList){
                i++;
                if(pDATA.playerPoints > returnNum){
                    returnNum = pDATA.playerPoints;
                    PlayerWID = pDATA.playerID;
                }
                // Broadcasts on the last iteration, after the whole list is scanned. An empty
                // player list sends nothing.
                if(NETManagement_Script.playerList.Count == i){
                    GAME_BroadcastMATCHPLACEMENT( PlayerWID );
                }
            }
        }
    }
        
    /// <summary>
    /// Gives every player on WinningTeam message 33 and one more win in dat_totWON. Every other
    /// player gets message 34.
    /// </summary>
    public void GAME_BroadcastTeamMATCHPLACEMENT(int WinningTeam){
        foreach (PlayerData pDATA in NETManagement_Script.playerList){
            if(pDATA.playerTeam == WinningTeam){
                MESSAGEManagementScript.msg_SendGameMessage(pDATA.player, false, 33, 0);
                pDATA.dat_totWON = pDATA.dat_totWON + 1;
            }else{
                MESSAGEManagementScript.msg_SendGameMessage(pDATA.player, false, 34, 0);
            }
        }
    }
    
    /// <summary>
    /// Same as the team version for free-for-all: the player with winningID gets message 31 and a
    /// win, and all others get message 32.
    /// </summary>
    public void GAME_BroadcastMATCHPLACEMENT(NetworkViewID winningID){
        foreach (PlayerData pDATA in NETManagement_Script.playerList){
            if(pDATA.playerID == winningID){
                MESSAGEManagementScript.msg_SendGameMessage(pDATA.player, false, 31, 0);
                pDATA.dat_totWON = pDATA.dat_totWON + 1;
            }else{
                MESSAGEManagementScript.msg_SendGameMessage(pDATA.player, false, 32, 0);
            }
        }
    }
    
    
    /// <summary>
    /// Sent buffered to clients by GAME_svr_setupNewMatch_onlevelload, and also called locally on
    /// the server. It puts play back at normal speed and clears scores, the player list and the
    /// stats screen for the new match.
    /// </summary>
    [RPC]
    public void GAME_Global_getNewMatch(){
        GAMEcurrentState = GameState_Playing;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        
        SCOREManagement_Script.scorelist_ResetAll();
        NETManagement_Script.playerList.Clear();
        
        stats_screen_Reset();
    }
    
    /// <summary>
    /// Server only. It takes the vote winners, chooses the scene and loads it on the server and all
    /// clients. The mode winner must be set before the next lines read currentGameMode for the type
    /// and player limit.
    /// </summary>
    public void GAME_svr_StartNewMatch(){
        // No vote runs from the main menu, so the current map, mode and weapons are used as they
        // are.
        if(Application.loadedLevelName != "MainMenu"){
            SERVER_voteList_GETmapWINNER();
            SERVER_voteList_GETgameModeWINNER();
            SERVER_voteList_GETmapWeapWINNER();
            SERVER_voteList_GETpriWeapWINNER();
            SERVER_voteList_GETsecWeapWINNER();
        }
        
        string mapSelectZ = MODESManagementScript.gameMAPSArray[GAME_HostedMap].sceneName;
        
        
        if(MODESManagementScript.gameModeArray[currentGameMode].Type == "Co-oP"){
            MODESManagementScript.GAME_setupExtraction();
            // Co-op always loads the extraction scene, whatever map won.
            mapSelectZ = "EXT_Fields";
        }else{
            GAME_isCOOP = false;
            MATCH_NumOfLives = belnetecVar_Empty;
            // A dedicated server takes no player slot, so it allows the full maxPlayers. A listen
            // host is one of the players, so it allows one fewer. For maxPlayers 8, that is 8 or
            // 7.
            if(Network.maxConnections != NETManagement_Script.NET_maxPlayers){
                if(GAME_isDEDICATED){
                    Network.maxConnections = MODESManagementScript.gameModeArray[currentGameMode].maxPlayers;
                }else{
                    Network.maxConnections = MODESManagementScript.gameModeArray[currentGameMode].maxPlayers - 1;
                }
            }
        }
        
        NETManagement_Script.playerList.Clear();
        // Clears the buffered RPCs of groups 0 and 1, so clients joining later do not replay the
        // old match's calls.
        Network.RemoveRPCsInGroup(0);
        Network.RemoveRPCsInGroup(1);
        NETManagement_Script.NET_LoadLevel(mapSelectZ, 1, NETManagement_Script.tmpNetInfo);
        // Sent buffered so that clients joining later also load the current scene.
        NETManagement_Script.networkView.RPC("NET_LoadLevel", RPCMode.OthersBuffered, mapSelectZ, 1);
        
        SERVERManagement_Script.hostedGameMode = MODESManagementScript.gameModeArray[currentGameMode];
    }
    
    /// <summary>
    /// Runs on the server after the new scene has loaded. startingMatchTime is in minutes: 10 gives
    /// 600 seconds on the clock.
    /// </summary>
    public void GAME_svr_setupNewMatch_onlevelload(){
        MATCH_MatchTime = (startingMatchTime * 60);
        
        SCOREManagement_Script.scorelist_ResetAll();
        
        GAME_Global_getNewMatch();
        
        
        // The host sends the match data to itself first, then sends the buffered reset RPC to
        // clients.
        sendGameDataToClient(Network.player, true);
        networkView.RPC("GAME_Global_getNewMatch", RPCMode.OthersBuffered);
    }
    
    /// <summary>
    /// Unity callback after each scene load. Any instance can pick up the camera, and
    /// GAME_isLOADING is cleared last.
    /// </summary>
    void OnLevelWasLoaded() {
        Resources.UnloadUnusedAssets();
        // Lets the one-minute warning fire again in the new match.
        GAMEState_ending = false;
        
        if(Network.isServer){
            GAME_svr_setupNewMatch_onlevelload();
        }
        if(GAME_isDEDICATED){
            DedicatedLevelSetup();
        }else if(!GAME_isDEDICATED){
            if(Application.loadedLevelName != "MainMenu"){
                processSelectedPreferenceOpts();
            }else{
                // The main menu is rebuilt only if it does not exist and the start routine has
                // already run once.
                if(GAME_menuScene == null && GAME_startFunctionRan){
                    initMainMenu();
                    createPreviewCharacter(  GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1]  );
                }
            }
        }
        if(Camera.mainCamera != null){
            MainCameraTrans = Camera.mainCamera.transform;
        }
        GAME_isLOADING = false;
    }
    
    /// <summary>
    /// Strips sound and visuals from a dedicated server: it mutes audio, uses the lowest quality
    /// level and vertex-lit rendering, and destroys detail, sunlight and VFX objects.
    /// </summary>
    void DedicatedLevelSetup(){
        AudioListener.volume = 0;
        AudioListener.pause = true;
        MUSICProcessingScript.audio.mute = true;
        if(Camera.mainCamera != null){
            Camera.mainCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        Camera.mainCamera.backgroundColor = Color.grey;
        Camera.mainCamera.renderingPath = RenderingPath.VertexLit;
        
        QualitySettings.SetQualityLevel(0, false);
        
        // Every GameObject in the scene gets OnDedicatedStartup, including the ones just marked
        // for destruction, since Destroy takes effect at the end of the frame.
        GameObject[] gos = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in gos){
            if(go.name.StartsWith("detailObjects")){
                Object.Destroy(go);
            }
            if(go.name.StartsWith("_SunlightPlusWind")){
                Object.Destroy(go);
            }
            if(go.tag == "VFX"){
                Object.Destroy(go);
            }
            go.SendMessage("OnDedicatedStartup", SendMessageOptions.DontRequireReceiver);
        }
    }
    
    
    /// <summary>
    /// Puts the game into MatchEnding, which starts the slow motion in Update on every instance.
    /// </summary>
    [RPC]
    public void GAME_Global_endMatch(){
        GAMEcurrentState = GameState_MatchEnding;
        MUSICProcessingScript.stopMusicDramatic();
    }
    
    /// <summary>
    /// Server only. It ends the match locally, clears the RPC groups 0 and 1, sends the buffered
    /// end RPC to clients and counts one game played for each listed player.
    /// </summary>
    public void GAME_svr_endMatch(){
        GAME_Global_endMatch();
        Network.RemoveRPCsInGroup(0);
        Network.RemoveRPCsInGroup(1);
        networkView.RPC("GAME_Global_endMatch", RPCMode.OthersBuffered);
        
        GetAndSendPlayerStats();
    }
    
    void GetAndSendPlayerStats(){
        foreach (PlayerData pDATA in NETManagement_Script.playerList){
            pDATA.dat_totGAMES = pDATA.dat_totGAMES+1;
        }
    }
    
    /// <summary>
    /// Refills all five ballots at the end of a match, before the lobby opens. The weapon pools
    /// leave out the current weapons, so they must be built before a new winner is set.
    /// </summary>
    private void MATCH_getNewMATCHVotingPool(){
        MATCH_getNewGameModeVotePool();
        MATCH_getNewMapWeapsVotePool();
        MATCH_getNewMapVotePool();
        MATCH_getNewPriWeapVotePool();
        MATCH_getNewSecWeapVotePool();
    }
    
    
    
    
    
    
    
    
    /// <summary>
    /// Applies the winning mode. It sets the point limit from the first entry of possibleLimits and
    /// clears the life count.
    /// </summary>
    [RPC]
    void GET_WINNING_gameMode(int gameModeWinner){
        currentGameMode = gameModeWinner;
        if(MODESManagementScript.gameModeArray[currentGameMode].pointLimited){
            MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
        }else{
            MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
        }
        
        MATCH_NumOfLives = belnetecVar_Empty;
    }
    [RPC]
    void GET_voteList_gameModes(string newVoteOpts_gameModes){
        // Ballot slots are filled by position from the server's comma-separated list, such as
        // "3,0,5". The string must have at least as many entries as there are slots.
        string[] voteOpts_gameModesZ = newVoteOpts_gameModes.Split(","[0]);
        int i = 0;
        for(i=0; i<voteList_gameModes.Length; i++){
            voteList_gameModes[i].type = int.Parse(voteOpts_gameModesZ[i]);
        }
    }
    [RPC]
    void voteList_ServerUPDATEvotes_gameMode(int Vote, int numVotes){
        voteList_gameModes[Vote].numVotes = numVotes;
    }
    [RPC]
    void voteList_ServerGETVote_gameMode(int Vote, NetworkMessageInfo playerInfo){
        // Votes are refused in the last 5 seconds of the lobby and for slot numbers outside the
        // ballot.
        if(GAME_LobbyTime < 5){
            return;
        }
        if(Vote < 0 || Vote >= voteList_gameModes.Length){
            return;
        }
        PlayerData playerScript = NETManagement_Script.GetPlayerData(playerInfo.sender);
        // Each accepted vote spends one of the sender's game-mode vote points. With no points
        // left, the count stays the same but is still broadcast.
        if(playerScript.gamemodeVotePoints > 0){
            voteList_gameModes[Vote].numVotes++;
            playerScript.gamemodeVotePoints--;
        }
        // The count is sent unbuffered, so only clients connected now see it.
        networkView.RPC("voteList_ServerUPDATEvotes_gameMode", RPCMode.Others, Vote, voteList_gameModes[Vote].numVotes);
    }
    /// <summary>
    /// Client entry point. Tag "lazy" cannot vote, and tag "free" can vote only on secondary
    /// weapons. The host runs the server handler directly with tmpNetInfo instead of sending an
    /// RPC.
    /// </summary>
    void voteList_CastVote_gameMode(int Vote){
        if(NETManagement_Script.playerTag == "lazy"){
            AlertPrompt_Create("Unregistered players cannot vote.");
            return;
        }
        else if(NETManagement_Script.playerTag == "free"){
            AlertPrompt_Create("Free players can only vote on secondary weapons.");
            return;
        }
        if(Network.isServer){
            voteList_ServerGETVote_gameMode(Vote, NETManagement_Script.tmpNetInfo);
        }else{
            networkView.RPC("voteList_ServerGETVote_gameMode", RPCMode.Server, Vote);
        }
    }
    
    /// <summary>
    /// Starts from the current mode with 0 votes, so a ballot with no votes keeps the current mode.
    /// Strict &gt; gives a tie to the earlier slot: votes [0,2,2] pick slot 1.
    /// </summary>
    void SERVER_voteList_GETgameModeWINNER(){
        int i;
        cs_gameMode[] returnObj = new cs_gameMode[1];
        returnObj[0] = new cs_gameMode(currentGameMode, 0);
        
        for(i=0; i<voteList_gameModes.Length; i++){
            if(voteList_gameModes[i].numVotes > returnObj[0].numVotes){
                returnObj[0] = voteList_gameModes[i];
            }
        }
        
        GET_WINNING_gameMode(returnObj[0].type);
        networkView.RPC("GET_WINNING_gameMode", RPCMode.Others, returnObj[0].type);
    }
    
    /// <summary>
    /// Only modes whose maxPlayers minus 1 is above the current connection count can go on the
    /// ballot. With 5 connections, a mode for 8 players qualifies and a mode for 6 does not.
    /// </summary>
    private void MATCH_getNewGameModeVotePool(){
        int i = 0;
        voteList_GameModesPool = new System.Collections.Generic.List<int>();
        for(i=0; i<MODESManagementScript.gameModeArray.Length; i++){
            if(Network.connections.Length < MODESManagementScript.gameModeArray[i].maxPlayers-1){
                voteList_GameModesPool.Add(i);
            }
        }
        
        string lateString = string.Empty;
        for(i=0; i<voteList_gameModes.Length; i++){
            voteList_gameModes[i].numVotes = 0;
            int RandZ = Random.Range(  0, voteList_GameModesPool.Count  );
            // Slot 0 offers the current mode whenever it is still in the pool, found by its
            // position in the pool rather than by its mode number.
            if(i==0 && voteList_GameModesPool.Contains(currentGameMode)){
                RandZ = voteList_GameModesPool.IndexOf(currentGameMode);
            }
            voteList_gameModes[i].type = voteList_GameModesPool[RandZ];
            // Each pick is removed from the pool, so no mode shows twice. The pool must hold at
            // least as many modes as there are slots.
            voteList_GameModesPool.RemoveAt(RandZ);
            lateString = lateString+string.Empty+voteList_gameModes[i].type+",";
        }
        
        lateString = lateString.TrimEnd(","[0]);
        networkView.RPC("GET_voteList_gameModes", RPCMode.Others, lateString);
    }
    
    
    
    
    
    /// <summary>
    /// Clients get the winning item group string itself, not its index.
    /// </summary>
    [RPC]
    void GET_WINNING_mapWeap(string mapWeapWinner){
        MATCH_ItemsOnMap = mapWeapWinner;
    }
    [RPC]
    void GET_voteList_mapWeaps(string newVoteOpts_MapWeaps){
        string[] voteOpts_MapWeapsZ = newVoteOpts_MapWeaps.Split(","[0]);
        int i = 0;
        for(i=0; i<voteList_mapWeaps.Length; i++){
            voteList_mapWeaps[i].type = int.Parse(voteOpts_MapWeapsZ[i]);
        }
    }
    [RPC]
    void voteList_ServerUPDATEvotes_mapWeap(int Vote, int numVotes){
        voteList_mapWeaps[Vote].numVotes = numVotes;
    }
    [RPC]
    void voteList_ServerGETVote_mapWeap(int Vote, NetworkMessageInfo playerInfo){
        // Same checks as the game-mode handler, but it spends weapon-map vote points.
        if(GAME_LobbyTime < 5){
            return;
        }
        if(Vote < 0 || Vote >= voteList_mapWeaps.Length){
            return;
        }
        PlayerData playerScript = NETManagement_Script.GetPlayerData(playerInfo.sender);
        if(playerScript.weaponmapVotePoints > 0){
            voteList_mapWeaps[Vote].numVotes++;
            playerScript.weaponmapVotePoints--;
        }
        networkView.RPC("voteList_ServerUPDATEvotes_mapWeap", RPCMode.Others, Vote, voteList_mapWeaps[Vote].numVotes);
    }
    void voteList_CastVote_mapWeap(int Vote){
        if(NETManagement_Script.playerTag == "lazy"){
            AlertPrompt_Create("Unregistered players cannot vote.");
            return;
        }
        else if(NETManagement_Script.playerTag == "free"){
            AlertPrompt_Create("Free players can only vote on secondary weapons.");
            return;
        }
        if(Network.isServer){
            voteList_ServerGETVote_mapWeap(Vote, NETManagement_Script.tmpNetInfo);
        }else{
            networkView.RPC("voteList_ServerGETVote_mapWeap", RPCMode.Server, Vote);
        }
    }
    
    /// <summary>
    /// Same tally as the mode vote. The default is the last group used, MATCH_ItemsOnMapLAST, which
    /// is stored as an index for the next ballot's slot 0.
    /// </summary>
    void SERVER_voteList_GETmapWeapWINNER(){
        int i;
        cs_mapWeaps[] returnObj = new cs_mapWeaps[1];
        returnObj[0] = new cs_mapWeaps(MATCH_ItemsOnMapLAST, 0);
        
        for(i=0; i<voteList_mapWeaps.Length; i++){
            if(voteList_mapWeaps[i].numVotes > returnObj[0].numVotes){
                returnObj[0] = voteList_mapWeaps[i];
            }
        }
        
        MATCH_ItemsOnMapLAST = returnObj[0].type;
        MATCH_ItemsOnMap = itemsOnMap_Groups[returnObj[0].type];
        
        networkView.RPC("GET_WINNING_mapWeap", RPCMode.Others, itemsOnMap_Groups[returnObj[0].type]);
    }
    
    /// <summary>
    /// The pool holds every item group index 0..n-1 in order.
    /// </summary>
    private void MATCH_getNewMapWeapsVotePool(){
        int i = 0;
        voteList_MapWeaponsPool = new System.Collections.Generic.List<int>();
        for(i=0; i<itemsOnMap_Groups.Length; i++){
            voteList_MapWeaponsPool.Add(i);
        }
        
        string lateString = string.Empty;
        for(i=0; i<voteList_mapWeaps.Length; i++){
            voteList_mapWeaps[i].numVotes = 0;
            int RandZ = Random.Range(  0, voteList_MapWeaponsPool.Count  );
            if(i==0){
                // At slot 0 the pool is still complete and in order, so the position equals the
                // group number. Slot 0 therefore always offers the last group used.
                RandZ = MATCH_ItemsOnMapLAST;
            }
            voteList_mapWeaps[i].type = voteList_MapWeaponsPool[RandZ];
            voteList_MapWeaponsPool.RemoveAt(RandZ);
            lateString = lateString+string.Empty+voteList_mapWeaps[i].type+",";
        }
        
        lateString = lateString.TrimEnd(","[0]);
        networkView.RPC("GET_voteList_mapWeaps", RPCMode.Others, lateString);
    }
    
    
    
    
    
    
    
    
    
    
    [RPC]
    void GET_WINNING_Map(int mapWinner){
        GAME_HostedMap = mapWinner;
    }
    [RPC]
    void GET_voteList_Maps(string newVoteOpts_Maps){
        string[] voteOpts_MapsZ = newVoteOpts_Maps.Split(","[0]);
        int i = 0;
        for(i=0; i<voteList_maps.Length; i++){
            voteList_maps[i].map = int.Parse(voteOpts_MapsZ[i]);
        }
    }
    [RPC]
    void voteList_ServerUPDATEvotes_Map(int Vote, int numVotes){
        voteList_maps[Vote].numVotes = numVotes;
    }
    [RPC]
    void voteList_ServerGETVote_Map(int Vote, NetworkMessageInfo playerInfo){
        // Besides the lobby time and range checks, map votes are refused while MATCH_MapVoting is
        // off.
        if(GAME_LobbyTime < 5){
            return;
        }
        if(!MATCH_MapVoting){
            return;
        }
        if(Vote < 0 || Vote >= voteList_maps.Length){
            return;
        }
        PlayerData playerScript = NETManagement_Script.GetPlayerData(playerInfo.sender);
        if(playerScript.mapVotePoints > 0){
            voteList_maps[Vote].numVotes++;
            playerScript.mapVotePoints--;
        }
        networkView.RPC("voteList_ServerUPDATEvotes_Map", RPCMode.Others, Vote, voteList_maps[Vote].numVotes);
    }
    void voteList_CastVote_Map(int Vote){
        if(NETManagement_Script.playerTag == "lazy"){
            AlertPrompt_Create("Unregistered players cannot vote.");
            return;
        }
        else if(NETManagement_Script.playerTag == "free"){
            // Free players cannot vote on maps.
            AlertPrompt_Create("Free players can not vote on maps.");
            return;
        }
        if(Network.isServer){
            voteList_ServerGETVote_Map(Vote, NETManagement_Script.tmpNetInfo);
        }else{
            networkView.RPC("voteList_ServerGETVote_Map", RPCMode.Server, Vote);
        }
    }
    /// <summary>
    /// Starts from the current map with 0 votes and gives ties to the earlier slot. The result is
    /// only stored on the server and used to pick the scene.
    /// </summary>
    void SERVER_voteList_GETmapWINNER(){
        int i;
        cs_Maps[] returnObj = new cs_Maps[1];
        returnObj[0] = new cs_Maps(GAME_HostedMap, 0);
        
        for(i=0; i<voteList_maps.Length; i++){
            if(voteList_maps[i].numVotes > returnObj[0].numVotes){
                returnObj[0] = voteList_maps[i];
            }
        }
        
        GAME_HostedMap = returnObj[0].map;
    }
    /// <summary>
    /// The map ballot has no fixed slot for the current map. All maps are drawn at random without
    /// repeats, so the map count must be at least the slot count.
    /// </summary>
    private void MATCH_getNewMapVotePool(){
        int i = 0;
        voteList_MapsPool = new System.Collections.Generic.List<int>();
        for(i=0; i<MODESManagementScript.gameMAPSArray.Length; i++){
            voteList_MapsPool.Add(i);
        }
        
        string lateString = string.Empty;
        for(i=0; i<voteList_maps.Length; i++){
            voteList_maps[i].numVotes = 0;
            int RandZ = Random.Range(  0, voteList_MapsPool.Count  );
            voteList_maps[i].map = voteList_MapsPool[RandZ];
            voteList_MapsPool.RemoveAt(RandZ);
            lateString = lateString+string.Empty+voteList_maps[i].map+",";
        }
        
        lateString = lateString.TrimEnd(","[0]);
        networkView.RPC("GET_voteList_Maps", RPCMode.Others, lateString);
    }
    
    
    
    
    
    
    
    
    [RPC]
    void GET_WINNING_priWeap(int priWinner){
        currentStartWeap = priWinner;
    }
    [RPC]
    void GET_voteList_priWeaps(string newVoteOpts_PriWeaps){
        string[] voteOpts_priWeaps = newVoteOpts_PriWeaps.Split(","[0]);
        int i = 0;
        for(i=0; i<voteList_priWeap.Length; i++){
            voteList_priWeap[i].type = int.Parse(voteOpts_priWeaps[i]);
        }
    }
    [RPC]
    void voteList_ServerUPDATEvotes_priWeap(int Vote, int numVotes){
        voteList_priWeap[Vote].numVotes = numVotes;
    }
    [RPC]
    void voteList_ServerGETVote_priWeap(int Vote, NetworkMessageInfo playerInfo){
        if(GAME_LobbyTime < 5){
            return;
        }
        if(Vote < 0 || Vote >= voteList_priWeap.Length){
            return;
        }
        PlayerData playerScript = NETManagement_Script.GetPlayerData(playerInfo.sender);
        if(playerScript.priweapVotePoints > 0){
            voteList_priWeap[Vote].numVotes++;
            playerScript.priweapVotePoints--;
        }
        networkView.RPC("voteList_ServerUPDATEvotes_priWeap", RPCMode.Others, Vote, voteList_priWeap[Vote].numVotes);
    }
    void voteList_CastVote_priWeap(int Vote){
        if(NETManagement_Script.playerTag == "lazy"){
            AlertPrompt_Create("Unregistered players cannot vote.");
            return;
        }
        else if(NETManagement_Script.playerTag == "free"){
            AlertPrompt_Create("Free players can only vote on secondary weapons.");
            return;
        }
        if(Network.isServer){
            voteList_ServerGETVote_priWeap(Vote, NETManagement_Script.tmpNetInfo);
        }else{
            networkView.RPC("voteList_ServerGETVote_priWeap", RPCMode.Server, Vote);
        }
    }
    
    /// <summary>
    /// With no votes, the current starting weapon is kept. A tie goes to the earlier slot.
    /// </summary>
    void SERVER_voteList_GETpriWeapWINNER(){
        int i;
        cs_priWeaps[] returnObj = new cs_priWeaps[1];
        returnObj[0] = new cs_priWeaps(currentStartWeap, 0);
        
        for(i=0; i<voteList_priWeap.Length; i++){
            if(voteList_priWeap[i].numVotes > returnObj[0].numVotes){
                returnObj[0] = voteList_priWeap[i];
            }
        }
        
        currentStartWeap = returnObj[0].type;
        
        networkView.RPC("GET_WINNING_priWeap", RPCMode.Others, currentStartWeap);
    }
    
    /// <summary>
    /// The pool holds selectable weapons except the current primary and secondary, so random slots
    /// never repeat the fixed slot 0.
    /// </summary>
    private void MATCH_getNewPriWeapVotePool(){
        int i = 0;
        voteList_playerWeaponsPool = new System.Collections.Generic.List<int>();
        for(i=0; i<WEAPONManagement_Script.numOfWeaps; i++){
            if(
                WEAPONManagement_Script.weapArray[i].userCanSelect &&
                i != currentStartWeap &&
                i != currentSecondaryWeap
            ){
                voteList_playerWeaponsPool.Add(i);
            }
        }
        
        string lateString = string.Empty;
        for(i=0; i<voteList_priWeap.Length; i++){
            voteList_priWeap[i].numVotes = 0;
            int RandZ = Random.Range(  0, voteList_playerWeaponsPool.Count  );
            if(i==0){
                // Slot 0 is always the current starting weapon. The random index drawn for this
                // slot is not used, and nothing is removed from the pool.
                voteList_priWeap[i].type = currentStartWeap;
            }else{
                voteList_priWeap[i].type = voteList_playerWeaponsPool[RandZ];
                voteList_playerWeaponsPool.RemoveAt(RandZ);
            }
            lateString = lateString+string.Empty+voteList_priWeap[i].type+",";
        }
        
        // Clients parse this list by position into their ballot slots.
        lateString = lateString.TrimEnd(","[0]);;
        networkView.RPC("GET_voteList_priWeaps", RPCMode.Others, lateString);
    }
    
    
    
    [RPC]
    void GET_WINNING_secWeap(int secWinner){
        currentSecondaryWeap = secWinner;
    }
    [RPC]
    void GET_voteList_secWeaps(string newVoteOpts_SecWeaps){
        string[] voteOpts_secWeaps = newVoteOpts_SecWeaps.Split(","[0]);
        int i = 0;
        for(i=0; i<voteList_secWeap.Length; i++){
            voteList_secWeap[i].type = int.Parse(voteOpts_secWeaps[i]);
        }
    }
    [RPC]
    void voteList_ServerUPDATEvotes_secWeap(int Vote, int numVotes){
        voteList_secWeap[Vote].numVotes = numVotes;
    }
    [RPC]
    void voteList_ServerGETVote_secWeap(int Vote, NetworkMessageInfo playerInfo){
        // Same checks as the primary handler, but it spends secondary-weapon vote points.
        if(GAME_LobbyTime < 5){
            return;
        }
        if(Vote < 0 || Vote >= voteList_secWeap.Length){
            return;
        }
        PlayerData playerScript = NETManagement_Script.GetPlayerData(playerInfo.sender);
        if(playerScript.secweapVotePoints > 0){
            voteList_secWeap[Vote].numVotes++;
            playerScript.secweapVotePoints--;
        }
        networkView.RPC("voteList_ServerUPDATEvotes_secWeap", RPCMode.Others, Vote, voteList_secWeap[Vote].numVotes);
    }
    /// <summary>
    /// Unlike the other categories, "free" players may cast this vote; only "lazy" players are
    /// refused.
    /// </summary>
    void voteList_CastVote_secWeap(int Vote){
        if(NETManagement_Script.playerTag == "lazy"){
            AlertPrompt_Create("Unregistered players cannot vote.");
            return;
        }
        if(Network.isServer){
            voteList_ServerGETVote_secWeap(Vote, NETManagement_Script.tmpNetInfo);
        }else{
            networkView.RPC("voteList_ServerGETVote_secWeap", RPCMode.Server, Vote);
        }
    }
    /// <summary>
    /// Same tally as the primary vote. With no votes, the current secondary weapon is kept, and the
    /// result is sent to clients.
    /// </summary>
    void SERVER_voteList_GETsecWeapWINNER(){
        int i;
        cs_secWeaps[] returnObj = new cs_secWeaps[1];
        returnObj[0] = new cs_secWeaps(currentSecondaryWeap, 0);
        
        for(i=0; i<voteList_secWeap.Length; i++){
            if(voteList_secWeap[i].numVotes > returnObj[0].numVotes){
                returnObj[0] = voteList_secWeap[i];
            }
        }
        
        currentSecondaryWeap = returnObj[0].type;
        
        networkView.RPC("GET_WINNING_secWeap", RPCMode.Others, currentSecondaryWeap);
    }
}
