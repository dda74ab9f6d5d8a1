/*
 * Draws the post-match lobby each frame with Unity's immediate-mode GUI and manages the state
 * behind the match-stats overlay. displayEndGameMenu either hands off to displayMatchStatsScreen
 * while displayMatchStats is set, or draws the lobby. The lobby's voting panel depends on
 * GAME_LobbyTime: four weapon and mode columns at 30 or more, map tiles from 10 to under 30, and
 * nothing votable below 10. Around it are the menu buttons, the countdown banner, the loadout
 * tiles, the chat box and the scoreboard. The stats_screen_* and statspage_* methods set and clear
 * the shared fields the stats screen reads (displayMatchStats, statsPosX, statsTargetPos,
 * stats_index, stats_popin_rate), and stats_screen_Init sets displayMatchStats true only after
 * positions are computed.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour {
	
	void displayEndGameMenu(){
		
		// The dark backdrop is drawn first so every later control paints over it.
		GUI.DrawTexture(new Rect( 0,  0, ScreenWidth, ScreenHeight), tex_bgDarkEdges ,ScaleMode.StretchToFill,true,1.0f);
		
		
		// While the stats overlay is up, the lobby is skipped and chat is switched off; the return
		// keeps any lobby control from being drawn under the overlay.
		if(displayMatchStats){
			
			MESSAGEManagementScript.showChat=false;
			displayMatchStatsScreen();
			return;
			
		}else{
			MESSAGEManagementScript.showChat=true;
			
			
			
			// men_bttnOffsetY is the running vertical position, as a fraction of ScreenHeight, of
			// the left-hand menu column; each button row adds 0.05, so rows land at 0.20, 0.25,
			// 0.30 and so on.
			men_bttnOffsetY=0.2f;
			int i=0;
			
			menVoteBttnXPos=0;
			// anmOffset swings between -1 and 1 over time and is passed to every getVoteBttn call;
			// subVerticalPos swings between 1.4 and 1.6.
			anmOffset=Mathf.Sin(Time.time)*1.0f;
			subVerticalPos=1.5f;
			subVerticalPos+=Mathf.Sin(Time.time)*0.1f;
			
			
			// Font sizes scale with screen height; at 1080 pixels tall, 0.04*1080 = 43.2 floors to
			// 43.
			GUIstyle_Main.fontSize=Mathf.FloorToInt(0.04f*ScreenHeight);
			displayProfileInfo(0);
			GUI.Label( new Rect( ScreenWidth*0.01f,  ScreenHeight*0.01f, 0.5f*ScreenHeight, 0.1f*ScreenHeight), "LOBBY" ,GUIstyle_Main);

			
			
			
			
			
			
			GUIstyle_Empty.normal.textColor=Color.white;
	
			float bLabelPosX=0;
			// Vote entries are placed through the cursor fields menVoteBttnXPos (column) and
			// menVoteBttnYPos (row fraction), which are moved just before each getVoteBttn call;
			// menuSub_Bttn and menuSub_Label are then used right after that call.
			menVoteBttnYPos=0.11f;
			Rect loadoutBttn=new Rect();
			
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.017f*ScreenHeight);
			GUIstyle_Empty.alignment=TextAnchor.MiddleLeft;
			GUIstyle_Empty.hover.background=null;
			
			
			// The phase follows the lobby countdown: 30 or more shows the weapon and mode vote
			// columns, 10 to under 30 the map vote, and below 10 no vote controls, with the banner
			// later reading VOTES LOCKED.
			if(GAME_LobbyTime>=30){
				
				//game mode voting
				getVoteBttn(anmOffset);
				GUIstyle_Empty.normal.background=tex_defBttn_nrm;
				GUIstyle_Empty.normal.textColor=Color.black;
				// The header button has an empty body, so clicking does nothing; the GUIContent
				// carries tooltip text describing the column.
				if(GUI.Button(menuSub_Bttn	, new GUIContent(" VOTE GAME MODE"," Vote on which game mode you wish to play next"),GUIstyle_Empty) ){
				}
				
				
				// Exactly six game-mode entries are read, so voteList_gameModes needs at least
				// six; rows step 0.03 from the 0.11 header, giving 0.14 through 0.29.
				for(i=0;i<6;i++){
					menVoteBttnYPos+=0.03f;
					getVoteBttn(anmOffset);
					GUIstyle_Empty.normal.textColor=Color.white;
					GUIstyle_Empty.normal.background=tex_voteOpt;
					// Hovered rows are dimmed to 70% alpha; GUI.color is reset to white at the end
					// of each pass so the dimming does not carry into the next row.
					if(menuSub_Bttn.Contains(Event.current.mousePosition)){
								GUI.color=new Color(1f,1f,1f,0.7f);
					}
					// The entry's type indexes gameModeArray for its label, but the vote is cast
					// with the row index i.
					if(GUI.Button(menuSub_Bttn, " "+MODESManagementScript.gameModeArray[voteList_gameModes[i].type].name, GUIstyle_Empty) ){
						voteList_CastVote_gameMode(i);
						uiSnd_bttnClick();
					}
					
					
					// The count label appears only when votes are above zero, and the background
					// is cleared so the number draws without the option texture.
					if(voteList_gameModes[i].numVotes>0){
						GUIstyle_Empty.normal.background=null;
				 		GUI.Label( menuSub_Label, ""+voteList_gameModes[i].numVotes, GUIstyle_Empty);
					}
					GUI.color=Color.white;
					
				}
				
				
				//map weapon voting
				menVoteBttnXPos++;
				// The second column reuses the same top row, so map-weapon entries sit beside the
				// game-mode entries at 0.14 to 0.29.
				menVoteBttnYPos=0.11f;
				
				getVoteBttn(anmOffset);
				GUIstyle_Empty.normal.background=tex_defBttn_nrm;
				GUIstyle_Empty.normal.textColor=Color.black;
				if(GUI.Button(menuSub_Bttn	, new GUIContent(" VOTE WEAPONS ON MAP"," Vote which weapons should be placed on the next map."),GUIstyle_Empty) ){
				}
				
				
				// Six entries are read again, with labels from itemsOnMap_Groups looked up by each
				// entry's type.
				for(i=0;i<6;i++){
					menVoteBttnYPos+=0.03f;
					getVoteBttn(anmOffset);
					GUIstyle_Empty.normal.textColor=Color.white;
					GUIstyle_Empty.normal.background=tex_voteOpt;
					if(menuSub_Bttn.Contains(Event.current.mousePosition)){
								GUI.color=new Color(1f,1f,1f,0.7f);
					}
					if(GUI.Button(menuSub_Bttn,	 " "+itemsOnMap_Groups[voteList_mapWeaps[i].type], GUIstyle_Empty) ){
						voteList_CastVote_mapWeap(i);
						uiSnd_bttnClick();
					}
					if(voteList_mapWeaps[i].numVotes>0){
						GUIstyle_Empty.normal.background=null;
				 		GUI.Label( menuSub_Label, ""+voteList_mapWeaps[i].numVotes, GUIstyle_Empty);
					}
					GUI.color=Color.white;
				}
				
				
				
				// Returning to column 0 and adding 0.05 after the last row (0.29 to 0.34) starts
				// the weapon columns below the first pair.
				menVoteBttnXPos=0f;
				
				menVoteBttnYPos+=0.05f;
				
				// ytemp keeps that starting row so the secondary column can begin level with the
				// primary one.
				float ytemp=menVoteBttnYPos;
				
				//primary weapon
				getVoteBttn(anmOffset);
				GUIstyle_Empty.normal.background=tex_defBttn_nrm;
				GUIstyle_Empty.normal.textColor=Color.black;
				if(GUI.Button(menuSub_Bttn	, new GUIContent(" VOTE PRIMARY WEAPONS"," Vote for your default primary weapon in the next match."),GUIstyle_Empty) ){
				}
				
				// Unlike the fixed six above, the weapon columns run the full length of their vote
				// arrays.
				for(i=0;i<voteList_priWeap.Length;i++){
					menVoteBttnYPos+=0.03f;
					getVoteBttn(anmOffset);
					GUIstyle_Empty.normal.textColor=Color.white;
					GUIstyle_Empty.normal.background=tex_voteOpt;
					if(menuSub_Bttn.Contains(Event.current.mousePosition)){
								GUI.color=new Color(1f,1f,1f,0.7f);
					}
					if(GUI.Button(menuSub_Bttn,	" "+WEAPONManagement_Script.weapArray[voteList_priWeap[i].type].weapName, GUIstyle_Empty) ){
						voteList_CastVote_priWeap(i);
						uiSnd_bttnClick();
					}
					if(voteList_priWeap[i].numVotes>0){
						GUIstyle_Empty.normal.background=null;
				 		GUI.Label( menuSub_Label, ""+voteList_priWeap[i].numVotes, GUIstyle_Empty);
					}
					GUI.color=Color.white;
				}
				
				
				
				
				//secondary weapon
				menVoteBttnXPos++;
				// Restoring ytemp aligns the secondary header with the primary header in the next
				// column.
				menVoteBttnYPos=ytemp;
				
				getVoteBttn(anmOffset);
				GUIstyle_Empty.normal.background=tex_defBttn_nrm;
				GUIstyle_Empty.normal.textColor=Color.black;
				if(GUI.Button(menuSub_Bttn	, new GUIContent(" VOTE SECONDARY WEAPONS"," Vote for your default secondary weapon in the next match. You do not get extra ammo for secondary weapons."),GUIstyle_Empty) ){
				}
				
				
				
				for(i=0;i<voteList_secWeap.Length;i++){
					menVoteBttnYPos+=0.03f;
					getVoteBttn(anmOffset);
					GUIstyle_Empty.normal.textColor=Color.white;
					GUIstyle_Empty.normal.background=tex_voteOpt;
					if(menuSub_Bttn.Contains(Event.current.mousePosition)){
								GUI.color=new Color(1f,1f,1f,0.7f);
					}
					if(GUI.Button(menuSub_Bttn	, " "+WEAPONManagement_Script.weapArray[voteList_secWeap[i].type].weapName, GUIstyle_Empty) ){
						voteList_CastVote_secWeap(i);
						uiSnd_bttnClick();
					}
					if(voteList_secWeap[i].numVotes>0){
						GUIstyle_Empty.normal.background=null;
				 		GUI.Label( menuSub_Label, ""+voteList_secWeap[i].numVotes, GUIstyle_Empty);
					}
					GUI.color=Color.white;
				}
				
				
				
				
					
			}else if(GAME_LobbyTime>=10){
				
				
				
				//map selection
				if(!MATCH_MapVoting) GUI.enabled=false;
				// When MATCH_MapVoting is false, GUI.enabled was turned off just above, so every
				// map control draws greyed and ignores clicks until GUI.enabled is restored after
				// the loop.
				GUIstyle_Empty.normal.textColor=Color.black;
				// Map tiles are square, with both sides equal to 0.18 of screen width.
				Rect menuSub_Bttn_img=new Rect(0,0,0.18f*ScreenWidth,0.18f*ScreenWidth);
				
				// Tiles start one tile-width left of centre, so the first two straddle the middle;
				// at 1920 wide, a tile is 345.6 and tiles start at 614.4, 960 and 1305.6.
				menVoteBttnX=ScreenWidth*0.5f-menuSub_Bttn_img.width;
				menVoteBttnXPos=0f;
				for(i=0;i<voteList_maps.Length;i++){
					
					menuSub_Bttn_img.x=menVoteBttnX+menuSub_Bttn_img.width*menVoteBttnXPos;
					menuSub_Bttn_img.y=ScreenHeight*0.11f;
					
					GUIstyle_Empty.normal.textColor=Color.white;
					if(menuSub_Bttn_img.Contains(Event.current.mousePosition)){
								GUI.color=new Color(1f,1f,1f,0.7f);
					}
					GUIstyle_Empty.normal.background=tex_defBttn_nrm;
					// The map name strip sits above the preview, and any vote count is placed
					// 0.156 screen widths further right, near the tile's right edge.
					GUI.Label( new Rect( menuSub_Bttn_img.x, 	ScreenHeight*0.11f, 	menuSub_Bttn_img.width,ScreenHeight*0.03f), " "+MODESManagementScript.gameMAPSArray[voteList_maps[i].map].name ,GUIstyle_Empty);
					
					
					if(voteList_maps[i].numVotes>0){
						GUIstyle_Empty.normal.background=null;
				 		GUI.Label( new Rect( menuSub_Bttn_img.x+ScreenWidth*0.156f, ScreenHeight*0.11f,  menuSub_Bttn_img.width,ScreenHeight*0.03f), ""+voteList_maps[i].numVotes, GUIstyle_Empty);
					}
					
					
					
					
					// The preview button sits below the 0.03-high name strip, and its style
					// background is the map's preview texture, so the button itself shows the
					// image.
					menuSub_Bttn_img.y+=ScreenHeight*0.03f;
					GUIstyle_Empty.normal.background=MODESManagementScript.gameMAPSArray[voteList_maps[i].map].preview;
					if(GUI.Button(menuSub_Bttn_img, "",GUIstyle_Empty) ){
						voteList_CastVote_Map(i);
						uiSnd_bttnClick();
					}
					
					
					// Each map advances the column index, moving the next tile one tile-width to
					// the right.
					menVoteBttnXPos++;
					GUI.color=Color.white;
					
				}
				
				
				GUI.enabled=true;
				
				menVoteBttnXPos++;
				
				listBackgroundYplacement=defBttnHeight*menVoteBttnYPos;
				
				
			}
			
			
			
			
			
			// The voting code changed the shared styles' backgrounds and colours, so they are
			// reset before the menu buttons use them.
			GUIstyle_Empty.normal.background=null;
			GUIstyle_Empty.hover.background=tex_BttnOvr_empty;
			
			GUIstyle_Main.alignment=TextAnchor.MiddleLeft;
			GUIstyle_Main.normal.background=null;
			
			
			bLabelPosX=0.5f*ScreenHeight;
			
			
			
			// 0.9+sin*0.12 ranges from 0.78 to 1.02 and the clamp caps it at 1, so CUSTOMIZATION
			// pulses with green from 0.78 to 1 and blue from 0.48 to 0.7.
			float  modifier=Mathf.Clamp(0.9f+Mathf.Sin(Time.time*7)*0.12f,	0.7f,1);
			
			GUI.color=new Color(1,modifier,modifier-0.3f,1);
			if( GUI.Button( new Rect( ScreenWidth*0.03f, ScreenHeight*men_bttnOffsetY,	bLabelPosX,   0.05f*ScreenHeight), new GUIContent( "CUSTOMIZATION" , "  Customize your character, change equipment, setup challenges."), GUIstyle_Main ) ){
					// The -1 argument matches the ability tile below, while the equipment tile
					// passes 1.
					initCharacterMenu(-1);
			}
			men_bttnOffsetY+=0.05f;
			GUI.color=Color.white;
				
				
			// Only the button is conditional; the offset step after it still runs, so its row
			// stays reserved when hidden.
			if(!ALPHABUILD)
			if(GUI.Button(  new Rect( ScreenWidth*0.03f,  ScreenHeight*men_bttnOffsetY, bLabelPosX,   0.05f*ScreenHeight),  new GUIContent( "PREFERENCES" , " Modify controls, video, audio and other game settings."), GUIstyle_Main ) ){
					// Storing the current menu before switching lets Preferences know where to go
					// back to.
					men_PreviousMenu=currentGameMenu;
					currentGameMenu=GameMenu_Preferences;
					uiSnd_bttnOpen();
			}
			men_bttnOffsetY+=0.05f;
			
			
			
			// The server sees KICK PLAYER and a LEAVE GAME that closes the server; clients see
			// VOTE KICK and a LEAVE GAME that only disconnects them.
			if( Network.isServer){
				if( GUI.Button(  new Rect( ScreenWidth*0.03f, ScreenHeight*men_bttnOffsetY, bLabelPosX,   0.05f*ScreenHeight), new GUIContent( "KICK PLAYER" , " You are the server, kick a specific player, no questions asked. Kicking players consistently without good reason can affect your server's reputation."), GUIstyle_Main )){
						currentSubMenu=subMenu_playrToKickOpts;
						uiSnd_bttnClick();
				}
				men_bttnOffsetY+=0.05f;
					
					
				if( GUI.Button(  new Rect( ScreenWidth*0.03f, ScreenHeight*men_bttnOffsetY, 	bLabelPosX,   0.05f*ScreenHeight), new GUIContent("LEAVE GAME","Exit to the main menu? The game is still in BETA, someone else will not gain server control, this will kick all players on your server."), GUIstyle_Main ) ){
						NETManagement_Script.NET_closeServer();
						uiSnd_bttnClick();
				}
				men_bttnOffsetY+=0.05f;
			
			
			}else{
				
				
				if(!ALPHABUILD)
				if( GUI.Button( new Rect( ScreenWidth*0.03f, ScreenHeight*men_bttnOffsetY, bLabelPosX,   0.05f*ScreenHeight), new GUIContent("VOTE KICK"," Starts a voting session where players vote to kick a player you choose."), GUIstyle_Main ) ){
						currentSubMenu=subMenu_clientPlayrToKickOpts;
						uiSnd_bttnOpen();
				}
				men_bttnOffsetY+=0.05f;
				
				
				// The client plays the click sound, leaves the server, then goes to the main menu,
				// and in ALPHABUILD the application also quits.
				if(GUI.Button(new Rect( ScreenWidth*0.03f, ScreenHeight*men_bttnOffsetY,bLabelPosX, 0.05f*ScreenHeight), new GUIContent( "LEAVE GAME" , " Quits to the main menu. You will not be penalized in any way."), GUIstyle_Main )){
						uiSnd_bttnClick();
						NETManagement_Script.NET_leaveServer();
						goto_mainmenu();
					
					
						if(ALPHABUILD) Application.Quit();
				}
				men_bttnOffsetY+=0.05f;
				
				
				
				
				
				
					
			}
			

				
				
			// The font size is saved here and restored after the banner, because the banner
			// changes it twice.
			int prev_fontSize=GUIstyle_Empty.fontSize;
			GUIstyle_Empty.alignment=TextAnchor.UpperCenter;
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.021f*ScreenHeight);
			
			
			
			// The banner box is 0.224 screen widths wide and is centred by subtracting half its
			// width from the screen's midpoint.
			bLabelPosX=0.04f*ScreenWidth*5.6f;
			ScriptExtensions.belnetecGuiBox(  new Rect(  ScreenWidth*0.5f-bLabelPosX*0.5f,   0,bLabelPosX, 0.04f*ScreenWidth ), tex_pixelWhite, new Color(0,0,0,0.2f));
			GUI.Label(new Rect(ScreenWidth*0.5f-bLabelPosX*0.5f, 0,bLabelPosX, 0.04f*ScreenWidth ),"Next Match starts in", GUIstyle_Empty);
			
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.025f*ScreenHeight);
			bLabelPosX=0.04f*ScreenWidth*3.5f;
			GUI.Label(new Rect(ScreenWidth*0.5f-bLabelPosX*0.5f, ScreenHeight*0.025f,bLabelPosX, 0.04f*ScreenWidth ), FormatTime(GAME_LobbyTime), GUIstyle_Empty);
			
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.015f*ScreenHeight);
			GUIstyle_Empty.alignment=TextAnchor.MiddleCenter;
			modifier=Mathf.Clamp(0.9f+Mathf.Sin(Time.time*7)*0.12f,	0.7f,1);
			
			// These thresholds match the voting branches above, so the banner names the phase
			// whose controls are shown; the red, yellow and green tints pulse with the same
			// clamped modifier.
			if(GAME_LobbyTime>=30){
				
				
				ScriptExtensions.belnetecGuiBox(  new Rect(  ScreenWidth*0.5f-bLabelPosX*0.5f,   0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),     tex_pixelWhite, new Color(modifier,modifier-0.7f, modifier-0.7f,0.6f));
				GUI.Label(new Rect(ScreenWidth*0.5f-bLabelPosX*0.5f, 0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),"WEAPONS VOTING PHASE", GUIstyle_Empty);
			}else if(GAME_LobbyTime>=10){
				ScriptExtensions.belnetecGuiBox(  new Rect(  ScreenWidth*0.5f-bLabelPosX*0.5f,   0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),     tex_pixelWhite, new Color(modifier,modifier-0.1f, modifier-0.8f,0.6f));
				GUI.Label(new Rect(ScreenWidth*0.5f-bLabelPosX*0.5f, 0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),"MAP VOTING PHASE", GUIstyle_Empty);
			}else{
				ScriptExtensions.belnetecGuiBox(  new Rect(  ScreenWidth*0.5f-bLabelPosX*0.5f,   0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),     tex_pixelWhite, new Color(modifier-0.7f,modifier, modifier-0.7f,0.6f));
				GUI.Label(new Rect(ScreenWidth*0.5f-bLabelPosX*0.5f, 0.04f*ScreenWidth,bLabelPosX, 0.02f*ScreenWidth ),"VOTES LOCKED", GUIstyle_Empty);
			}
			
			
			GUIstyle_Empty.fontSize=prev_fontSize;
			GUIstyle_Empty.alignment=TextAnchor.UpperLeft;
				
			
			
			//display equipment loadout
			loadoutBttn.x=ScreenWidth*0.011f;
			// Two tiles, each 0.1 screen widths wide and 0.05 high, sit side by side; the header
			// strip above them spans both widths plus a small margin.
			loadoutBttn.y=ScreenHeight*0.62f;
			loadoutBttn.width=ScreenWidth*0.1f;
			loadoutBttn.height=ScreenWidth*0.05f;
			
			float addY=ScreenHeight*0.002f;
			ScriptExtensions.belnetecGuiBox(  new Rect(  loadoutBttn.x-addY,   loadoutBttn.y-ScreenWidth*0.017f,loadoutBttn.width*2+addY, ScreenWidth*0.017f ),     tex_pixelWhite, new Color(0,1,0,0.2f));
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.02f*ScreenHeight);
			
			
			GUIstyle_Empty.alignment=TextAnchor.MiddleCenter;
			GUI.Label(new Rect(loadoutBttn.x-addY, loadoutBttn.y-ScreenWidth*0.017f,loadoutBttn.width*2+addY, ScreenWidth*0.017f ),"Current equipment loadout", GUIstyle_Empty);
			GUIstyle_Empty.alignment=TextAnchor.LowerCenter;
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.011f*ScreenWidth);
				
			GUIstyle_Main.normal.background=tex_pixelWhite;
			GUI.backgroundColor=new Color(0,0,0,0.2f);
			// The icon fills the middle half of the tile and is drawn before the button, and the
			// name label is drawn after it at the bottom edge.
			ScriptExtensions.belnetecGuiBox(  new Rect(  loadoutBttn.x+loadoutBttn.width/4,   loadoutBttn.y,loadoutBttn.width/2, loadoutBttn.height ),      PICKUPSManagementScript.GAME_equipmentIcons[GAME_playerSelectedEquipment], Color.white);
			if( GUI.Button(     loadoutBttn, "" ,GUIstyle_Main ) ){
				initCharacterMenu(1);
			}
			GUI.Label( loadoutBttn,  PICKUPSManagementScript.equipmentArray[GAME_playerSelectedEquipment].equipmentName  ,GUIstyle_Empty);
			
			
			
			// Shifting by one tile width places the ability tile directly right of the equipment
			// tile.
			loadoutBttn.x+=loadoutBttn.width;
			ScriptExtensions.belnetecGuiBox(  new Rect(  loadoutBttn.x+loadoutBttn.width/4,   loadoutBttn.y,loadoutBttn.width/2, loadoutBttn.height ),      PICKUPSManagementScript.abilityArray[GAME_playerSelectedAbility].icon, Color.white);
			if( GUI.Button(     loadoutBttn, "" ,GUIstyle_Main ) ){
				initCharacterMenu(-1);
			}
			GUI.Label( loadoutBttn,  PICKUPSManagementScript.abilityArray[GAME_playerSelectedAbility].abilityName ,GUIstyle_Empty);

			
			
			//BG behind the chatbox
			GUI.backgroundColor=Color.white;
			GUIstyle_Main.normal.background=tex_pixelWhite;
			// The chat box covers the lower right, starting at 38% of width and 60% of height, and
			// the chat text origin is set 1% further in from that corner.
			Rect ChatBoxPos=new Rect( ScreenWidth*0.38f  ,ScreenHeight*0.6f,  ScreenWidth-ScreenWidth*0.385f,  ScreenHeight-ScreenHeight*0.62f);
			ScriptExtensions.belnetecGuiBox(  ChatBoxPos,     tex_pixelWhite, new Color(0,0,0,0.2f));
			MESSAGEManagementScript.chatPosX=ChatBoxPos.x*1.01f;
			MESSAGEManagementScript.chatPosY=ChatBoxPos.y*1.01f;
			
			
			GUIstyle_Empty.fontSize=Mathf.FloorToInt(0.011f*ScreenWidth);
			GUIstyle_Empty.alignment=TextAnchor.MiddleLeft;
			
			// The name set here is the one the CHAT button passes to GUI.FocusControl to move
			// keyboard focus into the input field.
			GUI.SetNextControlName("chatInputField");
			Rect ChatBoxInputPos=new Rect( ChatBoxPos.x+ChatBoxPos.width*0.12f  ,
												ChatBoxPos.y+ChatBoxPos.height-ChatBoxPos.height*0.15f, 
												ChatBoxPos.width*0.88f-ChatBoxPos.width*0.12f,
												ChatBoxPos.height*0.14f);
			ScriptExtensions.belnetecGuiBox(  ChatBoxInputPos ,     tex_pixelWhite, new Color(0,0,0,0.1f));
			// Input is capped at 70 characters and passes through filterBannedWords on every GUI
			// pass, before it can be sent.
			MESSAGEManagementScript.inputField=GUI.TextField( ChatBoxInputPos, 	MESSAGEManagementScript.inputField, 70, GUIstyle_Empty);
			MESSAGEManagementScript.inputField=ScriptExtensions.filterBannedWords(MESSAGEManagementScript.inputField,false);
			
			
			GUIstyle_Main.normal.background=null;
			GUIstyle_Main.alignment=TextAnchor.MiddleCenter;
			GUIstyle_Main.fontSize=Mathf.FloorToInt(0.03f*ScreenHeight);
			if(GUI.Button(new Rect(ChatBoxPos.x, ChatBoxPos.y+ChatBoxPos.height-ChatBoxPos.height*0.15f,  ChatBoxPos.width*0.12f,  ChatBoxPos.height*0.1f),
						  "CHAT",GUIstyle_Main)) {
					GUI.FocusControl("chatInputField");
			}
			// Sending fires on the SEND button or on a key-down event whose character is a
			// newline, and empty input is not passed to EnterChatText.
			if( GUI.Button(  new Rect( ChatBoxPos.x+ChatBoxPos.width-ChatBoxPos.width*0.12f  ,ChatBoxPos.y+ChatBoxPos.height-ChatBoxPos.height*0.15f,  ChatBoxPos.width*0.12f,  ChatBoxPos.height*0.14f), "SEND",GUIstyle_Main) 
				|| ( (Event.current.type == EventType.keyDown) && (Event.current.character == '\n') ))  
			{
				
				if(MESSAGEManagementScript.inputField.Length>0) MESSAGEManagementScript.EnterChatText(MESSAGEManagementScript.inputField);
				
			}
				
				
			//display scoreboard
			SCOREManagement_Script.displayScoreList();
			

			
			
			
		}
		
		// The first branch returns while displayMatchStats is set, so this only runs if the flag
		// became true during this frame's lobby drawing.
		if(displayMatchStats){
			GUI.enabled=true;
			displayMatchStatsScreen();
		}
		
		GUI.color=Color.white;
		
		handleHelpInfoDisplay();
		
	}
	
	
	/// <summary>
	/// The background width keeps the texture's aspect at 0.28 screen heights tall; for a 400x200
	/// texture on a 1080-high screen that is 302.4*2 = 604.8. Left and right targets sit fully
	/// off-screen. Your own stats start off the left edge with the pop-in rate reset, while others'
	/// stats start centred on index 1 with autopage_switch at 3.
	/// </summary>
	public void stats_screen_Init(bool isMine){
		
		StatsBGWidth=ScreenHeight*0.28f  * ( (float)tex_statsbg.width /(float)tex_statsbg.height);
		statsTargetPos=ScreenWidth*0.5f-StatsBGWidth/2;
				
		statsTargetPosCenter=ScreenWidth*0.5f-StatsBGWidth/2;
		statsTargetPosRight=ScreenWidth;
		statsTargetPosLeft=-StatsBGWidth;
		
		if(isMine){
			stats_LvlBarReady=true;
			stats_popin_rate=  0;
			statsPosX=statsTargetPosLeft;
			
		}else{
			statsPosX=statsTargetPosCenter;
			stats_index=1;
			autopage_switch=3;
		}
		
		
		displayMatchStats=true;
		
	}
	
	
	public void stats_screen_processed(){
		displayMatchStats=false;
		
		// For campaign stats, closing the overlay also returns to the main menu and resets
		// STATS_popInTime.
		if(displayCampStats){
			
			 displayCampStats=false;
			 NETManagement_Script.GAME_gotoMAINMENU();
			 STATS_popInTime=0;
			
		}
		
		displayMatchStats=false;
		menuLoading=false;
		
		
		// ITEMS_Value is zeroed whenever the overlay is dismissed through this method or
		// stats_screen_close.
		DATAManagementScript.ITEMS_Value=0;
				
	}
	
	
	void stats_screen_close(){
		
				uiSnd_bttnOpen();
			
			
			
				
				// The campaign case returns early, so the preview character is not rebuilt and the
				// later resets are not run.
				if(displayCampStats){
					displayCampStats=false;
			 		NETManagement_Script.GAME_gotoMAINMENU();
			 		STATS_popInTime=0;
			 		
			 		return;
				}

				
				
				// The preview is rebuilt from the selected ability, the first accessory slot and
				// the first two colours.
				createPreviewCharacter(GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1]);
				displayMatchStats=false;
				DATAManagementScript.ITEMS_Value=0;
	
	}
	
	void stats_screen_requestSale(){
		
			uiSnd_bttnOpen();
			
			// The request names the owner of the player's initial view ID and passes true.
			NETManagement_Script.client_RequestAccomplishmentProcessing(SPAWNManagement_Script.initialPlayerViewID.owner, true);
			
	}

	/// <summary>
	/// Puts the stats screen back on its first page, parked off the left edge and hidden, with the
	/// level bar ready and its message slide restarted.
	/// </summary>
	void stats_screen_Reset(){
		autopage_switch=0;
		
			stats_LvlBarReady=true;
			stats_popin_rate=  0;
			stats_index=0;
			statsPosX=statsTargetPosLeft;
			
				displayMatchStats=false;
				stats_RepIncreased=false;
				stats_LvlMsgSlidePerc=0;
	}
	
	
	
		
		
		
	/// <summary>
	/// Paging forward sends the current page toward the right edge and advances both stats_index
	/// and autopage_switch, restarting the pop-in.
	/// </summary>
	void statspage_forward(){
		statsTargetPos=statsTargetPosRight;
		autopage_switch++;
		
		stats_popin_rate=0;
		
		stats_index++;
		
		
	}
	
	/// <summary>
	/// Paging backward sends the page toward the left edge and steps stats_index back without
	/// touching autopage_switch.
	/// </summary>
	void statspage_backward(){
		statsTargetPos=statsTargetPosLeft;
		
		stats_popin_rate=0;
		
		stats_index--;
		
		
		
	}

}
