/*
 * Draws the immediate-mode GUI for the main menu and the host-game menu, and holds the server-list
 * favourites store and the filter cycles used by the server browser. Each draw method runs once
 * per GUI pass. It lays buttons out in fractions of ScreenHeight through the shared
 * men_bttnOffsetY cursor, and moves between screens by setting currentGameMenu and currentSubMenu.
 * GUIstyle_Main, GUIstyle_Empty and GUIstyle_Sub are shared and edited in place, so sizes,
 * alignments and backgrounds are set just before use and reset afterwards. Map choice, host
 * options and favourites are saved through DATAManagementScript and PlayerPrefs.
 */
using UnityEngine;
using System;

public partial class _globalGameSetup : MonoBehaviour
{
	/// <summary>
	/// Builds a left column of buttons whose Y is men_bttnOffsetY times ScreenHeight, plus a
	/// top-centre account bar. Some entries are hidden when GAME_isOFFLINE is set or on web-player
	/// platforms.
	/// </summary>
	void displayMainMenu(){
		defBttnPosX = 105.0f;
		defBttnPosY = 355.0f;
		
		//Change the style to menu style.
		GUIstyle_Main.normal.background = null;

		//Draw the background image.
		GUI.DrawTexture(new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true);


		handleHelpInfoDisplay();

		// The title font is 5% of screen height, so at 1080 pixels it is FloorToInt(54.0) = 54.
		GUIstyle_Main.fontSize = Mathf.FloorToInt( 0.05f * ScreenHeight );
		GUI.Label(new Rect(ScreenWidth * 0.01f, ScreenHeight * 0.01f, 0.5f * ScreenHeight, 0.1f * ScreenHeight), "MAIN MENU", GUIstyle_Main);

		// The column starts at 30% of the height. Online, the buttons fall at 0.30, 0.38, 0.42,
		// 0.46, 0.54, 0.62 and 0.66. Offline, the join increment sits inside its skipped block, so
		// Preferences rises to 0.50.
		men_bttnOffsetY = 0.3f;
		// Button text is 4% of the height, so 1080 pixels gives FloorToInt(43.2) = 43.
		GUIstyle_Main.fontSize = Mathf.FloorToInt( 0.04f * ScreenHeight );


		//BootCamp
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("TRAINING", " Get acquainted with skills necessary to succeed in competitive matches."), GUIstyle_Main)){
			// Training starts directly, with no menu change.
			NETManagement_Script.NET_startBootcamp();
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.08f;


		//HOST MULTIPLAYER GAME
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("START MULTIPLAYER", " Create a new game with your personal settings."), GUIstyle_Main)){
			// The alert appears only while SERVER_hasBeenJoined is zero, and it does not block the
			// menu change that follows.
			if(NETManagement_Script.SERVER_hasBeenJoined == 0){
				AlertPrompt_Create("Ensure your game can be joined",
				                        "> Click your windows [Start] button \n" +
				                        "> Click on [Control Planel] \n" +
				                        "> Find and Click [Windows Firewall] \n" +
				                        "> On the left, Click [Turn Windows Firewall on or off] \n\n" +
				                        "> UNCHECK [Block all incoming connections, including those in the list of allowed programs]");
			}

			//Initiate a new host match.
			currentSubMenu = subMenu_gamemodeopts;
			currentGameMenu = GameMenu_HostGame;
			// Entering the host menu resets lives to belnetecVar_Empty and the score limit to the
			// first allowed limit of the current mode.
			MATCH_NumOfLives = belnetecVar_Empty;
			// The score limit takes the first entry of possibleLimits for the mode held in
			// currentGameMode at this moment.
			MATCH_pointsLimit = MODESManagementScript.gameModeArray[currentGameMode].possibleLimits[0];
			
			//Suppress this functionality on some platforms.
			if(NETManagement_Script.playerTag == "lazy" || NETManagement_Script.playerTag == "free" || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
				// For the tags "lazy" and "free" and on web players, the map and mode are forced
				// to index 0. Only this path plays the sound and calls leave_mainmenu. Other
				// players reach the host menu through the currentGameMenu change alone.
				GAME_HostedMap = 0;
				currentGameMode = 0;

				uiSnd_bttnOpen();
				leave_mainmenu();
			}
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;
		
		
		
		//START SURVIVAL MATCH
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("START SURVIVAL", " Survive as long as you can within a match with up to four players."), GUIstyle_Main)){
			
			// Until SERVER_hasBeenJoined is nonzero, only the three-argument alert is shown and
			// StartExtraction is not called here. Both branches then leave the main menu.
			if(NETManagement_Script.SERVER_hasBeenJoined == 0){
				AlertPrompt_Create("StartExtraction",
				                        "Ensure your game can be joined",
				                        "> Click your windows [Start] button \n" +
				                        "> Click on [Control Planel] \n" +
				                        "> Find and Click [Windows Firewall] \n" +
				                        "> On the left, Click [Turn Windows Firewall on or off] \n\n" +
				                        "> UNCHECK [Block all incoming connections, including those in the list of allowed programs]");
			}
			else{
				StartExtraction();
			}

			uiSnd_bttnOpen();
			leave_mainmenu();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;
		
		
		
		//JOIN SERVER
		if(!GAME_isOFFLINE){
			// The join button is drawn only when online, and its 0.08 spacing is added only in
			// that case.
			if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("JOIN A GAME", " Play amongst friends or browse other hosted games."), GUIstyle_Main)){
				currentGameMenu = GameMenu_JoinGame;
				currentSubMenu = 0;

				uiSnd_bttnOpen();
				leave_mainmenu();

				// The host list is refreshed after the menu change, so the join screen asks for
				// fresh servers on entry.
				NETManagement_Script.refreshHostList();
			}
			//	Offset for next button.
			men_bttnOffsetY += 0.08f;
		}
		
		
		
		//CUSTOMIZATION
		if(!GAME_isOFFLINE){
			// This pulses the tint. Sin gives 0.9 ± 0.12, which is 0.78 to 1.02, clamped to 0.78
			// to 1, so the 0.7 floor is never reached. At 7 rad/s one cycle takes about 0.9
			// seconds.
			float focDeclOffset = Mathf.Clamp(0.9f + Mathf.Sin(Time.time * 7.0f) * 0.12f, 0.7f, 1f);
			
			// Red stays 1, green follows the pulse and blue is 0.3 lower, giving a flickering warm
			// tint.
			GUI.color = new Color(1, focDeclOffset, focDeclOffset - 0.3f, 1.0f);
			if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("CUSTOMIZATION", " Customize your character, change equipment, setup challenges."), GUIstyle_Main)){
				initCharacterMenu(-1);
				leave_mainmenu();
			}
			// GUI.color is global, so it is reset here or every later control would keep the tint.
			GUI.color = Color.white;
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.08f;
		
		
		
		//PREFERENCES
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("PREFERENCES", " Modify controls, video, audio and other game setting."), GUIstyle_Main)){
		
			// Records the menu that was open before Preferences takes over currentGameMenu.
			men_PreviousMenu = currentGameMenu;
			currentGameMenu = GameMenu_Preferences;
			currentSubMenu = 0;

			uiSnd_bttnOpen();
			leave_mainmenu();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;
		
		
		
		//EXIT GAME
		if(Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer && !GAME_isOFFLINE){
			if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight), new GUIContent("QUIT GAME", "Leaving already?"), GUIstyle_Main)){
				uiSnd_bttnOpen();
				Application.Quit();
			}
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;
		
		
		// The account bar uses centred text. The shared style is put back to UpperLeft after this
		// bar.
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
		// Vertical cursor for the account bar in pixels. It starts at the top edge and moves down
		// one 2.5%-high row before the purchase button.
		float drawMarker = 0.0f;
		
		//Log out button or authorization test
		ScriptExtensions.belnetecGuiBox(new Rect(ScreenWidth/2.0f, drawMarker, (0.200f * ScreenHeight), (0.025f * ScreenHeight)), tex_pixelWhite, new Color(0, 0, 0, 0.3f));
		// The tag "lazy" gets a register button instead of log out, in the same slot at the
		// screen's horizontal centre.
		if(NETManagement_Script.playerTag != "lazy"){
			if(GUI.Button(new Rect(ScreenWidth/2.0f, drawMarker, (0.200f * ScreenHeight), (0.022f * ScreenHeight)), new GUIContent("LOG OUT [X]", "Log out the current user and return to the login screen."), GUIstyle_Empty)){
				currentGameMenu = GameMenu_Login;
			}
		}
		else{
			if(GUI.Button(new Rect(ScreenWidth/2.0f, drawMarker, (0.200f * ScreenHeight), (0.022f * ScreenHeight)), new GUIContent("REGISTER NOW!", "Log out the current user and return to the login screen."), GUIstyle_Empty)){
				currentGameMenu = GameMenu_Register;
			}
		}
		
		
		//Serial entry or rename buttons. Adjustments to the original log out button.
		if(NETManagement_Script.playerTag == "free" || NETManagement_Script.playerTag == "lazy"){
			//secondary button fill
			ScriptExtensions.belnetecGuiBox(new Rect(ScreenWidth/2.0f - (0.200f * ScreenHeight), drawMarker, (0.200f * ScreenHeight), (0.025f * ScreenHeight)), tex_pixelWhite, new Color(0, 0, 0, 0.3f));
			
			// The serial button sits directly left of the log-out slot, since its X is the centre
			// minus its own width.
			if(GUI.Button(new Rect(ScreenWidth/2.0f - (0.200f * ScreenHeight), drawMarker, (0.200f * ScreenHeight), (0.025f * ScreenHeight)), new GUIContent("ENTER SERIAL", "You've purchased a serial and wish to retain your current name."), GUIstyle_Empty)){
				// The tag "free" goes to serial entry, while "lazy" is sent to registration
				// instead.
				if(NETManagement_Script.playerTag == "free"){
					currentGameMenu = GameMenu_Serial;
				}
				else{
					currentGameMenu = GameMenu_Register;
				}
			}
			// Moves the cursor down one row so the purchase button sits under the serial and
			// log-out pair.
			drawMarker += 0.025f * ScreenHeight;
			
			//Purchase button
			GUI.backgroundColor = new Color(0, 1, 0, 0.3f);
			// At 0.4 times ScreenHeight wide, the button spans both 0.2-wide slots above it. The
			// green backgroundColor tint applies only to this button.
			if(GUI.Button(new Rect(ScreenWidth/2.0f - (0.200f * ScreenHeight), drawMarker, (0.400f * ScreenHeight), (0.025f * ScreenHeight)), new GUIContent("PURCHASE UNLOCK KEY", "Support BrokenEarth development by purchasing a key on desura."), GUIstyle_Sub)){
				// Opens the purchase page in the system browser.
				Application.OpenURL("http://www.desura.com/games/be");
			}
			GUI.backgroundColor = Color.white;
		}
		// Restores the alignment that other menus using GUIstyle_Empty expect.
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		
		
		// These are drawn last, so they render above the menu in this GUI pass.
		displayProfileInfo(1);
		displaySupportMenu();
	}
	
	
	/// <summary>
	/// Draws the chosen host sub-menu, a three-thumbnail map carousel with a launch button, and a
	/// left column of sub-menu tabs.
	/// </summary>
	void displayHostGameMenu(){
		//Draw the background image.
		GUI.DrawTexture(new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true);

		defBttnPosX = 24.0f;
		defBttnPosY = 125.0f;
		
		// The title uses 5% of the height, the tabs 4%, and the sub and empty styles 2%.
		GUIstyle_Main.fontSize = Mathf.FloorToInt( 0.05f * ScreenHeight );
		GUI.Label(new Rect(ScreenWidth * 0.01f, ScreenHeight * 0.01f, 0.5f * ScreenHeight, 0.1f * ScreenHeight), "HOST GAME", GUIstyle_Main);
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt( 0.04f * ScreenHeight );
		GUIstyle_Sub.fontSize = Mathf.FloorToInt( 0.02f * ScreenHeight );
		GUIstyle_Empty.fontSize = Mathf.FloorToInt( 0.02f * ScreenHeight );
		men_bttnOffsetY = 0.2f;
		
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		GUIstyle_Sub.alignment = TextAnchor.MiddleLeft;
		
		// Dispatches on currentSubMenu. A value that matches none of these draws no sub-menu.
		if(currentSubMenu == subMenu_serveropts   ){	displayServerOptsSubMenu();		}
		else if(currentSubMenu == subMenu_playeropts   ){	displayPlayerOptsSubMenu();		}
		else if(currentSubMenu == subMenu_teamopts     ){	displayTeamOptsSubMenu();		}
		else if(currentSubMenu == subMenu_vehicleopts  ){	displayVehicleOptsSubMenu();	}
		else if(currentSubMenu == subMenu_gamemodeopts ){	displayGameModeOptsSubMenu();	}
		
		
		//LAUNCH MAP SELECT AREA
		float posX = ScreenWidth * 0.03f;
		// The map strip sits on a translucent band that starts at 70% of the height. The
		// thumbnails start at 75%.
		float posY = ScreenHeight * 0.75f;
		ScriptExtensions.belnetecGuiBox(new Rect(0, ScreenHeight * 0.70f, ScreenWidth, ScreenHeight - (ScreenHeight * 0.70f)), tex_pixelWhite, new Color(0, 0, 0, 0.4f));
		
		// The name bar is 0.63 times ScreenHeight wide, which is 0.2 + 0.23 + 0.2: the previous,
		// current and next thumbnails.
		Rect screenThumb = new Rect(posX, posY - (ScreenHeight * 0.032f), (ScreenHeight * 0.63f), (ScreenHeight * 0.03f));
		ScriptExtensions.belnetecGuiBox(screenThumb, tex_pixelWhite, new Color(1, 1, 1, 0.2f));
		
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
		// Mathf.Repeat wraps the index into the map array. With 5 maps, an index of -1 becomes 4
		// and 5 becomes 0, which is how the neighbouring previews at ±1 are picked.
		GUI.Label(screenThumb, MODESManagementScript.gameMAPSArray[(int)Mathf.Repeat(GAME_HostedMap,MODESManagementScript.gameMAPSArray.Length)].name.ToUpper(), GUIstyle_Empty);
		
		
		// The arrow button is 0.2 of the height tall, and its width keeps the arrow texture's
		// aspect. A 64×256 texture at 1000 pixels high gives 200 × 0.25 = 50.
		float newbttnWidth = (ScreenHeight * 0.2f) * (bttnThumb_nxt.width/(float)bttnThumb_nxt.height);
		
		//Previous Map
		ScriptExtensions.belnetecGuiBox(new Rect(posX, posY, (ScreenHeight * 0.2f), (ScreenHeight * 0.2f)), MODESManagementScript.gameMAPSArray[(int)Mathf.Repeat(GAME_HostedMap - 1,MODESManagementScript.gameMAPSArray.Length)].preview, new Color(1, 1, 1, 0.7f));
		// The negative width draws from posX + 0.2H leftward, which mirrors the shadow so the same
		// texture serves the left thumbnail.
		GUI.DrawTexture(new Rect(posX + (ScreenHeight * 0.2f), posY, -(ScreenHeight * 0.2f), (ScreenHeight * 0.2f)), bttnThumbShad_nxt, ScaleMode.StretchToFill, true);
		// GUIstyle_Main is shared, so its backgrounds are set before each arrow button and
		// replaced before the next one.
		GUIstyle_Main.normal.background = bttnThumb_bck;
		GUIstyle_Main.hover.background = bttnThumbOvr_bck;
		// The previous arrow sits just left of the previous thumbnail.
		if(GUI.Button(new Rect(posX - newbttnWidth, posY, newbttnWidth, (ScreenHeight * 0.2f)), new GUIContent("", ""), GUIstyle_Main)){
			// The tags "lazy" and "free" and web-player builds only get an alert, and
			// GAME_HostedMap stays unchanged.
			if(NETManagement_Script.playerTag == "lazy"){
				AlertPrompt_Create("Unregistered players cannot change maps.");
			}
			else if(NETManagement_Script.playerTag == "free"){
				AlertPrompt_Create("Free players cannot change maps.");
			}
			else if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
				AlertPrompt_Create("Purchase/Use the downloadable version to access more maps.");
			}
			else{
				// Wraps by hand, so index 0 steps to Length - 1.
				GAME_HostedMap--;
				if(GAME_HostedMap < 0){
					GAME_HostedMap = MODESManagementScript.gameMAPSArray.Length - 1;
				}
				uiSnd_bttnClick();
				// Each map change is saved immediately.
				DATAManagementScript.saveGameOptions();
			}
		}
		
		
		
		
		// Moves right past the previous thumbnail (0.2H) and the current one (0.23H) to the next
		// thumbnail's slot.
		posX += (ScreenHeight * 0.23f) + (ScreenHeight * 0.2f);
		
		//Next Map
		ScriptExtensions.belnetecGuiBox(new Rect(posX, posY, (ScreenHeight * 0.2f), (ScreenHeight * 0.2f)), MODESManagementScript.gameMAPSArray[(int)Mathf.Repeat(GAME_HostedMap + 1,MODESManagementScript.gameMAPSArray.Length)].preview, new Color(1, 1, 1, 0.7f));
		GUI.DrawTexture(new Rect(posX, posY, (ScreenHeight * 0.2f), (ScreenHeight * 0.2f)), bttnThumbShad_nxt, ScaleMode.StretchToFill, true);
		GUIstyle_Main.normal.background = bttnThumb_nxt;
		GUIstyle_Main.hover.background = bttnThumbOvr_nxt;
		// The next arrow sits just right of the next thumbnail.
		if(GUI.Button(new Rect(posX + (ScreenHeight * 0.2f), posY, newbttnWidth, (ScreenHeight * 0.2f)), new GUIContent("", ""), GUIstyle_Main)){
			if(NETManagement_Script.playerTag == "lazy"){
				AlertPrompt_Create("Unregistered players cannot change maps.");
			}
			else if(NETManagement_Script.playerTag == "free"){
				AlertPrompt_Create("Free players cannot change maps.");
			}
			else if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
				AlertPrompt_Create("Purchase/Use the downloadable version to access more maps.");
			}
			else{
				// Wraps the last index back to 0.
				GAME_HostedMap++;
				if(GAME_HostedMap >= MODESManagementScript.gameMAPSArray.Length){
					GAME_HostedMap = 0;
				}
				uiSnd_bttnClick();
				DATAManagementScript.saveGameOptions();
			}
		}
		
		
		// Steps back 0.23H, so the current thumbnail starts right after the previous one and fills
		// the gap between the two neighbours.
		posX -= (ScreenHeight * 0.23f);
		
		//Current Map
		GUIstyle_Main.hover.background = tex_BttnOvr_empty;
		GUI.DrawTexture(new Rect(posX, posY, (ScreenHeight * 0.23f), (ScreenHeight * 0.23f)), MODESManagementScript.gameMAPSArray[(int)Mathf.Repeat(GAME_HostedMap,MODESManagementScript.gameMAPSArray.Length)].preview, ScaleMode.StretchToFill, true);	//	Preview of current Map
		GUIstyle_Main.normal.background = tex_initBttn_nrm;
		
		
		GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
		// Launch is a square of 17% of the height near the bottom-right corner.
		if(GUI.Button(new Rect(ScreenWidth * 0.85f, ScreenHeight * 0.78f, ScreenHeight * 0.17f, ScreenHeight * 0.17f), new GUIContent("LAUNCH", " Start your server with the current settings?"), GUIstyle_Main)){		//START SERVER
			uiSnd_bttnClick();
			// The server is started first, and then the current options are saved.
			NETManagement_Script.NET_startServer();
			DATAManagementScript.saveGameOptions();
		}
		GUIstyle_Main.alignment = TextAnchor.UpperLeft;
		
		
		// Clears the launch image so the tab buttons below draw as text only.
		GUIstyle_Main.normal.background = null;
		
		
		// Restarts the tab column at 20%, whatever the sub-menu draw left in the shared field. The
		// tabs fall at 0.20, 0.24, 0.28 and 0.32, and Back at 0.40.
		men_bttnOffsetY = 0.2f;
		//SERVER OPTIONS
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("SERVER OPTIONS", "Modify your server limitations and other settings."), GUIstyle_Main)){
			currentSubMenu = subMenu_serveropts;
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;
		

		
		//PLAYER OPTIONS
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("PLAYER OPTIONS", "Modify player related settings. [Your own LastManStanding game mode?]"), GUIstyle_Main)){
			currentSubMenu = subMenu_playeropts;
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;

		
		
		//GAME MODE OPTIONS
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("GAME OPTIONS", "Modify gametype settings to create matches of your liking. It's your game, play it your way."), GUIstyle_Main)){
			currentSubMenu = subMenu_gamemodeopts;
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;

		
		
		//TEAM OPTIONS
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("TEAM OPTIONS", "Change team play settings."), GUIstyle_Main)){
			currentSubMenu = subMenu_teamopts;
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.08f;
		
							
		//BACK
		if(GUI.Button(new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("BACK", "Return to Main Menu?"), GUIstyle_Main)	||	Input.GetKeyDown(KeyCode.Escape)){
			goto_mainmenu();
			uiSnd_bttnOpen();
		}
		//	Offset for next button.
		men_bttnOffsetY += 0.04f;

		//Display any helpful info for documenting the event.
		handleHelpInfoDisplay();
		
	}

	/// <summary>
	/// Returns true when any saved favourite appears as a substring of IP. The loop checks every
	/// entry and does not stop at the first match.
	/// </summary>
	bool ServerList_SearchFavorites(string IP){
		bool ret = false;

		for(int i = 0; i < ServerList_Favorites.Count; i++){
			if(IP.IndexOf(ServerList_Favorites[i]) != -1){
				ret = true;
			}
		}

		return ret;
	}

	/// <summary>
	/// Appends the stored entries to ServerList_Favorites without clearing it first, so a second
	/// call adds duplicates.
	/// </summary>
	void loadServerList_Favorites(){
		string[] favList = PlayerPrefsX.GetStringArray("savedServerList_Favorites");
		for(int i = 0; i < favList.Length; i++){
			ServerList_Favorites.Add(favList[i]);
		}
	}

	/// <summary>
	/// Copies the favourites list into an array, because PlayerPrefsX stores string arrays.
	/// </summary>
	void saveServerList_Favorites(){
		string[] Fav_UIDs = new string[ServerList_Favorites.Count];

		// An empty list clears the stored key, so removing the last favourite does not bring the
		// previously saved array back on the next load.
		if(ServerList_Favorites.Count == 0){
			PlayerPrefs.DeleteKey("savedServerList_Favorites");
			return;
		}

		for(int i = 0; i < ServerList_Favorites.Count; i++){
			Fav_UIDs[i] = ServerList_Favorites[i];
		}
		
		// A false return from SetStringArray is only logged, and the in-memory list is kept.
		if(!PlayerPrefsX.SetStringArray("savedServerList_Favorites", Fav_UIDs)){
			Debug.LogError("Could not save savedServerList_Favorites.");
		}
	}

	/// <summary>
	/// Each call labels the current sl_modeFilter_index and then advances it. Index -1 means "ALL".
	/// With N modes, the cycle runs ALL, mode 0, …, mode N-1 and back to ALL.
	/// </summary>
	void cycleServerList_modeFilters(){
		ServerList_modeFilter = string.Empty;

		// A mode's label gets a "pure " prefix and then a "team " prefix when those flags are set.
		if(sl_modeFilter_index != -1){
			if(MODESManagementScript.gameModeArray[sl_modeFilter_index].pureMatch == true){
				ServerList_modeFilter = "pure ";
			}
			if(MODESManagementScript.gameModeArray[sl_modeFilter_index].teamGame == true){
				ServerList_modeFilter += "team ";
			}
			ServerList_modeFilter += (ServerList_modeFilter = MODESManagementScript.gameModeArray[sl_modeFilter_index].Type);
		}
		else{
			ServerList_modeFilter = "ALL";
		}

		sl_modeFilter_index++;
		
		if(sl_modeFilter_index >= MODESManagementScript.gameModeArray.Length){
			sl_modeFilter_index = -1;
		}
	}

	/// <summary>
	/// Works like the mode cycle. Index -1 gives "ALL", any other index gives that map's name, and
	/// the index wraps to -1 after the last map.
	/// </summary>
	void cycleServerList_mapFilters(){
		if(sl_mapFilter_index != -1){
			ServerList_mapFilter = MODESManagementScript.gameMAPSArray[sl_mapFilter_index].name;
		}
		else{
			ServerList_mapFilter = "ALL";
		}
		
		sl_mapFilter_index++;
		
		if(sl_mapFilter_index >= MODESManagementScript.gameMAPSArray.Length){
			sl_mapFilter_index = -1;
		}
	}

	/// <summary>
	/// Advances first and then sets the flags. Index 1 hides locked servers, index 2 shows only
	/// locked ones, and any other index clears both. With a three-entry ServerList_lockFilter,
	/// index 3 clears both flags and wraps to 0.
	/// </summary>
	void cycleServerList_lockFilters(){
		sl_lockFilter_index++;
		serverList_lockdOnly = false;
		serverList_hideLockd = false;
		if(sl_lockFilter_index == 1){
			serverList_hideLockd = true;
		}
		else if(sl_lockFilter_index == 2){
			serverList_lockdOnly = true;
		}

		if(sl_lockFilter_index >= ServerList_lockFilter.Length){
			sl_lockFilter_index = 0;
		}
	}
}
