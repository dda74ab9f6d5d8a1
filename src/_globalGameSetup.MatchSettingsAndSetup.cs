/*
 * Drives the match-setup and dedicated-server menus drawn with Unity's immediate-mode GUI, and
 * pushes the host's match settings to clients over RPC. The cycle methods step match options
 * through fixed value lists. The display methods draw one column of buttons at three quarters of
 * the screen width and write a clicked choice into the shared MATCH_ and current fields, then save
 * the options. sendGameDataToClient packs those same fields into a syncGameData RPC, and the
 * receiver copies them back, then notifies every scene object. Start loads the profile, then
 * builds the menu scene and the rotating preview character.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class _globalGameSetup : MonoBehaviour
{
    /// <summary>
    /// Steps the suicide spawn penalty through 0, 5, 10, 15 and back to 0, so four clicks return to
    /// the starting value.
    /// </summary>
    private void cycleSuicideSpawnPenaltyOpts()
    {
        if (MATCH_SuicideSpawnPenalty == 0)
        {
            MATCH_SuicideSpawnPenalty = 5;
        }
        else if (MATCH_SuicideSpawnPenalty == 5)
        {
            MATCH_SuicideSpawnPenalty = 10;
        }
        else if (MATCH_SuicideSpawnPenalty == 10)
        {
            MATCH_SuicideSpawnPenalty = 15;
        }
        else if (MATCH_SuicideSpawnPenalty == 15)
        {
            MATCH_SuicideSpawnPenalty = 0;
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }

    }

    /// <summary>
    /// Steps the respawn delay through 5, 10, 15 and back to 5; zero is not part of this cycle.
    /// </summary>
    private void cycleRespawnTime()
    {
        if (MATCH_RespawnTime == 5)
        {
            MATCH_RespawnTime = 10;
        }
        else if (MATCH_RespawnTime == 10)
        {
            MATCH_RespawnTime = 15;
        }
        else if (MATCH_RespawnTime == 15)
        {
            MATCH_RespawnTime = 5;
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Cycles the team count 2 → 3 → 4 → 2.
    /// </summary>
    private void cycleNumberOfTeamsOpts()
    {
        if (MATCH_NumberOfTeams == 2)
        {
            MATCH_NumberOfTeams = 3;
        }
        else if (MATCH_NumberOfTeams == 3)
        {
            MATCH_NumberOfTeams = 4;
        }
        else if (MATCH_NumberOfTeams == 4)
        {
            MATCH_NumberOfTeams = 2;
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Toggles the team-kill penalty between 0 and 1.
    /// </summary>
    private void cycleTeamKillPenalities()
    {
        if (MATCH_TeamKillPenalty == 0)
        {
            MATCH_TeamKillPenalty = 1;
        }
        else if (MATCH_TeamKillPenalty == 1)
        {
            MATCH_TeamKillPenalty = 0;
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Flips friendly fire between the strings "off" and "on"; the comparison is case-sensitive, so
    /// "Off" matches neither branch.
    /// </summary>
    private void cycleFriendlyFireOpts()
    {
        if (MATCH_FriendlyFire == "off")
        {
            MATCH_FriendlyFire = "on";
        }
        else if (MATCH_FriendlyFire == "on")
        {
            MATCH_FriendlyFire = "off";
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Steps the vehicle respawn time 0 → 30 → 60 → 300 → 0.
    /// </summary>
    private void cycleVehicleRespawnTimes()
    {
        if (MATCH_vehicleRespawnTime == 0)
        {
            MATCH_vehicleRespawnTime = 30;
        }
        else if (MATCH_vehicleRespawnTime == 30)
        {
            MATCH_vehicleRespawnTime = 60;
        }
        else if (MATCH_vehicleRespawnTime == 60)
        {
            MATCH_vehicleRespawnTime = 300;
        }
        else if (MATCH_vehicleRespawnTime == 300)
        {
            MATCH_vehicleRespawnTime = 0;
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Lists the game modes as buttons, and expands the selected one to show its variants
    /// underneath, indented by 10 pixels. Entries with Variants of 0 are not listed at top level,
    /// so only group headers appear there. A header's variants are the consecutive array entries
    /// starting at the header itself.
    /// </summary>
    void displayGameModesList()
    {
        float bttn_startPos_w = ScreenWidth * 0.75f;
        float bttn_startPos_h = ScreenHeight * 0.20f;
        // The row height is stored in a field rather than a local, so the other list methods here
        // and the caller share the same value.
        GMList_BttnSizeY = ScreenHeight * 0.03f;
        float bttn_offsetY = 0.0f;

        // Only y changes per row; it is recomputed from bttn_offsetY, which counts every row drawn
        // so far, including variant rows.
        Rect bttn_Poss = new Rect(bttn_startPos_w, 0, ScreenWidth * 0.2f, GMList_BttnSizeY);

        int i;
        for (i = 0; i < MODESManagementScript.gameModeArray.Length - 1; i++)
        {

            if (MODESManagementScript.gameModeArray[i].Variants == 0)
            {
                continue;
            }

            bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
            if (GUI.Button(bttn_Poss, new GUIContent("" + MODESManagementScript.gameModeArray[i].name.ToUpper(), MODESManagementScript.gameModeArray[i].desc), GUIstyle_Sub))
            {
                // Players tagged "lazy" or "free" only get an alert, and the mode selection is not
                // changed.
                if (NETManagement_Script.playerTag == "lazy")
                {
                    AlertPrompt_Create("Unregistered players cannot set game modes.");
                }
                else if (NETManagement_Script.playerTag == "free")
                {
                    AlertPrompt_Create("Free players cannot set game modes.");
                }
                else
                {
                    // Selecting a header also opens its sub-list, so the variant rows appear on
                    // the next GUI pass.
                    currentGameMode = i;
                    GMList_selectdSubList = currentGameMode;

                    if (MODESManagementScript.gameModeArray[currentGameMode].pointLimited)
                    {
                        // The points limit resets to the first entry of the mode's possibleLimits,
                        // so that array must not be empty.
                        MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
                    }
                    else
                    {
                        MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
                    }


                    uiSnd_bttnClick();
                    DATAManagementScript.saveGameOptions();
                }
            }

            // The offset advances only for rows that were actually drawn, which keeps skipped
            // modes from leaving gaps.
            bttn_offsetY += 1.0f;

            if (GMList_selectdSubList == i)
            {
                bttn_Poss.x += 10;

                int i2;
                // Example: a header at index 3 with Variants 2 draws buttons for entries 3 and 4.
                // The header therefore appears again as its own first variant.
                for (i2 = 0; i2 < MODESManagementScript.gameModeArray[GMList_selectdSubList].Variants; i2++)
                {

                    string sName = MODESManagementScript.gameModeArray[GMList_selectdSubList + i2].name;

                    bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
                    if (GUI.Button(bttn_Poss, new GUIContent(sName, MODESManagementScript.gameModeArray[GMList_selectdSubList + i2].desc), GUIstyle_Empty))
                    {
                        // Variant clicks skip the player-tag check that header clicks apply.
                        currentGameMode = GMList_selectdSubList + i2;

                        if (MODESManagementScript.gameModeArray[currentGameMode].pointLimited)
                        {
                            MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
                        }
                        else
                        {
                            MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
                        }

                        uiSnd_bttnClick();
                        DATAManagementScript.saveGameOptions();
                    }

                    bttn_offsetY += 1.0f;
                }
                // Undoes the indent so the next header lines up with the others again.
                bttn_Poss.x -= 10;
            }

        }
    }


    /// <summary>
    /// Draws one button per possible points limit of the mode whose sub-list is open. The button
    /// matching MATCH_pointsLimit is highlighted.
    /// </summary>
    void displayGameModeLimits()
    {
        float bttn_startPos_w = ScreenWidth * 0.75f;
        float bttn_startPos_h = ScreenHeight * 0.20f;
        GMList_BttnSizeY = ScreenHeight * 0.03f;
        float bttn_offsetY = 0.0f;

        Rect bttn_Poss = new Rect(bttn_startPos_w, 0, ScreenWidth * 0.2f, GMList_BttnSizeY);

        int i;
        for (i = 0; i < MODESManagementScript.gameModeArray[GMList_selectdSubList].possibleLimits.Length; i++)
        {

            // Highlighting works by giving the shared GUIstyle_Empty a background texture just for
            // this button.
            if (MATCH_pointsLimit == MODESManagementScript.gameModeArray[GMList_selectdSubList].possibleLimits[i])
            {
                GUIstyle_Empty.normal.background = tex_defBttn_nrm;
            }

            bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
            if (GUI.Button(bttn_Poss, new GUIContent("  " + MODESManagementScript.gameModeArray[GMList_selectdSubList].possibleLimits[i], ""), GUIstyle_Empty))
            {
                MATCH_pointsLimit = MODESManagementScript.gameModeArray[GMList_selectdSubList].possibleLimits[i];

                uiSnd_bttnClick();
                DATAManagementScript.saveGameOptions();
            }
            // Clears the background after every button; without this, every later button drawn
            // with GUIstyle_Empty would also look selected.
            GUIstyle_Empty.normal.background = null;

            bttn_offsetY += 1.0f;
        }

    }


    /// <summary>
    /// Draws the match time options from possibleTimeLimits and highlights the one equal to
    /// startingMatchTime. A click stores the chosen value.
    /// </summary>
    void displayGameModeTimes()
    {
        float bttn_startPos_w = ScreenWidth * 0.75f;
        float bttn_startPos_h = ScreenHeight * 0.20f;
        GMList_BttnSizeY = ScreenHeight * 0.03f;
        float bttn_offsetY = 0.0f;

        Rect bttn_Poss = new Rect(bttn_startPos_w, 0, ScreenWidth * 0.2f, GMList_BttnSizeY);
        {
            string sMatchTime;

            int i;
            for (i = 0; i < MODESManagementScript.possibleTimeLimits.Length; i++)
            {

                if (startingMatchTime == MODESManagementScript.possibleTimeLimits[i])
                {
                    GUIstyle_Empty.normal.background = tex_defBttn_nrm;
                }

                // The entry equal to belnetecVar_Empty is shown as "no limit" rather than as a number
                // of minutes.
                if (MODESManagementScript.possibleTimeLimits[i] != belnetecVar_Empty)
                {
                    // Example: an entry of 10 is labelled "10 minutes".
                    sMatchTime = MODESManagementScript.possibleTimeLimits[i] + " minutes";
                }
                else
                {
                    sMatchTime = "no limit";
                }


                bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
                if (GUI.Button(bttn_Poss, new GUIContent("  " + sMatchTime, ""), GUIstyle_Empty))
                {
                    startingMatchTime = MODESManagementScript.possibleTimeLimits[i];

                    uiSnd_bttnClick();
                    DATAManagementScript.saveGameOptions();
                }

                bttn_offsetY += 1.0f;

                // Resets the shared style after each row so only the current time stays
                // highlighted.
                GUIstyle_Empty.normal.background = null;
            }
        }
    }

    /// <summary>
    /// Draws the selectable weapons for either the primary slot (isPrimary) or the secondary slot.
    /// The weapon held by the other slot is shown highlighted but disabled, so one weapon cannot
    /// fill both slots.
    /// </summary>
    void displayWeaponsList(bool isPrimary)
    {
        float bttn_startPos_w = ScreenWidth * 0.75f;
        float bttn_startPos_h = ScreenHeight * 0.20f;
        GMList_BttnSizeY = ScreenHeight * 0.03f;
        // GUI.enabled is global GUI state; the value on entry is kept so each row can restore it.
        bool initEnabled = GUI.enabled;
        float bttn_offsetY = 0.0f;

        Rect bttn_Poss = new Rect(bttn_startPos_w, 0, ScreenWidth * 0.2f, GMList_BttnSizeY);

        int i;
        for (i = 0; i < WEAPONManagement_Script.numOfWeaps; i++)
        {
            // Hidden weapons are skipped before any style or enabled state is changed, so nothing
            // needs resetting for them.
            if (WEAPONManagement_Script.weapArray[i].userCanSelect == false)
            {
                continue;
            }

            if (isPrimary == true)
            {
                // In the primary list the current secondary is greyed out, and the current primary
                // is only highlighted.
                if (i == currentSecondaryWeap)
                {
                    GUIstyle_Empty.normal.background = tex_defBttn_nrm;
                    GUI.enabled = false;
                }
                else if (i == currentStartWeap)
                {
                    GUIstyle_Empty.normal.background = tex_defBttn_nrm;
                }
            }

            if (isPrimary == false)
            {
                // In the secondary list the roles are mirrored: the current primary is greyed out.
                if (i == currentStartWeap)
                {
                    GUIstyle_Empty.normal.background = tex_defBttn_nrm;
                    GUI.enabled = false;
                }
                else if (i == currentSecondaryWeap)
                {
                    GUIstyle_Empty.normal.background = tex_defBttn_nrm;
                }
            }

            bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
            if (GUI.Button(bttn_Poss, new GUIContent("  " + WEAPONManagement_Script.weapArray[i].weapName, ""), GUIstyle_Empty))
            {
                if (NETManagement_Script.playerTag == "lazy")
                {
                    AlertPrompt_Create("Unregistered players set match weapons.");
                }
                else if (NETManagement_Script.playerTag == "free")
                {
                    AlertPrompt_Create("Free players cannot set match weapons.");
                }
                else
                {
                    if (isPrimary == true)
                    {
                        // The index stored is the weapon's position in weapArray, which is what
                        // syncGameData later range-checks against numOfWeaps.
                        currentStartWeap = i;
                    }
                    else
                    {
                        currentSecondaryWeap = i;
                    }

                    uiSnd_bttnClick();
                    DATAManagementScript.saveGameOptions();
                }
            }

            bttn_offsetY += 1.0f;


            // Restores the enabled state and the style on every pass, so a disabled or highlighted
            // row does not affect the rows after it.
            GUI.enabled = initEnabled;
            GUIstyle_Empty.normal.background = null;

        }
    }

    /// <summary>
    /// Lists the map item groups as buttons, highlights the one equal to MATCH_ItemsOnMap, and
    /// stores the clicked group's name string.
    /// </summary>
    void display_MapWeaponsList()
    {
        float bttn_startPos_w = ScreenWidth * 0.75f;
        float bttn_startPos_h = ScreenHeight * 0.20f;
        GMList_BttnSizeY = ScreenHeight * 0.03f;
        float bttn_offsetY = 0.0f;

        Rect bttn_Poss = new Rect(bttn_startPos_w, 0, ScreenWidth * 0.2f, GMList_BttnSizeY);

        int i;
        for (i = 0; i < itemsOnMap_Groups.Length; i++)
        {

            // Matching is by string equality against the group names in itemsOnMap_Groups.
            if (MATCH_ItemsOnMap == itemsOnMap_Groups[i])
            {
                GUIstyle_Empty.normal.background = tex_defBttn_nrm;
            }

            bttn_Poss.y = bttn_startPos_h + (GMList_BttnSizeY * bttn_offsetY);
            if (GUI.Button(bttn_Poss, new GUIContent("  " + itemsOnMap_Groups[i], ""), GUIstyle_Empty))
            {

                if (NETManagement_Script.playerTag == "lazy")
                {
                    AlertPrompt_Create("Unregistered players cannot map weapons.");
                }
                else if (NETManagement_Script.playerTag == "free")
                {
                    AlertPrompt_Create("Free players cannot change map weapons.");
                }
                else
                {
                    MATCH_ItemsOnMap = itemsOnMap_Groups[i];

                    uiSnd_bttnClick();
                    DATAManagementScript.saveGameOptions();
                }

            }

            GUIstyle_Empty.normal.background = null;

            bttn_offsetY += 1.0f;

        }

    }



    /// <summary>
    /// Toggles between "double" and "single" flags.
    /// </summary>
    void cycleNumOfFlags()
    {
        if (MATCH_NumOfFlags == "double")
        {
            MATCH_NumOfFlags = "single";
        }
        else if (MATCH_NumOfFlags == "single")
        {
            MATCH_NumOfFlags = "double";
        }
        else
        {
            DATAManagementScript.saveGameOptions();
        }
    }

    /// <summary>
    /// Any value other than "yes" becomes "yes", so an unset or unexpected value settles into the
    /// yes/no cycle after one click. Options are saved on every call.
    /// </summary>
    void cycleEasyCapture()
    {
        if (MATCH_EasyCapture == "yes")
        {
            MATCH_EasyCapture = "no";
        }
        else
        {
            MATCH_EasyCapture = "yes";
        }
        DATAManagementScript.saveGameOptions();
    }

    void guiDraw_ActionText()
    {
        // Uses a fixed pixel rectangle, so the text does not move with the screen size.
        GUI.Label(new Rect(430, 650, 400, 100), ActionText_text, GUIstyle_Empty);
    }

    /// <summary>
    /// Only stores the text; it appears when guiDraw_ActionText next runs during a GUI pass.
    /// </summary>
    public void update_ActionText(string NewMessage)
    {
        ActionText_text = NewMessage;
    }

    void guiDraw_MatchInfoText()
    {
        // Position is a fraction of the current screen size taken from the two offset fields,
        // while the size stays 400 by 100 pixels.
        GUI.Label(new Rect(Screen.width * MatchInfoTextOffsetX, Screen.height * MatchInfoTextOffsetY, 400, 100), MatchInfoText_text, GUIstyle_Empty);
    }

    public void update_MatchText(string NewMessage)
    {
        MatchInfoText_text = NewMessage;
    }

    /// <summary>
    /// Receives the host's match settings, and runs on every peer addressed by
    /// sendGameDataToClient, including the host itself for RPCMode.All. If either the mode index or
    /// a weapon index is out of range, the method returns before any field is touched, so none of
    /// the settings are applied. When the settings are accepted, the RECEIVED_GAMEDATA flag is set
    /// and the lobby is entered if the match state says lobby.
    /// </summary>
    [RPC]
    public void syncGameData(int gameMode, int gameMap, int strtWeap, int secWeap, int gamepoints, float matchTime, int matchState,
                           string mapweaps, int playerlives, int spawndelay, int kickVoting, int mapVoting, int challenges, float lobbytime)
    {
        if (gameMode < 0 || gameMode >= MODESManagementScript.gameModeArray.Length)
        {
            return;
        }

        if (strtWeap < 0 || strtWeap >= WEAPONManagement_Script.numOfWeaps ||
            secWeap < 0 || secWeap >= WEAPONManagement_Script.numOfWeaps)
        {
            return;
        }

        // Co-op is detected purely from the mode's Type string, which must equal "Co-oP" exactly.
        if (MODESManagementScript.gameModeArray[gameMode].Type == "Co-oP")
        {
            GAME_isCOOP = true;
        }
        else
        {
            GAME_isCOOP = false;
        }
        if (GAME_isCOOP == true && Game_isBOOTCAMP == true)
        {
            // On web player builds, a co-op bootcamp session on any scene other than "Courtyard"
            // shows the alert, disconnects and returns without applying the settings.
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                string siCO = MODESManagementScript.gameMAPSArray[GAME_HostedMap].sceneName;
                if (siCO != "Courtyard")
                {
                    AlertPrompt_Create("Purchase/Use the downloadable version to access more maps.");
                    NETManagement_Script.NET_leaveServer();
                    return;
                }
            }
        }

        // The mode is applied first; the remaining values are copied into the matching local
        // fields in the order the RPC supplies them.
        currentGameMode = gameMode;
        SERVERManagement_Script.hostedGameMode = MODESManagementScript.gameModeArray[gameMode];   // what the clients' score RPCs read


        currentStartWeap = strtWeap;
        currentSecondaryWeap = secWeap;
        MATCH_pointsLimit = gamepoints;
        GAMEcurrentState = matchState;
        MATCH_MatchTime = matchTime;
        GAME_LobbyTime = lobbytime;
        MATCH_RespawnTime = spawndelay;
        MATCH_ItemsOnMap = mapweaps;
        MATCH_NumOfLives = playerlives;

        // Marks that settings arrived; the spawn manager reads this flag.
        SPAWNManagement_Script.RECEIVED_GAMEDATA = true;

        // Notifies every active GameObject. DontRequireReceiver lets objects without an
        // OnGameDataReceived method ignore the message instead of logging an error.
        GameObject[] MapItemsArr = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject item in MapItemsArr)
        {
            item.SendMessage("OnGameDataReceived", this, SendMessageOptions.DontRequireReceiver);
        }

        // Only the lobby state opens the lobby menu here, and this is also where the level counts
        // as loaded.
        if (GAMEcurrentState == GameState_Lobby)
        {
            initLobbyMenu();
            SPAWNManagement_Script.LOADED_GAMELEVEL = true;
        }
    }

    /// <summary>
    /// Sends the current match settings either to all peers (sendGLOBAL) or to the single given
    /// player. The argument order has to match syncGameData's parameter list exactly, because the
    /// RPC passes them positionally.
    /// </summary>
    public void sendGameDataToClient(NetworkPlayer Player, bool sendGLOBAL)
    {
        {
            int kVotVar = 1;

            if (kVotVar == 1)
            {
                kVotVar = 1;
            }
            else
            {
                kVotVar = 0;
            }

            int mVotVar = 1;

            // Converts the bool to 1 or 0 for the RPC's int parameter.
            if (MATCH_MapVoting)
            {
                mVotVar = 1;
            }
            else
            {
                mVotVar = 0;
            }


            if (sendGLOBAL == true)
            {
                // RPCMode.All also runs syncGameData on this machine, so the host applies its own
                // settings too.
                networkView.RPC("syncGameData", RPCMode.All, currentGameMode, GAME_HostedMap, currentStartWeap, currentSecondaryWeap, MATCH_pointsLimit, MATCH_MatchTime, GAMEcurrentState,
                                MATCH_ItemsOnMap, MATCH_NumOfLives, MATCH_RespawnTime, kVotVar, mVotVar, 0, GAME_LobbyTime);
            }
            else if (Network.connections.Length > 0)
            {

                networkView.RPC("syncGameData", Player, currentGameMode, GAME_HostedMap, currentStartWeap, currentSecondaryWeap, MATCH_pointsLimit, MATCH_MatchTime, GAMEcurrentState,
                                MATCH_ItemsOnMap, MATCH_NumOfLives, MATCH_RespawnTime, kVotVar, mVotVar, 0, GAME_LobbyTime);
            }

            // When the target is this machine itself, the flag is set directly, since no RPC may
            // reach it in the targeted case.
            if (Player == Network.player)
            {
                SPAWNManagement_Script.RECEIVED_GAMEDATA = true;
            }
        }
    }

    /// <summary>
    /// Runs once when the component starts, and the order of its steps matters: the profile is
    /// loaded before the menu and the preview character use it. A menu scene is built only when
    /// none exists and the instance is not dedicated. GAME_startFunctionRan is set before the
    /// preview character is created.
    /// </summary>
    void Start()
    {
        // Puts this object's network view into group 1, which affects how its RPCs are grouped.
        networkView.group = 1;

        DATAManagementScript.GET_profileData();

        GUIstyle_Empty.fontSize = 14;

        // Caches the display modes the monitor supports, for the graphics options.
        possibleScreenResolutions = Screen.resolutions;


        if (GAME_menuScene == null)
        {
            if (GAME_isDEDICATED == false)
            {
                initMainMenu();
            }
        }

        if (GAME_isDEDICATED == true)
        {
            // A dedicated server plays no sound, so its AudioSource component is removed.
            if (audio != null)
            {
                Destroy(audio);
            }
        }


        GAME_startFunctionRan = true;
        // Uses the first selected accessory and the first two selected colours; on a dedicated
        // server this call returns at once.
        createPreviewCharacter(GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1]);
    }

    /// <summary>
    /// Rebuilds the menu's preview character from scratch. It removes any earlier preview and the
    /// login-screen temporary character, creates the armor prefab for the given ability, colours
    /// it, and adds the accessory. It then attaches the scene's "sniperRifle" object to the model's
    /// right palm and starts the jump-then-idle animation.
    /// </summary>
    public void createPreviewCharacter(int ability, int accessory, int priColor, int secColor)
    {

        if (GAME_isDEDICATED == true)
        {
            return;
        }

        Camera.mainCamera.fieldOfView = 65;

        GameObject findTmp = GameObject.Find("loginScrn_tmpChar");
        if (findTmp != null)
        {
            Destroy(findTmp);
        }

        if (charScrn_AvatarPrevGO != null)
        {
            Destroy(charScrn_AvatarPrevGO);
        }

        charScrn_AvatarPrevGO = Instantiate(PICKUPSManagementScript.abilityArmors[ability], Vector3.zero, Quaternion.identity) as GameObject;
        // Layer 21 puts the preview and the rifle onto a layer of their own; this runs on all
        // child objects.
        charScrn_AvatarPrevGO.setLayer_all(21);
        get_PrevArmorMats(priColor, secColor);
        charScrn_AvatarPrevGO.animation.Play();

        charScrn_AvatarPrevGO.name = "carScreen_showcaseChar";


        charScrn_AvatarPrevGO.transform.position = new Vector3(0.55f, -14.4f, -13.3f);
        // Cached for later use; the lookup is by child name and gives null if "BaseModel" is
        // missing.
        charScrn_AvatarPrevMDL = charScrn_AvatarPrevGO.transform.Find("BaseModel");

        charScrn_createAccessoryPreview(accessory);

        Transform sniperrifleTransform = GameObject.Find("sniperRifle").transform;
        Transform[] allChildTransforms = charScrn_AvatarPrevGO.GetComponentsInChildren<Transform>();

        // Searches the whole hierarchy for "R_palm"; if several match, the rifle ends up on the
        // last one visited.
        foreach (Transform child in allChildTransforms)
        {

            if (child.name == "R_palm")
            {
                sniperrifleTransform.position = child.position;
                sniperrifleTransform.parent = child;
                // Zero local rotation lines the rifle up with the palm's own orientation once it
                // is parented.
                sniperrifleTransform.localRotation = Quaternion.identity;
                sniperrifleTransform.gameObject.setLayer_all(21);
            }
        }


        charScrn_AvatarPrevGO.transform.eulerAngles = new Vector3(0, 180f, 0);

        charScrn_anmJump = charScrn_AvatarPrevGO.animation["endGame_jump"];
        // Both clips are slowed down: the jump plays at half speed and the idle at 0.3 speed.
        charScrn_anmJump.speed = 0.5f;
        charScrn_anmIdle = charScrn_AvatarPrevGO.animation["endGame_idle"];
        charScrn_anmIdle.speed = 0.3f;

        // Stopping by name before restarting keeps only one animation coroutine running.
        // StopCoroutine with a string only stops coroutines that were started by the same string,
        // which is why StartCoroutine also uses the name.
        StopCoroutine("switchtoIdleAnim");
        StartCoroutine("switchtoIdleAnim");
    }

    /// <summary>
    /// Plays the jump clip, waits one frame at a time until nothing on the Animation component is
    /// playing, then loops into the idle clip. If the preview object is destroyed during the wait,
    /// the loop ends and no idle clip is started.
    /// </summary>
    IEnumerator switchtoIdleAnim()
    {
        charScrn_AvatarPrevGO.animation.Play(charScrn_anmJump.name);

        charScrn_AvatarAnim = charScrn_AvatarPrevGO.animation;
        while (charScrn_AvatarPrevGO != null && charScrn_AvatarAnim.isPlaying)
        {
            yield return null;
        }

        if (charScrn_AvatarPrevGO != null)
            charScrn_AvatarPrevGO.animation.Play(charScrn_anmIdle.name);
    }

    /// <summary>
    /// Replaces the menu backdrop with a fresh copy of menuScenePREFAB and moves the main camera to
    /// look at the preview spot. It also sets fog for the menu. Dedicated instances skip all of
    /// this.
    /// </summary>
    public void initMenuCharacterScene()
    {


        if (GAME_isDEDICATED == true)
        {
            return;
        }


        if (GAME_menuScene != null)
        {
            Destroy(GAME_menuScene);
        }

        GAME_menuScene = Instantiate(menuScenePREFAB, Vector3.zero, menuScenePREFAB.transform.rotation) as GameObject;

        Camera.mainCamera.transform.position = new Vector3(0.57f, -13.1f, -19.5f);
        Camera.mainCamera.transform.eulerAngles = new Vector3(7f, 0, 0);

        // The culling mask is a bit set of layer indices: the camera draws only the "GUIonly" and
        // "Default" layers. Layer 21, used for the preview, is rendered only if it is one of those
        // two.
        Camera.mainCamera.cullingMask = 1 << LayerMask.NameToLayer("GUIonly") | 1 << LayerMask.NameToLayer("Default");

        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Exponential;
        // With exponential fog only the density and colour take effect; the start and end
        // distances apply to linear fog.
        RenderSettings.fogDensity = 0.06F;
        RenderSettings.fogStartDistance = 0f;
        RenderSettings.fogEndDistance = 300f;
        RenderSettings.fogColor = new Color(0.56f, 0.56f, 0.56f, 1);
    }


    /// <summary>
    /// Returns to the main menu: it closes any open network session, clears the co-op and bootcamp
    /// flags, reloads the profile, clears the chat and kill messages, and then rebuilds the menu
    /// scene.
    /// </summary>
    void initMainMenu()
    {
        if (Network.peerType != NetworkPeerType.Disconnected)
        {
            NETManagement_Script.NET_closeServer();
        }

        Game_isBOOTCAMP = false;
        GAME_isCOOP = false;

        DATAManagementScript.GET_profileData();

        MESSAGEManagementScript.chatEntries.Clear();
        MESSAGEManagementScript.killMsgsEntries.Clear();

        initMenuCharacterScene();
    }




    /// <summary>
    /// Draws the small control window of a dedicated server. While disconnected it shows the server
    /// setup fields and the start button. While running it shows the status lines on the left and a
    /// player list with kick buttons in a second column.
    /// </summary>
    void displayDedicatedServerMenu()
    {
        // Forces a 398×400 window. ScreenWidth is a field, so the resize call repeats until that
        // field reports 398.
        if (ScreenWidth != 398)
        {
            Screen.SetResolution(398, 400, false);
        }
        GUIstyle_Empty.fontSize = 13;
        GUIstyle_Sub.fontSize = 13;
        int localYspace = 5;
        // Each row is 15 pixels high; each widget is one pixel shorter, which leaves a gap between
        // rows.
        int ysize = 15;

        if (Network.peerType == NetworkPeerType.Disconnected)
        {

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Server name", GUIstyle_Empty);
            // TextField allows at most 30 characters.
            NETManagement_Script.NET_ServerName = GUI.TextField(new Rect(100, localYspace, 200, ysize), NETManagement_Script.NET_ServerName, 30, GUIstyle_Sub);

            // Commas become periods and spaces are removed, so "My, Server" becomes "My.Server".
            NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(",", ".");
            NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(" ", "");

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Password", GUIstyle_Empty);
            // Masked with '*' and limited to 10 characters; spaces are removed afterwards.
            NET_ServerPassword = GUI.PasswordField(new Rect(100, localYspace, 200, ysize), NET_ServerPassword, "*"[0], 10, GUIstyle_Sub);

            NET_ServerPassword = NET_ServerPassword.Replace(" ", "");

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Starting map", GUIstyle_Empty);
            if (GUI.Button(new Rect(100, localYspace, 200, ysize - 1), "" + MODESManagementScript.gameMAPSArray[GAME_HostedMap].name, GUIstyle_Sub))
            {
                // Each click advances the map index and wraps to 0 after the last map.
                GAME_HostedMap += 1;

                if (GAME_HostedMap >= MODESManagementScript.gameMAPSArray.Length)
                {
                    GAME_HostedMap = 0;
                }
            }

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Starting mode", GUIstyle_Empty);
            if (GUI.Button(new Rect(100, localYspace, 200, ysize - 1), "" + MODESManagementScript.gameModeArray[currentGameMode].name, GUIstyle_Sub))
            {
                // Cycles through every entry of gameModeArray, including variants, wrapping to 0.
                currentGameMode += 1;

                if (currentGameMode >= MODESManagementScript.gameModeArray.Length)
                {
                    currentGameMode = 0;
                }
            }

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Map voting", GUIstyle_Empty);
            if (GUI.Button(new Rect(100, localYspace, 100, ysize - 1), "" + MATCH_MapVoting, GUIstyle_Sub))
            {
                cycleMapVoting();
            }

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Mode voting", GUIstyle_Empty);
            if (GUI.Button(new Rect(100, localYspace, 100, ysize - 1), "" + MATCH_ModeVoting, GUIstyle_Sub))
            {
                cycleModeVoting();
            }


            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Weapon voting", GUIstyle_Empty);
            if (GUI.Button(new Rect(100, localYspace, 100, ysize - 1), "" + MATCH_WeaponsVoting, GUIstyle_Sub))
            {
                cycleWeaponsVoting();
            }

            localYspace += ysize;

            if (GUI.Button(new Rect(5, localYspace, 195, ysize - 1), "START DEDICATED SERVER", GUIstyle_Sub))
            {
                NETManagement_Script.NET_startDedicatedServer();
            }
        }
        else if (Network.peerType != NetworkPeerType.Disconnected)
        {

            if (GUI.Button(new Rect(5, localYspace, 190, ysize - 1), "STOP DEDICATED SERVER", GUIstyle_Sub))
            {
                NETManagement_Script.NET_closeServer();
            }

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "IP Address", GUIstyle_Empty);
            // Shows the proxy address and port from Unity's legacy Network class.
            GUI.Label(new Rect(100, localYspace, 100, ysize - 1), "" + Network.proxyIP + ":" + Network.proxyPort, GUIstyle_Empty);

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Server uptime", GUIstyle_Empty);
            // Network.time is seconds since the network session started, shown through FormatTime.
            GUI.Label(new Rect(100, localYspace, 100, ysize - 1), "" + FormatTime((float)Network.time), GUIstyle_Empty);

            localYspace += ysize;

            GUI.Label(new Rect(5, localYspace, 100, ysize - 1), "Player count", GUIstyle_Empty);
            GUI.Label(new Rect(100, localYspace, 100, ysize - 1), "" + Network.connections.Length, GUIstyle_Empty);

            localYspace += ysize;

            // Returns to the top for the second column, which starts at x = 200.
            localYspace = 5;

            GUI.Label(new Rect(200, localYspace, 190, ysize - 1), "PLAYER LIST", GUIstyle_Sub);
            foreach (PlayerData player in NETManagement_Script.playerList)
            {
                localYspace += ysize;

                GUI.Label(new Rect(200, localYspace, 190, ysize - 1), player.playerName, GUIstyle_Empty);

                if (GUI.Button(new Rect(300, localYspace, 50, ysize - 1), "KICK", GUIstyle_Sub))
                {
                    // Kicks by the NetworkPlayer stored in the list entry.
                    NETManagement_Script.SERVER_KickPlayer(player.player);
                }
            }
        }

    }


    /// <summary>
    /// Format . Returns formated (more readable for peaple) string of time, acquired from float.
    /// </summary>
    /// <param name='fTime'>
    /// f time.
    /// </param>
    public string FormatTime(float fTime)
    {
        // Only minutes and seconds reach the output; the hours and milliseconds arguments are
        // never referenced by the format string. For example, 3725 seconds is 1 h 2 min 5 s, which
        // gives "02:05".
        TimeSpan ts1 = TimeSpan.FromSeconds(fTime);

        string sTime = string.Format("{1:D2}:{2:D2}", ts1.Hours, ts1.Minutes, ts1.Seconds, ts1.Milliseconds);

        return sTime;
    }

    /// <summary>
    /// Opens the stats screen in its own-player mode and requests the local player's card by ID.
    /// ITEMS_Processed is cleared so the item data gets processed again once the card arrives.
    /// </summary>
    public void getMyPlayerCard()
    {
        stats_screen_Init(true);
        selectedPlayerCardID = NETManagement_Script.localPlayerDataEntry.playerID;
        NETManagement_Script.GAME_RequestPlayerCard(selectedPlayerCardID);

        DATAManagementScript.ITEMS_Processed = false;
    }

    /// <summary>
    /// The level is set up before the dedicated server starts.
    /// </summary>
    void initializeDedicatedMode()
    {
        DedicatedLevelSetup();
        NETManagement_Script.NET_startDedicatedServer();
    }

    /// <summary>
    /// Wipes the stored data, then writes both the player data and the game options back, so the
    /// reset is saved to disk. It then reloads the profile and switches to menu 2 while the
    /// confirmation prompt is shown.
    /// </summary>
    void pref_ClearPlayerData()
    {
        DATAManagementScript.ClearAll();
        DATAManagementScript.save_PlayerData();
        DATAManagementScript.saveGameOptions();
        QuestionPrompt_Create("", "Data reset", "Your data has been reset.\n");

        DATAManagementScript.GET_profileData();
        currentGameMenu = 2;
    }

    /// <summary>
    /// Switches to windowed mode unless the player has already changed the window mode themselves.
    /// </summary>
    public void setWebPlayerDefaults()
    {
        if (gfxOptTmp_WinModeChanged == false)
        {
            Screen.fullScreen = false;
            gfxOptStr_WinModeState = "Window";
        }
    }

    /// <summary>
    /// Reads the process arguments and turns on dedicated mode when the first argument after the
    /// executable is exactly "-dSV".
    /// </summary>
    void getCommandLines()
    {
        GAME_commandLineArgs = null;
        GAME_commandLineArgs = System.Environment.GetCommandLineArgs();

        // Index 0 holds the executable path, so user arguments start at index 1; the length check
        // avoids reading past the end when no arguments were given.
        if (GAME_commandLineArgs.Length > 1)
        {
            if (GAME_commandLineArgs[1] == "-dSV")
            {
                GAME_isDEDICATED = true;
            }
        }

    }

}
