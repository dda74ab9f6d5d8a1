/*
 * Draws the match-setup sub-menus with Unity's immediate-mode GUI and applies the chosen graphics
 * and audio preferences. Most display methods lay out rows from top to bottom. They read the
 * shared vertical cursor men_bttnOffsetY, a fraction of screen height, and advance it after each
 * row, so the caller must set the cursor before each call. Only the key-config menu resets it
 * itself. Buttons change match settings through cycle methods, or open a dropdown list through
 * TOGGLEmenuListVariant, and the value labels redraw from those fields every frame. Key remapping
 * runs across several frames using WAITINGONKEY, KEYTOCHANGE_ID, killMapping and mappingDelay.
 * processSelectedPreferenceOpts pushes the stored preference fields into Screen, QualitySettings
 * and the audio volumes.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour{
	
	void doScrollableButtons(){
	
	}

	///server options sub-menu functions
	void displayServerOptsSubMenu(){
		//serverName click
		
		GUIstyle_Sub.normal.background = null;
		// The Name and Password rows give the button texture to the label style and none to the
		// text-field style; the ping-range row swaps them back. These styles are shared fields, so
		// whatever backgrounds are set here persist into later rows and later calls until
		// something reassigns them.
		GUIstyle_Empty.normal.background = tex_defBttn_nrm;
		// Positions use screen width for x but screen height for width and height, so rows keep
		// their aspect ratio. The caption column starts at 0.32 of the width and the value column
		// at 0.42 (inputs) or 0.5 (labels). The second GUIContent string is the tooltip.
		GUI.Label(new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Name" ," The name other players will see your server has, short descriptive names are best. [teamBELNETEC's shotgun arena]") ,GUIstyle_Empty);
		// TextField returns the edited text every frame and caps input at 30 characters, so this
		// assignment is what makes typing stick.
		NETManagement_Script.NET_ServerName = GUI.TextField( new Rect( ScreenWidth * 0.42f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ),  NETManagement_Script.NET_ServerName, 30,GUIstyle_Sub );
		// Sanitising runs every frame, after the edit, so the stored name never holds a comma or a
		// space: typing "my, arena" leaves "my.arena".
		NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(",",".");
		NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(" ", string.Empty);
		// A step of 0.05 equals one row height, which places the next row directly under this one.
		men_bttnOffsetY+=0.05f;
		
		
		
		//password
		GUI.Label(new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Password", " Only players with your password are allowed to join your server.") ,GUIstyle_Empty);
		// The password lives in this class's own field rather than on NETManagement_Script. It is
		// masked with '*' ("*"[0] is that char) and capped at 10 characters.
		NET_ServerPassword = GUI.PasswordField(new Rect( ScreenWidth * 0.42f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ),  NET_ServerPassword, "*"[0],10,GUIstyle_Sub);
		men_bttnOffsetY+=0.05f;
		
		
		//pingrange
		GUIstyle_Sub.normal.background = tex_defBttn_nrm;
		GUIstyle_Empty.normal.background = null;
		// Clicking only plays the click sound; the value beside it is the fixed text "all".
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Ping range", " Limit the ranges of pings you would like to allow on your server."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.2f * ScreenHeight, 0.05f * ScreenHeight ), "all" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		//gamemode voting opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Game mode voting" , " Allow other players to vote on the changing of game modes?"), GUIstyle_Sub)){
			uiSnd_bttnClick();
			// Players tagged "lazy" or "free" get an alert and the setting stays unchanged; any
			// other tag cycles the mode-voting value. The weapons-voting row below has no such
			// check.
			if(NETManagement_Script.playerTag == "lazy"){
				AlertPrompt_Create("Unregistered players cannot set voting restrictions.");
			}
			else if(NETManagement_Script.playerTag == "free"){
				AlertPrompt_Create("Free players cannot set voting restrictions");
			}
			else{
				cycleModeVoting();
			}
		}
		// The "" + prefix turns the value into the string the label needs.
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.2f * ScreenHeight, 0.05f * ScreenHeight ), "" + MATCH_ModeVoting ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		//weaponlist voting opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Weapons voting", " Allow other players to vote on the changing of weapons?"), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleWeaponsVoting();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.2f * ScreenHeight, 0.05f * ScreenHeight ), ""+MATCH_WeaponsVoting ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		//map voting opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Map voting", " Allow other players to vote on the changing of maps?"), GUIstyle_Sub)){
			uiSnd_bttnClick();
			if(NETManagement_Script.playerTag == "lazy"){
				AlertPrompt_Create("Unregistered players cannot set voting restrictions.");
			}
			else if(NETManagement_Script.playerTag == "free"){
				AlertPrompt_Create("Free players cannot set voting restrictions");
			}
			else{
				cycleMapVoting();
			}
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.2f * ScreenHeight, 0.05f * ScreenHeight ), ""+MATCH_MapVoting ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		
		// At the end of the menu, the y of menuSub_Bttn is stored for whatever draws the list
		// background.
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	//player options sub-menu
	void displayPlayerOptsSubMenu(){
		
		// getSubBttn is called once before each row here, as in the other sub-menus.
		getSubBttn();
		//respwntime opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Respawn Delay", " How long a player takes to respawn after dying."), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleRespawnTime();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), MATCH_RespawnTime+" seconds" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		getSubBttn();
		//suicide opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Suicide point Loss", " Determine whether a player loses point upon death, go ahead, make that fail just a bit more painful. =]"), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleSuicidePointLossOpts();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), MATCH_SuicidePointLoss ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		// The second step leaves an empty row's worth of space, 0.1 in total, below the suicide
		// row.
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	
	//team options sub-menu
	void displayTeamOptsSubMenu(){
		// The value is reset every frame and then offset by a sine of time, so it swings between
		// 1.4 and 1.6 with a period of about 6.28 seconds instead of drifting.
		subVerticalPos = 1.5f;
		subVerticalPos += Mathf.Sin(Time.time)*0.1f; 
		
		getSubBttn();
		//ff opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Friendly fire", " Determine how damage to teammates is dealt."), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleFriendlyFireOpts();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), MATCH_FriendlyFire ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		getSubBttn();
		//teamkillpenalities opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Team kill penalty", " That player just killed his teammate! Oh no he di'nt!, What do you want to do to him?"), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleTeamKillPenalities();
		}
		// MATCH_TeamKillPenalty is used directly as an index, so it must stay within TKPenalty's
		// bounds or this line throws.
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), TKPenalty[MATCH_TeamKillPenalty] ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	//vehicle options sub-menu
	void displayVehicleOptsSubMenu(){
		// These fixed positions are rewritten on every draw of the vehicle menu.
		defSubBttnPosX = 366;
		defSubBttnPosY = 80;
		subVerticalPos = 1.5f;
		subVerticalPos += Mathf.Sin(Time.time)*0.1f; 
		
		getSubBttn();
		//vehicle respawn opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Respawn time", " How long a destroyed vehicles or other vehicles take to return to their starting areas."), GUIstyle_Sub)){
			uiSnd_bttnClick();
			cycleVehicleRespawnTimes();
		}
		// Only 0, 30, 60 and 300 have a label. Any other respawn time leaves this row's value
		// column blank, though the cursor still advances.
		if(MATCH_vehicleRespawnTime == 0){
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "None" ,GUIstyle_Empty);
		}
		else if(MATCH_vehicleRespawnTime == 30){
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "30 seconds" ,GUIstyle_Empty);
		}
		else if(MATCH_vehicleRespawnTime == 60){
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "1 minute" ,GUIstyle_Empty);
		}
		else if(MATCH_vehicleRespawnTime == 300){
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "5 minutes" ,GUIstyle_Empty);
		}
		men_bttnOffsetY+=0.05f;
		
		getSubBttn();
		//light vehicles
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Light vehicles", " Determine if you want light vehicles on the map."), GUIstyle_Sub)){
			// These three vehicle-class buttons only play the click sound, and each label is the
			// fixed text "on".
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "on" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		getSubBttn();
		//medium vehicles
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Medium vehicles", " determine if you want medium sized vehicles on the map."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "on" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		getSubBttn();
		//heavy vehicles
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Heavy vehicles", " Determine if you want heavy vehicles such as tanks on the map."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "on" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	
	//game mode options sub-menu
	void displayGameModeOptsSubMenu(){
		
		getSubBttn();
		//mode opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Mode", " choose the game mode to start your server with."), GUIstyle_Sub)){
			//display a listbox
			TOGGLEmenuListVariant(0);
		}
		//display a list box below the currently selected mode
		if(menuListVariant == 0){
			// The list is drawn before the cursor advances, so it is placed relative to this row's
			// offset.
			displayGameModesList();
		}
		// The displayed name comes from the gameModeArray entry at currentGameMode, so that index
		// must be valid for the array.
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), " "+MODESManagementScript.gameModeArray[currentGameMode].name ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		//points to win opt
		if(MODESManagementScript.gameModeArray[currentGameMode].possibleLimits.Length != 1){
			getSubBttn();
			if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Points to win", " The game ends when a player or team gains these many points."), GUIstyle_Sub)){
				// Recording the current mode before opening list 1 tells the limits list which
				// mode's possibleLimits to offer.
				GMList_selectdSubList = currentGameMode;
				TOGGLEmenuListVariant(1);
			}
			//display a list box below the currently gamemode possible limits selection
			if(menuListVariant == 1){
				displayGameModeLimits();
			}
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), MATCH_pointsLimit + " points" ,GUIstyle_Empty);
			men_bttnOffsetY+=0.05f;
		}
		
		
		getSubBttn();
		//match time opt
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Match time", " How long you want your match to last."), GUIstyle_Sub)){
			TOGGLEmenuListVariant(2);
		}
		//display a list box below the currently gamemode possible Time selection
		if(menuListVariant == 2){
			displayGameModeTimes();
		}
		// belnetecVar_Empty marks an unset match time, shown as "no limit".
		if(startingMatchTime != belnetecVar_Empty){
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), startingMatchTime +" Minutes" ,GUIstyle_Empty);
		}else{
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "no limit" ,GUIstyle_Empty);
		}
		// This step is 0.1 rather than 0.05, which leaves a gap between the timing rows and the
		// weapon rows.
		men_bttnOffsetY+=0.1f;
		
		
		//starting/default weapons opt(primary weapon)
		if(MODESManagementScript.gameModeArray[currentGameMode].Type != "GUN"){
		getSubBttn();
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Starting weapon", " The default primary weapon that all players will start start your game with, even after dying."), GUIstyle_Sub)){
			TOGGLEmenuListVariant(3);
		}
		//display the weaponsList below the currently selected weapon
		if(menuListVariant == 3){
			// true selects the primary weapon; the secondary row below passes false to the same
			// list.
			displayWeaponsList(true);
		}
		// currentStartWeap indexes weapArray directly, and currentSecondaryWeap does the same
		// below.
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), WEAPONManagement_Script.weapArray[currentStartWeap].weapName ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		
		
		//starting/default weapons opt(secondary weapon)
		getSubBttn();
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Secondary weapon", " The default secondary weapon all players will have, unlike primary weapons, players do not get extra ammo for secondaries."), GUIstyle_Sub)){
			TOGGLEmenuListVariant(4);
		}
		//display the weaponsList below the currently selected weapon
		if(menuListVariant == 4){
			displayWeaponsList(false);
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), WEAPONManagement_Script.weapArray[currentSecondaryWeap].weapName ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		
		
		//starting/default item/weapons opt(map items)
		getSubBttn();
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" Weapons on map", " Determine which weapons are placed around the map."), GUIstyle_Sub)){
			TOGGLEmenuListVariant(5);
		}
		if(menuListVariant == 5){
			display_MapWeaponsList();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), MATCH_ItemsOnMap ,GUIstyle_Empty);
		// Another 0.1 step separates the weapons block from the mode-specific options.
		men_bttnOffsetY+=0.1f;
		
		}//end of if !GUN
		
		
		
		
		//extra option section
		if(MODESManagementScript.gameModeArray[currentGameMode].Type == "CTF"){
			// Of the mode types checked here, only "CTF" draws anything extra; the other branches
			// leave the menu as it is.
			displayCaptureTheFlagOpts();
		}
		else if(MODESManagementScript.gameModeArray[currentGameMode].Type == "KOTH"){
		}
		else if(MODESManagementScript.gameModeArray[currentGameMode].Type == "ERAD"){
		}
		else if(MODESManagementScript.gameModeArray[currentGameMode].Type == "BCN"){
		}
		else if(MODESManagementScript.gameModeArray[currentGameMode].Type == "GUN"){
		}
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	void displayCaptureTheFlagOpts(){
		// Records the background position without drawing any rows or moving the cursor.
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	void displayKingOfTheHillOpts(){
		//controlPoint switch time
		getSubBttn();
		// As in the extraction and gun-game menus, the button only clicks and the value shown is
		// fixed text.
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" hill move time", " Determine how long the control point takes to change locations."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "1 minute" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	void displayExtractionOpts(){
		//extraction beacon time
		getSubBttn();
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" smoke reset time", " How long the smoke beacon takes to resets if abandoned and away from its base."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), "1 minute" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	void displayGunGameOpts(){
		//kills per weapon
		getSubBttn();
		if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), new GUIContent(" kills per weapon"," the number of kills a player must take per weapon before he advances to the next tier."), GUIstyle_Sub)){
			uiSnd_bttnClick();
		}
		GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ),  "1 kill" ,GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		
		listBackgroundYplacement = menuSub_Bttn.y;
	}
	
	
	
	
	
	//keyConfig options submenu
	//accept key configuration
	void KeyConfigOpts_AcceptKey(){
		// By this point the new key string is already in playerKeyConfig, so saving persists the
		// new binding. Setting the id to -1 marks that no slot is pending.
		QuestionPrompt_Close();
		WAITINGONKEY = false;
		KEYTOCHANGE_ID = -1;
		DATAManagementScript.saveKeyConfiguration();
	}
	
	void displayKeyConfigOptsSubMenu(){
		
		// Unlike the other sub-menus, this one starts its own cursor at 0.1 instead of relying on
		// the caller.
		men_bttnOffsetY = 0.1f;
		//handle key-pressing and mapping before accepting it and writing it as a string
		bool temporaryGUIEnabled = GUI.enabled;
			if(promptScriptType == "prmpt_key" && WAITINGONKEY){
				GUI.enabled = true;
			}
			// Detection order: a KeyDown event's key comes first, then a held LeftControl, then a
			// held LeftShift. If none of these apply, the result is None and nothing is assigned.
			KeyCode 			keyCond = KeyCode.None;
			CurrentInputEvent = Event.current;
			// Only one of the three sources is used per frame, so holding Shift while another
			// KeyDown arrives records the other key.
			if(CurrentInputEvent.type == EventType.KeyDown){
				keyCond = Event.current.keyCode;
			}
			else if(Input.GetKey(KeyCode.LeftControl)){
				keyCond = KeyCode.LeftControl;
			}
			else if(Input.GetKey(KeyCode.LeftShift)){
				keyCond = KeyCode.LeftShift;
			}
			
			// The KeyCode is stored as its enum name, so Space becomes "Space". AcceptKey clears
			// WAITINGONKEY, which stops the mouse branch below from also firing this frame.
			if(WAITINGONKEY && keyCond != KeyCode.None){
				PlayerConfiguration.playerKeyConfig[KEYTOCHANGE_ID] = string.Empty + keyCond;
				killMapping = true;
				// Starting the delay timer lets the flags be cleared only once mappingTime seconds
				// have passed.
				mappingDelay = Time.time + mappingTime;
				KeyConfigOpts_AcceptKey();
			}
			
			if(WAITINGONKEY && CurrentInputEvent.isMouse){
				// Mouse button 1 is stored as "Mouse1", which matches the KeyCode.Mouse1 name, so
				// the Enum.Parse below can read it back.
				PlayerConfiguration.playerKeyConfig[KEYTOCHANGE_ID] = "Mouse"+CurrentInputEvent.button;
				killMapping = true;
				mappingDelay = Time.time + mappingTime;
				KeyConfigOpts_AcceptKey();
				uiSnd_bttnClick();
			}
			
			// After the delay, both flags are cleared. WAITINGONKEY is already false after
			// AcceptKey, so this mainly ends killMapping.
			if(Time.time > mappingDelay && killMapping == true){
				WAITINGONKEY = false;
				killMapping = false;
			}
		GUI.enabled = temporaryGUIEnabled;
		
		
		subVerticalPos = 1.5f;
		subVerticalPos += Mathf.Sin(Time.time)*0.1f;
		// One row is drawn per configurable action, each 0.04 high, and remappableButtnsInfo needs
		// at least as many entries as playerKeyConfig.
		for(int i = 0; i < PlayerConfiguration.playerKeyConfig.Length; i++){
			getSubBttn();
			// Enum.Parse throws if a stored string is not a KeyCode name, so every entry in
			// playerKeyConfig must hold one.
			string assignedKeyLabel = "" + (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerConfiguration.playerKeyConfig[i]);
			if(GUI.Button( new Rect( ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.04f * ScreenHeight ), PlayerConfiguration.remappableButtnsInfo[i], GUIstyle_Sub)){
				// Clicking opens the any-key prompt and records which slot waits. The next key or
				// click seen at the top of this method is then written to that slot.
				AnyKeyPrompt_Create("Press the key would you like to assign to ["+PlayerConfiguration.remappableButtnsInfo[i].text+"]");
				WAITINGONKEY = true;
				KEYTOCHANGE_ID = i;
				uiSnd_bttnClick();
			}
			GUI.Label(new Rect( ScreenWidth * 0.5f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight ), assignedKeyLabel, GUIstyle_Empty);
			men_bttnOffsetY+=0.04f;
		}
		listBackgroundYplacement = menuSub_Bttn.y;
		
	}
	
	//process the changes in all the gfx options selected in the prefs menu. - pretty self explanatory, a couple of comments justify unique settings
	
	
	
	public	void processSelectedPreferenceOpts(){
		// A dedicated server changes none of the settings and returns immediately.
		if(GAME_isDEDICATED){ return; }
		//Quality
		TMPgfxOpt_Shadow = gfxOpt_Shadow;
		TMPgfxOpt_Aliasing = gfxOpt_Aliasing;
		TMPgfxOpt_Anisotropy = gfxOpt_Anisotropy;
		
		TMPgfxOpt_modelDetail = gfxOpt_modelDetail;
		TMPgfxOpt_vfxDetail = gfxOpt_vfxDetail;
		TMPgfxOpt_worldDetail = gfxOpt_worldDetail;
		
		// The resolution is applied while keeping the current fullscreen state; the window mode is
		// then set separately from the string.
		Screen.SetResolution((int)gfxOpt_ScreenWidth, (int)gfxOpt_ScreenHeight, Screen.fullScreen);
		
			// Any string other than "Fullscreen" results in windowed mode.
			if(gfxOptStr_WinModeState == "Fullscreen"){
				Screen.fullScreen = true;
			}
			else{
				Screen.fullScreen = false;
			}
		
		
		// "Disabled" turns vsync off; any other string sets a vSyncCount of 2.
		if(gfxOptStr_VsyncState == "Disabled"){
			QualitySettings.vSyncCount = 0;
		}else{
			QualitySettings.vSyncCount = 2;
		}
		processShadowSettings();
		// gfxOpt_Aliasing already holds the sample count the GRAPHICS menu set (0 = off, 2, 4, 8).
		QualitySettings.antiAliasing = (int)gfxOpt_Aliasing;
		// Only 0, 1 and 2 are mapped, so any other value leaves the current filtering unchanged.
		// The model-detail check below treats values outside 0 to 2 the same way.
		if(gfxOpt_Anisotropy == 0){
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}else if (gfxOpt_Anisotropy == 1){
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		}else if (gfxOpt_Anisotropy == 2){
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		}
		
		if(gfxOpt_modelDetail == 0){
			// Low detail allows 1 pixel light, two-bone skinning and a LOD bias of 0.5. Medium
			// raises these to 4 lights and a bias of 1, and high to 8 lights, four bones and a
			// bias of 3.
			QualitySettings.pixelLightCount = 1;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.lodBias = 0.5f;
			QualitySettings.maximumLODLevel = 0;
		}
		else if(gfxOpt_modelDetail == 1){
			QualitySettings.pixelLightCount = 4;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.lodBias = 1f;
			QualitySettings.maximumLODLevel = 0;
		}
		else if(gfxOpt_modelDetail == 2){
			QualitySettings.pixelLightCount = 8;
			QualitySettings.blendWeights = BlendWeights.FourBones;
			QualitySettings.lodBias = 3f;
			QualitySettings.maximumLODLevel = 0;
		}
		
		
		// masterTextureLimit 0 keeps full-resolution textures, and each step up halves them; 1
		// gives half-size textures.
		QualitySettings.masterTextureLimit = (int)gfxOpt_texQuality;
		TMPgfxOpt_texQuality = gfxOpt_texQuality;
		
		// AudioListener.volume is global, so this scales every sound, music included. The music
		// source then gets its own volume on top of that.
		AudioListener.volume = audOpt_SfxVol;
		
		MUSICProcessingScript.audio.volume = audOpt_MusicVol;
	}
	
	void processShadowSettings(){
		
	}
	
}
