/*
 * Draws the end-of-match stats panel for the player whose playerID equals selectedPlayerCardID,
 * using Unity's immediate-mode GUI, so it is meant to run on every GUI pass and rebuild the whole
 * panel each time. Timers kept in shared fields across passes drive the animations: statsPosX
 * slides the panel, stats_popin_rate reveals medals and triggers automatic paging, and
 * STATS_popInTime makes rows appear one after another. stats_index picks one of three pages:
 * medals, level with match figures, or found items. autopage_switch and the timer decide when
 * pages advance on their own and when the BACK/NEXT buttons show. The lobby button and the items
 * page choose between requesting item processing, asking to force a sale, or closing the screen.
 */
using UnityEngine;



public partial class _globalGameSetup
	: MonoBehaviour {

    /// <summary>
    /// Keeps the fractional part of the experience count-up between frames. At 250 frames per
    /// second one frame adds 0.004 * 200 = 0.8, which truncates to a step of 0, so the remainder
    /// carries over until it reaches a whole point.
    /// </summary>
    private float stats_ExpCountCarry;

    /// <summary>
    /// Draws one frame of the panel and advances its timers. It reads the selected player's data,
    /// the local DATAManagementScript values and the bootcamp state.
    /// </summary>
    private void displayMatchStatsScreen() {
        // Scans playerList once and keeps the first entry whose playerID matches the selected
        // card; later duplicates are ignored.
        PlayerData player = null;
        foreach (PlayerData p in NETManagement_Script.playerList) {
            if (p.playerID == selectedPlayerCardID) {
                player = p;
                break;
            }
        }
        // When no listed player matches (for example because the selected player left), the screen
        // is closed and nothing is drawn this frame.
        if (player == null){
        	stats_screen_close();
            return;
        }
        // While displayCampStats is set, GUI input is forced on, so the buttons below accept
        // clicks even if an earlier pass left GUI.enabled false.
        if (displayCampStats)
        {
            GUI.enabled = true;
        }

        // The timer wraps to 0 once it has passed 1. Because the reset comes before the increment,
        // the value stays above 1 for exactly one frame, and the page code below uses that frame
        // as a periodic tick.
        if (stats_popin_rate > 1)
        {
            stats_popin_rate = 0;
        }
        // Before auto-paging starts, a tick comes about once per second. After that the rate is
        // 0.3 per second, so a tick comes about every 3.3 seconds.
        if (autopage_switch == 0)
        {
            stats_popin_rate += Time.deltaTime;
        }
        else
        {
            stats_popin_rate += Time.deltaTime * .3f;
        }

        // The panel slides at 4000 pixels per second. If it reaches the right target, it wraps to
        // the left edge and slides back to the centre; if it reaches the left target, it wraps to
        // the right. The +1 and -1 matter because the second check runs in the same frame: a
        // position set exactly to statsTargetPosLeft would be caught by it and thrown straight
        // back to the right.
        statsPosX = Mathf.MoveTowards(statsPosX, statsTargetPos, Time.deltaTime * 4000);
        if (statsPosX == statsTargetPosRight)
        {
            statsTargetPos = statsTargetPosCenter;
            statsPosX = statsTargetPosLeft + 1;
        }
        if (statsPosX == statsTargetPosLeft)
        {
            statsTargetPos = statsTargetPosCenter;
            statsPosX = statsTargetPosRight - 1;
        }

        int temp_fontsize = GUIstyle_Empty.fontSize;
        GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
        GUIstyle_Empty.alignment = TextAnchor.UpperLeft;

        // Grows by 2 per second, so each whole-number threshold checked below (1 to 10) is reached
        // half a second after the one before it, and rows appear in sequence.
        STATS_popInTime += Time.deltaTime * 2;

        // The panel's top edge is at 72% of the screen height. Since the panel is .28 of the
        // height tall, it ends at the bottom of the screen.
        float pagebutton_ypos = ScreenHeight - ScreenHeight * .28f;

        GUIstyle_Main.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
        // The local player's panel allows paging up to index 2, the items page, which shows this
        // client's own found items. Other players stop at index 1. In both cases paging buttons
        // appear only after autopage_switch exceeds 2.
        if (player.playerID.isMine)
        {
            GUIstyle_Main.alignment = TextAnchor.LowerLeft;
            // The buttons sit in a strip .05 of the screen height tall that ends exactly at the
            // panel's top edge. BACK is at the panel's left edge and NEXT is at its right edge.
            if (stats_index > 0 && autopage_switch > 2)
                if (GUI.Button(new Rect(statsPosX, pagebutton_ypos - ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .05f), "< BACK", GUIstyle_Main))
                    statspage_backward();

            GUIstyle_Main.alignment = TextAnchor.LowerRight;
            if (stats_index < 2 && autopage_switch > 2)
                if (GUI.Button(new Rect(statsPosX + StatsBGWidth - ScreenHeight * .2f, pagebutton_ypos - ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .05f), "NEXT >", GUIstyle_Main))
                    statspage_forward();
        }
        else
        {
            GUIstyle_Main.alignment = TextAnchor.LowerLeft;
            if (stats_index > 0 && autopage_switch > 2)
                if (GUI.Button(new Rect(statsPosX, pagebutton_ypos - ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .05f), "< BACK", GUIstyle_Main))
                    statspage_backward();

            GUIstyle_Main.alignment = TextAnchor.LowerRight;
            if (stats_index < 1 && autopage_switch > 2)
                if (GUI.Button(new Rect(statsPosX + StatsBGWidth - ScreenHeight * .2f, pagebutton_ypos - ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .05f), "NEXT >", GUIstyle_Main))
                    statspage_forward();
        }

        // The experience bar is a thin strip .24 of the screen height below the panel top and .018
        // of it tall. The level labels on page 1 are placed relative to this rect.
        Rect statsLvlRect = new Rect(statsPosX + ScreenHeight * .28f, pagebutton_ypos + ScreenHeight * .24f, ScreenHeight * .78f, ScreenHeight * .018f);

        // Drawn after the paging buttons. Those buttons lie wholly above the panel, so the
        // background does not cover them.
        GUI.DrawTexture(new Rect(statsPosX, pagebutton_ypos, StatsBGWidth, ScreenHeight * .28f), tex_statsbg, ScaleMode.StretchToFill, true, 1f);

        GUIstyle_Main.fontSize = Mathf.FloorToInt(.04f * ScreenHeight);
        GUIstyle_Main.alignment = TextAnchor.UpperCenter;
        // The button is centred at the top of the screen: x = 0.5W - 0.1W with width 0.2W. Its
        // label changes for bootcamp games.
        string btnLbl = "GO TO LOBBY";
        if (Game_isBOOTCAMP)
            btnLbl = "GO TO MENU";
        if (GUI.Button(new Rect(ScreenWidth * .5f - ScreenWidth * .2f * .5f, 0, ScreenWidth * .2f, ScreenHeight * .06f), btnLbl, GUIstyle_Main))
            if (NETManagement_Script.playerTag != "lazy"){
                // With no found items, each click sends a processing request with true. The screen
                // closes only once ITEMS_Processed is set, so the first click may send the request
                // and leave the screen open until a later click. Unclaimed items instead raise a
                // prompt that names stats_screen_requestSale as its callback.
                if (DATAManagementScript.ITEMS_Processed || DATAManagementScript.itemsGainedEntries.Count == 0){
                    if (DATAManagementScript.itemsGainedEntries.Count == 0){
                        NETManagement_Script.client_RequestAccomplishmentProcessing(SPAWNManagement_Script.initialPlayerViewID.owner, true);
                    }
                    if (DATAManagementScript.ITEMS_Processed){
                        stats_screen_close();
                    }
                }else{
                    QuestionPrompt_Create("stats_screen_requestSale", "Force sell?", "You have not claimed or sold your found Items. Click 'OK' to sell them, this will not unlock any found pieces");
                }
            }else{
                stats_screen_close();
            }


        // The style is set up here for the promotion banner. The page code below sets its size and
        // alignment again before each use.
        GUIstyle_Empty.fontStyle = FontStyle.Bold;
        GUIstyle_Empty.fontSize = Mathf.FloorToInt(.045f * ScreenHeight);
        GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;

        // The banner shows only for the local player after the level-up branch in page 1 sets
        // stats_RepIncreased. Its width grows at 500 pixels per second toward 35% of the screen
        // width and stays centred, so the text widens out from the middle.
        if (player.playerID.isMine && stats_RepIncreased)
        {
            stats_LvlMsgSlidePerc = (int)Mathf.MoveTowards(stats_LvlMsgSlidePerc, ScreenWidth * .35f, Time.deltaTime * 500);
            GUI.Label(new Rect(ScreenWidth * .5f - stats_LvlMsgSlidePerc * .5f, ScreenHeight * .09f, stats_LvlMsgSlidePerc, ScreenHeight * .1f), "YOU GOT PROMOTED!", GUIstyle_Empty);
            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
            GUI.Label(new Rect(ScreenWidth * .5f - stats_LvlMsgSlidePerc * .5f, ScreenHeight * .12f, stats_LvlMsgSlidePerc, ScreenHeight * .1f), "Your rep is now " + DATAManagementScript.dat_REPUTATION, GUIstyle_Empty);
        }

        GUIstyle_Main.alignment = TextAnchor.UpperLeft;
        GUIstyle_Main.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);

        GUIstyle_Empty.alignment = TextAnchor.UpperLeft;

        // Vertical offsets are kept as fractions of the screen height. Each text row adds .03, so
        // rows on the left start at .06, .09 and .12 below the panel top.
        float statYincriment = .06f;
        // Page 0 shows the medals this player earned during the match.
        if (stats_index == 0)
        {
            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
            GUI.Label(new Rect(statsPosX + ScreenHeight * .01f, pagebutton_ypos + ScreenHeight * .01f, 300, 100), "MEDALS EARNED", GUIstyle_Empty);
            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);

            // The medal strip is inset .02 of the screen height on each side and is .16 of it tall
            // (.28 - .12).
            Rect medalViewRect = new Rect(statsPosX + ScreenHeight * .02f, pagebutton_ypos + ScreenHeight * .06f, StatsBGWidth - ScreenHeight * .04f, ScreenHeight * .28f - ScreenHeight * .12f);
            medalViewRect.belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
            float itemHeight = medalViewRect.height;

            // Each medal cell is a square the height of the strip, so medals are laid out in a
            // single horizontal row.
            Rect itemRect = new Rect(0, 0, medalViewRect.height, medalViewRect.height);

            int medalListCount = 0;
            int iteratorCount = 0;

            int dispLen = player.medalsAwardedEntries.Count;
            // The scroll position is driven by the reveal code below, not only by the user.
            medalList_scrollPosition = GUI.BeginScrollView(medalViewRect, medalList_scrollPosition, new Rect(0, 0, dispLen, 0), false, false);

            // On each timer tick one more medal is revealed. From the eighth medal on, the view
            // scrolls one cell to the right so the newest medal stays in view. Once all medals are
            // shown, one tick moves autopage_switch from 0 to 1 (which slows the timer), and the
            // next tick calls statspage_forward. With 3 medals: ticks 1 to 3 reveal them, tick 4
            // sets autopage_switch to 1, and about 3.3 seconds later tick 5 pages forward. With no
            // medals, the first tick already sets it to 1.
            if (stats_popin_rate > 1)
            {
                if (medalList_popinCount < dispLen)
                {
                    medalList_popinCount += 1;
                    if (medalList_popinCount > 7)
                    {
                        medalList_scrollPosition.x += itemRect.width;
                    }
                }
                else
                {
                    if (autopage_switch == 1)
                    {
                        statspage_forward();
                    }
                    if (autopage_switch < 1)
                    {
                        autopage_switch++;
                    }
                }
            }

            // Only the first medalList_popinCount entries are drawn. iteratorCount is both the
            // reveal counter and the cell index, so cell n starts at n times the cell width.
            foreach (CS_ReceivedMedal medalAward in player.medalsAwardedEntries)
            {
                if (iteratorCount < medalList_popinCount)
                {
                    itemRect.x = itemRect.width * iteratorCount;
                    // Outside bootcamp the award type indexes the game message icons directly. In
                    // bootcamp the index is bounds-checked against BC_Medal_IconImages; an
                    // out-of-range type draws no icon but still gets its name and count labels.
                    if (!Game_isBOOTCAMP)
                    {
                        // The icon fills the top 80% of the cell and is inset by 10% of the cell
                        // height from the left.
                        GUI.DrawTexture(new Rect(itemRect.x + itemRect.height * .1f, itemRect.y, itemRect.width * .8f, itemRect.height * .8f), MESSAGEManagementScript.gameMessageIconImages[medalAward.awardType], ScaleMode.StretchToFill, true, 1);
                    }
                    else
                    {
                        if (medalAward.awardType < BCMScript.BC_Medal_IconImages.Length)
                        {
                            GUI.DrawTexture(new Rect(itemRect.x + itemRect.height * .1f, itemRect.y, itemRect.width * .8f, itemRect.height * .8f), BCMScript.BC_Medal_IconImages[medalAward.awardType], ScaleMode.StretchToFill, true, 1);
                        }
                    }

                    GUIstyle_Empty.alignment = TextAnchor.LowerCenter;
                    // The name sits at the bottom centre of the icon area and the count at its
                    // middle right, both at .017 of the screen height.
                    ScriptExtensions.customLabel(new Rect(itemRect.x, itemRect.y, itemRect.width, itemRect.height * .8f), medalAward.awardName, Mathf.FloorToInt(.017f * ScreenHeight), GUIstyle_Empty);

                    GUIstyle_Empty.alignment = TextAnchor.MiddleRight;
                    ScriptExtensions.customLabel(new Rect(itemRect.x, itemRect.y, itemRect.width, itemRect.height * .8f), "x" + medalAward.awardCount, Mathf.FloorToInt(.017f * ScreenHeight), GUIstyle_Empty);

                    iteratorCount += 1;
                }
            }
            GUI.EndScrollView();
        }
        else if (stats_index == 1)
        {
            // This latches on the first tick after page 1 opens. The experience count-up therefore
            // starts after a delay, and then keeps running on every frame.
            if (stats_popin_rate > 1)
            {
                stats_LvlBarReady = true;
            }

            if (stats_LvlBarReady)
            {
                // The count-up advances 200 points per second in whole steps. Its target is
                // dat_EXPERIENCE + .1, so the final step lands on a fraction that the int cast
                // truncates to exactly dat_EXPERIENCE. Example: tmp 995, target 1000, step 7 gives
                // 1000.1, which becomes 1000, and the equality test below can then succeed.
                stats_ExpCountCarry += Time.deltaTime * 200;
                int expStep = (int)stats_ExpCountCarry;
                stats_ExpCountCarry -= expStep;
                tmp_EXPERIENCE = (int)Mathf.MoveTowards(tmp_EXPERIENCE, DATAManagementScript.dat_EXPERIENCE + .1f, expStep);
            }
            // The page advances automatically only when the count-up has finished, a timer tick
            // occurs, and autopage_switch is 2.
            if (tmp_EXPERIENCE == DATAManagementScript.dat_EXPERIENCE && stats_popin_rate > 1 && autopage_switch == 2)
            {
                statspage_forward();
            }

            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
            GUI.Label(new Rect(statsPosX + ScreenHeight * .01f, pagebutton_ypos + ScreenHeight * .01f, 300, 100), player.playerName, GUIstyle_Empty);

            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.025f * ScreenHeight);

            // The match rows appear at STATS_popInTime 1, 2 and 3, that is every half second.
            // Their backgrounds alternate dark and light tints, and their values sit at .46 of the
            // screen height from the panel edge.
            if (!Game_isBOOTCAMP)
            {
                if (STATS_popInTime > 1)
                {
                    new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .03f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                    GUI.Label(new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "Most killed:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .46f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), player.playerPrey, GUIstyle_Empty);
                    statYincriment += .03f;
                }
                if (STATS_popInTime > 2)
                {
                    new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .03f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                    GUI.Label(new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "Most killed by:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .46f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), player.playerPredator, GUIstyle_Empty);
                    statYincriment += .03f;
                }
                if (STATS_popInTime > 3)
                {
                    new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .03f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                    GUI.Label(new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "Fav weapon:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .46f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), player.favWeap, GUIstyle_Empty);
                    statYincriment += .03f;
                }
            }
            else
            {
                // Bootcamp rows are not timed. Each is drawn only while its flag is false, and the
                // completion-bonus row does not advance statYincriment.
                if(!BOOTCAMP_Completed){
                        new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .3f, ScreenHeight * .03f)
                            .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                        GUI.Label(new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "Completion Time:", GUIstyle_Empty);
                        GUI.Label(new Rect(statsPosX + ScreenHeight * .5f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), FormatTime(MATCH_MatchTime), GUIstyle_Empty);
                        statYincriment += .03f;
                }
                if(!BOOTCAMP_NoDeath){
                        new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .3f, ScreenHeight * .03f)
                            .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                        GUI.Label(new Rect(statsLvlRect.x, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "Completion bonus:", GUIstyle_Empty);
                        GUI.Label(new Rect(statsPosX + ScreenHeight * .5f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 100), "" + BCMScript.BC_Bonus, GUIstyle_Empty);
                }
            }


            // The local player's bar animates. Reaching level R takes REP_multiplier * R²
            // experience. The bar covers the span from M(R-1)² to M R², and that span is M(2R-1)
            // wide. Example: M = 100 and R = 3 give a start of 400, a target of 900 and a span of
            // 500, so a count of 650 fills half the bar.
            if (player.playerID.isMine)
            {
                float LevelMultiplier = DATAManagementScript.REP_multiplier;
                float nextRepTarget = LevelMultiplier * DATAManagementScript.dat_REPUTATION * DATAManagementScript.dat_REPUTATION;

                GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x, statsLvlRect.y - statsLvlRect.height * 2, statsLvlRect.width, statsLvlRect.height * 2), "level", Mathf.FloorToInt(.02f * ScreenHeight), Color.white, GUIstyle_Empty);

                GUIstyle_Empty.alignment = TextAnchor.LowerLeft;
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x + statsLvlRect.width * .065f, statsLvlRect.y - statsLvlRect.height * 1.5f, statsLvlRect.width, statsLvlRect.height * 2), "" + DATAManagementScript.dat_REPUTATION, Mathf.FloorToInt(.04f * ScreenHeight), Color.green, GUIstyle_Empty);

                float nextExpBeginning = (LevelMultiplier * (DATAManagementScript.dat_REPUTATION - 1) * (DATAManagementScript.dat_REPUTATION - 1));

                float tmpPerc = (tmp_EXPERIENCE - nextExpBeginning) / ((DATAManagementScript.dat_REPUTATION + (DATAManagementScript.dat_REPUTATION - 1)) * LevelMultiplier);
                // This is the experience held before this match (dat_EXPERIENCE minus gainedEXP),
                // shown as a fraction of the same span.
                float progressPerc = ((DATAManagementScript.dat_EXPERIENCE - gainedEXP) - nextExpBeginning) / ((DATAManagementScript.dat_REPUTATION + (DATAManagementScript.dat_REPUTATION - 1)) * LevelMultiplier);

                new Rect(statsLvlRect.x, statsLvlRect.y, statsLvlRect.width, statsLvlRect.height)
                    .belnetecGuiBox(tex_pixelWhite, new Color(.5f, .5f, .5f, .5f));
                // Drawing order matters here. The green bar (the animated count) is drawn first,
                // and the white bar for the pre-match progress is drawn over it, so only the newly
                // gained part shows green. The green bar is skipped when both fractions are equal.
                if (tmpPerc != progressPerc)
                {
                    new Rect(statsLvlRect.x, statsLvlRect.y, tmpPerc * statsLvlRect.width, statsLvlRect.height)
                        .belnetecGuiBox(tex_pixelWhite, Color.green);
                }
                new Rect(statsLvlRect.x, statsLvlRect.y, progressPerc * statsLvlRect.width, statsLvlRect.height)
                    .belnetecGuiBox(tex_pixelWhite, Color.white);

                // When the count reaches the level target, gainedEXP is cleared so the white bar
                // is measured from the full total, the promotion banner is armed with zero width,
                // and doLevelUp is called. The check runs every frame, so it fires again on any
                // frame where the count still meets the target computed from dat_REPUTATION.
                if (tmp_EXPERIENCE >= nextRepTarget)
                {
                    gainedEXP = 0f;
                    stats_RepIncreased = true;
                    stats_LvlMsgSlidePerc = 0;
                    DATAManagementScript.doLevelUp();
                }

                GUIstyle_Empty.alignment = TextAnchor.UpperCenter;
                GUIstyle_Empty.fontSize = Mathf.FloorToInt(.018f * ScreenHeight);

                // Shows the animated count against the level target, centred on the bar in a box
                // .3 of the screen height wide.
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x + statsLvlRect.width / 2 - ScreenHeight * .3f / 2, statsLvlRect.y, ScreenHeight * .3f, 100), "" + tmp_EXPERIENCE + "/" + nextRepTarget, GUIstyle_Empty);
                GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
                GUIstyle_Empty.fontSize = Mathf.FloorToInt(.025f * ScreenHeight);
            }
            else
            {
                // Other players get a static bar. Their level is derived from experience as
                // floor(sqrt(exp / M)) + 1. Example: M = 100 and exp = 650 give sqrt(6.5) ≈ 2.55,
                // so level 3, last target 400, next target 900, and progress (650.1 - 400) / 500 ≈
                // .5.
                float LevelMultiplier = DATAManagementScript.REP_multiplier;
                float Playerreputation = (int)Mathf.Sqrt((float)player.dat_EXPERIENCE / LevelMultiplier) + 1;
                float nextRepTarget = LevelMultiplier * Playerreputation * Playerreputation;

                float ProgressExperience = player.dat_EXPERIENCE + .1f;
                float LAST_EXP_TARGET = LevelMultiplier * ((Playerreputation - 1) * (Playerreputation - 1));
                float progressPerc = (ProgressExperience - LAST_EXP_TARGET) / ((Playerreputation + (Playerreputation - 1)) * LevelMultiplier);

                GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x, statsLvlRect.y - statsLvlRect.height * 2, statsLvlRect.width, statsLvlRect.height * 2), "level", Mathf.FloorToInt(.02f * ScreenHeight), Color.white, GUIstyle_Empty);

                GUIstyle_Empty.alignment = TextAnchor.LowerLeft;
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x + statsLvlRect.width * .065f, statsLvlRect.y - statsLvlRect.height * 1.5f, statsLvlRect.width, statsLvlRect.height * 2), "" + Playerreputation, Mathf.FloorToInt(.04f * ScreenHeight), Color.green, GUIstyle_Empty);

                new Rect(statsLvlRect.x, statsLvlRect.y, statsLvlRect.width, statsLvlRect.height)
                    .belnetecGuiBox(tex_pixelWhite, new Color(.5f, .5f, .5f, .5f));
                new Rect(statsLvlRect.x, statsLvlRect.y, progressPerc * statsLvlRect.width, statsLvlRect.height)
                    .belnetecGuiBox(tex_pixelWhite, Color.white);

                GUIstyle_Empty.alignment = TextAnchor.UpperCenter;
                GUIstyle_Empty.fontSize = Mathf.FloorToInt(.018f * ScreenHeight);
                ScriptExtensions.customLabel(new Rect(statsLvlRect.x + statsLvlRect.width / 2 - ScreenHeight * .3f / 2, statsLvlRect.y, ScreenHeight * .3f, 100), "" + player.dat_EXPERIENCE + "/" + nextRepTarget, GUIstyle_Empty);
                GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
                GUIstyle_Empty.fontSize = Mathf.FloorToInt(.025f * ScreenHeight);

            }

            // K/D defaults to 1 when there are no deaths, which avoids dividing by zero. Otherwise
            // it is kills divided by deaths passed through roundToDecimal with 2; for example, 7
            // kills and 3 deaths give 2.333.
            KD_ratio = 1;
            if (player.playerDeaths > 0)
            {
                KD_ratio = (float)player.playerKills / (float)player.playerDeaths;
                KD_ratio = ScriptExtensions.roundToDecimal(KD_ratio, 2);
            }

            // The right column starts at .04 of the screen height, and each row is .026 tall. Its
            // rows appear at STATS_popInTime 4 to 8, after the left column's three rows.
            statYincriment = .04f;
            if (!Game_isBOOTCAMP)
            {
                if (STATS_popInTime > 4)
                {
                    new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .026f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "Score:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .87f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "" + player.playerPoints, GUIstyle_Empty);
                    statYincriment += .026f;
                }
                if (STATS_popInTime > 5)
                {
                    new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .026f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "Exp Gained:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .87f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "" + player.playerBonus, GUIstyle_Empty);
                    statYincriment += .026f;
                }
                if (STATS_popInTime > 6)
                {
                    new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .026f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "Match K/D:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .87f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "" + KD_ratio, GUIstyle_Empty);
                    statYincriment += .026f;
                }
                if (STATS_popInTime > 7)
                {
                    new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .026f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "Kills:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .87f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "" + player.playerKills, GUIstyle_Empty);
                    statYincriment += .026f;
                }
                if (STATS_popInTime > 8)
                {
                    new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, ScreenHeight * .026f)
                        .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .7f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "Deaths:", GUIstyle_Empty);
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .87f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .4f, 100), "" + player.playerDeaths, GUIstyle_Empty);
                    statYincriment += .026f;
                }
            }
            else
            {
                // The bootcamp checklist uses two columns. Only the checkbox icons wait for the
                // timer thresholds 4 to 10, except the first label, which waits as well. The first
                // column reads perfection slots 0, 1 and 6; the second reads 2, 3, 4 and 5.
                statYincriment = .04f;
                // The checkbox is a square .026 of the screen height across. It moves down by one
                // row height after each entry, keeping pace with statYincriment.
                Rect BC_icon = new Rect(statsPosX + ScreenHeight * .795f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .026f, ScreenHeight * .026f);
                new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .53f, ScreenHeight * .026f)
                    .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                if (STATS_popInTime > 4)
                {
                    GUI.Label(new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Sprint Perfection:", GUIstyle_Empty);
                    if (BCMScript.savedBC_perfections[0])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                GUI.Label(new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Jump Perfection:", GUIstyle_Empty);
                new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .53f, ScreenHeight * .026f)
                    .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                if (STATS_popInTime > 5)
                {
                    if (BCMScript.savedBC_perfections[1])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                GUI.Label(new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Frag Perfection:", GUIstyle_Empty);
                new Rect(statsPosX + ScreenHeight * .585f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .53f, ScreenHeight * .026f)
                    .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .1f));
                if (STATS_popInTime > 6)
                {
                    if (BCMScript.savedBC_perfections[6])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                // -- SECOND COLUMN --
                statYincriment = .04f;
                // For the second column the row offset is reset and the icon moves to 1.08 of the
                // screen height, with labels at .845. Only the last row of this column gets a
                // background strip.
                BC_icon = new Rect(statsPosX + ScreenHeight * 1.08f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .026f, ScreenHeight * .026f);

                GUI.Label(new Rect(statsPosX + ScreenHeight * .845f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Camo Perfection:", GUIstyle_Empty);
                if (STATS_popInTime > 7)
                {
                    if (BCMScript.savedBC_perfections[2])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                GUI.Label(new Rect(statsPosX + ScreenHeight * .845f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Armor Perfection:", GUIstyle_Empty);
                if (STATS_popInTime > 8)
                {
                    if (BCMScript.savedBC_perfections[3])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                GUI.Label(new Rect(statsPosX + ScreenHeight * .845f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Speed Perfection:", GUIstyle_Empty);
                if (STATS_popInTime > 9)
                {
                    if (BCMScript.savedBC_perfections[4])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;

                GUI.Label(new Rect(statsPosX + ScreenHeight * .845f, pagebutton_ypos + ScreenHeight * statYincriment, 300, 32), "Aegis Perfection:", GUIstyle_Empty);
                new Rect(statsPosX + ScreenHeight * .845f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .28f, ScreenHeight * .026f)
                    .belnetecGuiBox(tex_pixelWhite, new Color(1, 1, 1, .1f));
                if (STATS_popInTime > 10)
                {
                    if (BCMScript.savedBC_perfections[5])
                        GUI.DrawTexture(BC_icon, tex_CheckboxOn, ScaleMode.StretchToFill, true);
                    else
                        GUI.DrawTexture(BC_icon, tex_CheckboxOff, ScaleMode.StretchToFill, true);
                }
                statYincriment += .026f;
                BC_icon.y += ScreenHeight * .026f;
            }

            // The player emblem is built from two layered textures: the background tinted by the
            // primary colour and the foreground by the secondary colour, each selected by index.
            // GUI.color is then set back to white so later draws are not tinted.
            GUI.color = GAME_playerColorArr[player.colorPrimary];
            GUI.DrawTexture(new Rect(statsPosX, pagebutton_ypos + ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .2f), GAME_IconsBackGrnd[player.iconBackground], ScaleMode.StretchToFill, true, 1);
            GUI.color = GAME_playerColorArr[player.colorSecondary];
            GUI.DrawTexture(new Rect(statsPosX, pagebutton_ypos + ScreenHeight * .05f, ScreenHeight * .2f, ScreenHeight * .2f), GAME_IconsForeGrnd[player.iconForeground], ScaleMode.StretchToFill, true, 1);

            GUI.color = Color.white;
            GUIstyle_Empty.fontStyle = FontStyle.Bold;
        }
        else if (stats_index == 2)
        {
            // Page 2 lists the items found this match. It is reachable only from the local
            // player's panel.
            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.03f * ScreenHeight);
            GUI.Label(new Rect(statsPosX + ScreenHeight * .01f, pagebutton_ypos + ScreenHeight * .01f, 300, 100), "ITEMS FOUND", GUIstyle_Empty);

            GUIstyle_Empty.fontSize = Mathf.FloorToInt(.025f * ScreenHeight);

            statYincriment = .06f;
            // The total value row sits in the right half of the panel, with a green tint.
            new Rect(statsPosX + StatsBGWidth/2 + ScreenHeight * .06f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .445f, ScreenHeight * .026f)
                .belnetecGuiBox(tex_pixelWhite, new Color(0, 1, 0, .1f));
            GUI.Label(new Rect(statsPosX + StatsBGWidth/2 + ScreenHeight * .06f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .445f, 100), "TOTAL VALUE:", GUIstyle_Empty);
            GUI.Label(new Rect(statsPosX + StatsBGWidth/2 + ScreenHeight * .28f, pagebutton_ypos + ScreenHeight * statYincriment, ScreenHeight * .445f, 100), "" +  DATAManagementScript.ITEMS_Value + " R", GUIstyle_Empty);

            statYincriment += .026f;



            string _label_claim = "This will unlock any new items";
            string _label_sell = "Break all found items into resources.";

            // A player tagged "lazy" gets GUI input turned off and register hints as tooltips. The
            // claim and sell buttons appear only when unprocessed items exist.
            if (NETManagement_Script.playerTag == "lazy")
            {
                GUI.enabled = false;
                _label_claim = "Register to access the features";
                _label_sell = "Register to access the features";
            }else if (!DATAManagementScript.ITEMS_Processed && DATAManagementScript.itemsGainedEntries.Count > 0)
            {
                GUIstyle_Main.alignment = TextAnchor.LowerLeft;
                if (GUI.Button(new Rect(statsPosX + StatsBGWidth/2 + ScreenHeight * .06f, ScreenHeight - ScreenHeight * .1f, ScreenWidth * .12f, ScreenHeight * .1f), new GUIContent("CLAIM ITEMS", _label_claim), GUIstyle_Main))
                {
                    // Claiming sends the same processing request as the lobby button, but with
                    // false instead of true.
                    NETManagement_Script.client_RequestAccomplishmentProcessing(SPAWNManagement_Script.initialPlayerViewID.owner, false);
                    uiSnd_bttnOpen();
                }
                GUIstyle_Main.alignment = TextAnchor.LowerRight;
                if (GUI.Button(new Rect(statsPosX + StatsBGWidth - ScreenWidth * .17f, ScreenHeight - ScreenHeight * .1f, ScreenWidth * .15f, ScreenHeight * .1f), new GUIContent("SELL ITEMS", _label_sell), GUIstyle_Main))
                {
                    stats_screen_requestSale();
                }
            }

            


            // The item list fills the left half of the panel. Rows are .07 of the screen height
            // tall, and the content height is rows times count, so the list scrolls vertically.
            Rect itemViewRect = new Rect(statsPosX + ScreenHeight * .045f, pagebutton_ypos + ScreenHeight * .06f, StatsBGWidth/2 - ScreenHeight * .02f, ScreenHeight * .28f - ScreenHeight * .06f);
            itemViewRect.belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, .2f));

            float itemHeight = ScreenHeight * .07f;
            Rect itemRect = new Rect(0, 0, itemViewRect.width * .91f, itemHeight);
            int dispLen = DATAManagementScript.itemsGainedEntries.Count;
            awardList_scrollPosition = GUI.BeginScrollView(itemViewRect, awardList_scrollPosition, new Rect(0, 0, 0, itemRect.height * dispLen), false, false);

            int iteratorCount = 0;

            float awardIconSize = itemRect.height * .7f;
            int awardFontsize = Mathf.FloorToInt(.02f * ScreenHeight);
            // Row backgrounds alternate between alpha .3 and .15. The exact float comparison works
            // because the field only ever holds these two literals.
            float alphaMod = .3f;

            foreach (CS_ReceivedItem itemAward in DATAManagementScript.itemsGainedEntries)
            {
                itemRect.y = itemRect.height * iteratorCount;
                new Rect(itemRect.x, itemRect.y, itemRect.width, itemRect.height)
                    .belnetecGuiBox(tex_pixelWhite, new Color(0, 0, 0, alphaMod));
                // itemType selects the row layout: 0 colours, 1 backgrounds, 2 foregrounds, 3
                // accessories. Any other value gets only the striped background. Each value shown
                // is cost × count × .2; for example, a colour cost of 50 with 3 found shows 30R.
                if (itemAward.itemType == 0)
                {
                    //colors
                    GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
                    ScriptExtensions.customLabel(itemRect, " Found a color pack  [x" + itemAward.itemCount + "]", awardFontsize, GUIstyle_Empty);
                    GUIstyle_Empty.alignment = TextAnchor.LowerRight;
                    ScriptExtensions.customLabel(itemRect, " Value: " + DATAManagementScript.colorCosts * itemAward.itemCount * .2f + "R", awardFontsize, GUIstyle_Empty);

                    // The colour swatch is a button texture tinted with the found colour.
                    // GUI.color is reset right after so the following rows are not tinted.
                    GUI.color = GAME_playerColorArr[itemAward.itemVariant];
                    GUI.DrawTexture(new Rect(itemRect.x + itemRect.width - awardIconSize, itemRect.y + itemRect.height * .1f, awardIconSize, awardIconSize), tex_defBttn_nrm
                        , ScaleMode.StretchToFill, true, 1);
                    GUI.color = Color.white;
                }
                else if (itemAward.itemType == 1)
                {
                    //backgrounds
                    GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
                    ScriptExtensions.customLabel(itemRect, " Found a background  [x" + itemAward.itemCount + "]", awardFontsize, GUIstyle_Empty);
                    GUIstyle_Empty.alignment = TextAnchor.LowerRight;
                    ScriptExtensions.customLabel(itemRect, " Value: " + DATAManagementScript.emblemCosts * itemAward.itemCount * .2f + "R", awardFontsize, GUIstyle_Empty);
                    GUI.DrawTexture(new Rect(itemRect.x + itemRect.width - awardIconSize, itemRect.y + itemRect.height * .1f, awardIconSize, awardIconSize), GAME_IconsBackGrnd[itemAward.itemVariant]
                        , ScaleMode.StretchToFill, true, 1);
                }
                else if (itemAward.itemType == 2)
                {
                    //emblems
                    GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
                    ScriptExtensions.customLabel(itemRect, " Found a foreground  [x" + itemAward.itemCount + "]", awardFontsize, GUIstyle_Empty);
                    GUIstyle_Empty.alignment = TextAnchor.LowerRight;
                    ScriptExtensions.customLabel(itemRect, " Value: " + DATAManagementScript.emblemCosts * itemAward.itemCount * .2f + "R", awardFontsize, GUIstyle_Empty);
                    GUI.DrawTexture(new Rect(itemRect.x + itemRect.width - awardIconSize, itemRect.y + itemRect.height * .1f, awardIconSize, awardIconSize), GAME_IconsForeGrnd[itemAward.itemVariant]
                        , ScaleMode.StretchToFill, true, 1);
                }
                else if (itemAward.itemType == 3)
                {
                    //accessories
                    GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
                    // For accessories, itemVariant indexes the name, cost and icon arrays alike,
                    // so all three must have an entry for every variant that can be found.
                    ScriptExtensions.customLabel(itemRect, " Found accessory piece: '" + PICKUPSManagementScript.GAME_AccessoryNames[itemAward.itemVariant] + "' [x" + itemAward.itemCount + "]", awardFontsize, GUIstyle_Empty);
                    GUIstyle_Empty.alignment = TextAnchor.LowerRight;
                    ScriptExtensions.customLabel(itemRect, " Value: " + DATAManagementScript.AccessoryCosts[itemAward.itemVariant] * itemAward.itemCount * .2f + "R", awardFontsize, GUIstyle_Empty);
                    GUI.DrawTexture(new Rect(itemRect.x + itemRect.width - awardIconSize, itemRect.y + itemRect.height * .1f, awardIconSize, awardIconSize), DATAManagementScript.GAME_AccessoryIcons[itemAward.itemVariant]
                        , ScaleMode.StretchToFill, true, 1);
                }

                // Advancing the index places the next row one row height lower.
                iteratorCount += 1;
                if (alphaMod == .3f)
                {
                    alphaMod = .15f;
                }else{
                    alphaMod = .3f;
                }
            }
            GUI.EndScrollView();
        }
    }
}
