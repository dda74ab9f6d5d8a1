/*
 * Draws two immediate-mode GUI screens of the menu system: a server browser for joining games, and
 * a preferences hub that leads to graphics, controls and audio sub-menus. Both run inside the GUI
 * pass on every GUI event and lay out controls with the shared cursor men_bttnOffsetY, measured as
 * a fraction of ScreenHeight and reset at the start of each layout block. They also mutate the
 * shared GUIstyle_Main, GUIstyle_Sub and GUIstyle_Empty objects, so every style change applies to
 * all controls drawn after it, including those of whatever menu runs next. The browser reads three
 * parallel lists from NETManagement_Script by the same index: host data, auxiliary server details
 * and pings. It filters those rows with the user's inputs and turns row clicks into connection
 * attempts, password prompts or changes to the saved favorites.
 */
using UnityEngine;
using System.Collections.Generic;

//This script houses most of the menu logic and code, is what makes the game tick overall at large. 
public partial class _globalGameSetup : MonoBehaviour {
	
	//[START MENU] JOIN SCREEN
	void displayJoinGameMenu(){
		//Generic silver screen thing with black outlines
		GUI.DrawTexture(new Rect(0,0,ScreenWidth, ScreenHeight),
						tex_bgDarkEdges,
						ScaleMode.StretchToFill,
						true,
						1.0f);
		
		// Font sizes scale with ScreenHeight, e.g. 0.05 × 1080 = 54 px for the title, so the
		// layout keeps its proportions at any resolution.
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.05f * ScreenHeight);
		GUI.Label (new Rect(ScreenWidth* 0.01f, ScreenHeight* 0.01f, 300, 100),
					"JOIN",
					GUIstyle_Main);
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		
		// Holds the left column's x, y, width and height in pixels; y is overridden by
		// men_bttnOffsetY for each control.
		float[] bttnInfo = new float[4];
		//MenuButtons Pos and Size (0)=x (1)=y (2)=width (3)=height
		bttnInfo[0] = 	ScreenWidth* 0.02f;
		bttnInfo[1] = 	ScreenHeight* 0.27f;
		bttnInfo[2] = 	0.175f * ScreenWidth;
		bttnInfo[3] = 	0.04f * ScreenHeight;
		
		// The small step moves from a caption to its input field; the larger label step moves from
		// one caption-and-field group to the next.
		float bttnOffsetIncr = 0.022f;
		float bttnLabelOffsetIncr = 0.042f;
		men_bttnOffsetY = 0.45f;
		
		GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;
		GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.022f * ScreenHeight);
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.03f * ScreenHeight);
		GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
		
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
					new GUIContent("Direct Connect ",
					" Have the IP for someone hosting a Roots game? Enter it here."),
					GUIstyle_Empty);
		// Each increment moves the cursor down by a fraction of the screen, e.g. 0.45 + 0.022 =
		// 0.472, which is 509.76 px at 1080 high.
		men_bttnOffsetY+=bttnOffsetIncr;
		
		// The text field is capped at 25 characters and is written back to NET_DirectConnectIP on
		// every GUI event, so the field keeps its text across frames.
		NET_DirectConnectIP = GUI.TextField(new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]), NET_DirectConnectIP, 25, GUIstyle_Sub);
		
		if(GUI.Button (new Rect(bttnInfo[0]+bttnInfo[2], (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 0.5f, bttnInfo[3]),
					new GUIContent("Connect",
					" Join a server at the entered IP"),
					GUIstyle_Main)){
			doMenuLoading("Trying to Connect");
			// Uses the legacy Unity Network API with the port set on NETManagement_Script, then
			// stores a deadline ten seconds after the current Time.time in connectingTime.
			Network.Connect (NET_DirectConnectIP, NETManagement_Script.NET_ServerConnectionPort);
			NETManagement_Script.connectingTime = (Time.time + 10);
			uiSnd_bttnClick();
		}
		men_bttnOffsetY+=bttnLabelOffsetIncr;
		
		//Filter Search Input box
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
			new GUIContent("Search ",
					"Filter servers by your own criteria"),
			GUIstyle_Empty);
		
		men_bttnOffsetY+=bttnOffsetIncr;
		// The search text is matched later against each row's name, map and mode. An empty string
		// turns that filter off.
		serverList_Search = GUI.TextField(new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]), serverList_Search, 25, GUIstyle_Sub);
		
		
		
		men_bttnOffsetY+=0.06f;
		
		//Ping
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
					"Ping range: ",
					GUIstyle_Empty);
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		men_bttnOffsetY+=bttnOffsetIncr;
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
			"MIN ",
			GUIstyle_Empty);
		// The ping fields allow at most three characters and the player fields at most two.
		serverList_minPing = GUI.TextField(
			new Rect(	bttnInfo[0] + ScreenHeight * 0.05f,
						(ScreenHeight* men_bttnOffsetY),
						ScreenHeight * 0.1f,
						bttnInfo[3]),
						serverList_minPing, 3, GUIstyle_Sub);
		// Stripping every non-digit means the later float.Parse calls get only digits; empty
		// strings are skipped before parsing. With the three-character cap, ping bounds range from
		// 0 to 999.
		serverList_minPing = System.Text.RegularExpressions.Regex.Replace(serverList_minPing, "[^0-9]", "");
		GUI.Label (new Rect(bttnInfo[0] + ScreenWidth * 0.13f, (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
			"MAX ",
			GUIstyle_Empty);
		serverList_maxPing = GUI.TextField(
			new Rect(	bttnInfo[0] + ScreenWidth * 0.17f,
						(ScreenHeight* men_bttnOffsetY),
						ScreenHeight * 0.1f,
						bttnInfo[3]),
						serverList_maxPing, 3, GUIstyle_Sub);
		serverList_maxPing = System.Text.RegularExpressions.Regex.Replace(serverList_maxPing, "[^0-9]", "");
		
		men_bttnOffsetY+=bttnLabelOffsetIncr;
		
		//Players
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
					"Player range: ",
					GUIstyle_Empty);
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		men_bttnOffsetY+=bttnOffsetIncr;
		GUI.Label (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
			"MIN ",
			GUIstyle_Empty);
		serverList_minPlayer = GUI.TextField(
			new Rect(	bttnInfo[0] + ScreenHeight * 0.05f,
						(ScreenHeight* men_bttnOffsetY),
						ScreenHeight * 0.1f,
						bttnInfo[3]),
						serverList_minPlayer, 2, GUIstyle_Sub);
		serverList_minPlayer = System.Text.RegularExpressions.Regex.Replace(serverList_minPlayer, "[^0-9]", "");
		GUI.Label (new Rect(bttnInfo[0] + ScreenWidth * 0.13f, (ScreenHeight* men_bttnOffsetY), bttnInfo[2], bttnInfo[3]),
			"MAX ",
			GUIstyle_Empty);
		serverList_maxPlayer = GUI.TextField(
			new Rect(	bttnInfo[0] + ScreenWidth * 0.17f,
						(ScreenHeight* men_bttnOffsetY),
						ScreenHeight * 0.1f,
						bttnInfo[3]),
						serverList_maxPlayer, 2, GUIstyle_Sub);
		serverList_maxPlayer = System.Text.RegularExpressions.Regex.Replace(serverList_maxPlayer, "[^0-9]", "");
		
		
		men_bttnOffsetY+=0.06f;
		GUIstyle_Sub.alignment = TextAnchor.MiddleLeft;
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		
		// Each filter button runs a cycle method that steps its filter to the next value, and the
		// label beside it shows the current value.
		if(GUI.Button (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					new GUIContent("Mode Filter",
					"Determine what game modes are displayed."),
					GUIstyle_Sub)){
			cycleServerList_modeFilters();
		}
		GUI.Label (new Rect(bttnInfo[0] + bttnInfo[2] * 0.7f, (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					ServerList_modeFilter,
					GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		if(GUI.Button (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					new GUIContent("Map Filter",
					"Determine what game maps are displayed."),
					GUIstyle_Sub)){
			cycleServerList_mapFilters();
		}
		GUI.Label (new Rect(bttnInfo[0] + bttnInfo[2] * 0.7f, (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					ServerList_mapFilter,
					GUIstyle_Empty);
		men_bttnOffsetY+=0.05f;
		if(GUI.Button (new Rect(bttnInfo[0], (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					new GUIContent("Password Filter",
					"Determine what game maps are displayed."),
					GUIstyle_Sub)){
			cycleServerList_lockFilters();
		}
		// sl_lockFilter_index must stay within the bounds of ServerList_lockFilter, or this
		// indexer throws while drawing.
		GUI.Label (new Rect(bttnInfo[0] + bttnInfo[2] * 0.7f, (ScreenHeight* men_bttnOffsetY), bttnInfo[2] * 1.35f, bttnInfo[3]),
					ServerList_lockFilter[sl_lockFilter_index],
					GUIstyle_Empty);
		
		
		// The tab that is not selected is tinted grey. GUI.color is reset to white right after
		// each button, so the tint affects only that tab.
		if(ServerList_listCategory != ServerList_listCategories.net) {GUI.color = new Color(0.7f,0.7f,0.7f,1);}
		if(GUI.Button (new Rect(ScreenWidth* 0.28f, ScreenHeight* 0.03f, 0.2f * ScreenHeight, 0.05f * ScreenHeight),
					new GUIContent("INTERNET",
					"Shows all internet servers."),
					GUIstyle_Main)){
			ServerList_listCategory = ServerList_listCategories.net;
			uiSnd_bttnOpen();
		}
		GUI.color = Color.white;
		
		if(ServerList_listCategory != ServerList_listCategories.favs) {GUI.color = new Color(0.7f,0.7f,0.7f,1);}
		if(GUI.Button (new Rect(ScreenWidth* 0.28f + 0.2f * ScreenHeight, ScreenHeight* 0.03f, 0.2f * ScreenHeight, 0.05f * ScreenHeight),
					new GUIContent("FAVORITES",
					"Shows servers you've deemed worthy of playing."),
					GUIstyle_Main)){
			ServerList_listCategory = ServerList_listCategories.favs;
			uiSnd_bttnOpen();
		}
		GUI.color = Color.white;
		
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		GUIstyle_Main.alignment = TextAnchor.UpperLeft;
		
		// The cursor is reset to 0.2 for the top-left action buttons, which sit above the filter
		// panel drawn earlier.
		men_bttnOffsetY = 0.2f;
		
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight),
					new GUIContent("FIND GAMES",
					" Grab a list of all games currently being played."),
					GUIstyle_Main)){
			NETManagement_Script.refreshHostList();
			uiSnd_bttnClick();
		}
		men_bttnOffsetY+=0.08f;
		
		// Because && binds tighter than ||, Escape is ignored while menuLoading is true, but
		// clicking BACK still works during loading.
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight),
					new GUIContent("BACK",
					" Return to Main Menu?"),
					GUIstyle_Main) ||
			Input.GetKeyDown(KeyCode.Escape)&& menuLoading == false){
			goto_mainmenu();
			// Setting refreshTime to zero on leaving is handed to NETManagement_Script along with
			// the menu change.
			NETManagement_Script.refreshTime = 0.0f;
			uiSnd_bttnOpen();
		}
		
		// The header loop and the row loop both add these indents in the same order, so each row's
		// text lines up under its column title.
		float indent_modeText = ScreenWidth *  0.025f;
		float indent_mapText = ScreenWidth *  0.22f;
		float indent_GameModeText = ScreenWidth *  0.13f;
		float indent_playersText = ScreenWidth *  0.08f;
		float indent_pingText = ScreenWidth *  0.07f;
		
		
		//First create the column text
			GUI.color = new Color(1,1,1,0.5f);
			// The header row uses serverList_scrollMenuRect and serverList_serverBttnSizeY, which
			// are only assigned inside the list block below. On a frame before any list exists,
			// the header uses whatever values those fields already hold.
			serverList_serverBttnRect = new Rect(ScreenWidth* 0.283f, ScreenHeight* 0.1f - ScreenHeight* 0.03f,
				serverList_scrollMenuRect.width - ScreenWidth* 0.03f,
				serverList_serverBttnSizeY
			);
			
			serverList_serverBttnRect.x += indent_modeText;
			GUI.Label (serverList_serverBttnRect,
				"Server Name",
				GUIstyle_Empty);
			serverList_serverBttnRect.x += indent_mapText;
			GUI.Label (serverList_serverBttnRect,
				"Map",
				GUIstyle_Empty);
			serverList_serverBttnRect.x += indent_GameModeText;
			GUI.Label (serverList_serverBttnRect,
				"Mode",
				GUIstyle_Empty);
			serverList_serverBttnRect.x += indent_playersText;
			GUI.Label (serverList_serverBttnRect,
				"Players",
				GUIstyle_Empty);
			serverList_serverBttnRect.x += indent_pingText;
			GUI.Label (serverList_serverBttnRect,
				"Ping",
				GUIstyle_Empty);
			GUI.color = Color.white;
		
		
		//Got yourself a list there buddeh?
		if(NETManagement_Script.serverListData!=null){
			
			//the scroll menu- define tis shit like a width, height etc... also rows/columns and shit
			serverList_serverBttnSizeY = ScreenHeight* 0.045f;
			// The scroll area starts at 28% of the width and 10% of the height and fills the rest
			// of the screen except a small right and bottom margin.
			serverList_scrollMenuRect = new Rect(ScreenWidth* 0.28f, ScreenHeight* 0.1f, ScreenWidth - ScreenWidth* 0.29f, ScreenHeight - ScreenHeight* 0.11f);
			float bttnAlpha = 0.4f;
			//Smaller text!
			GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.022f * ScreenHeight);
			
			// The content height is the row height times the full list count, not the count that
			// passes the filters. With filters active, the scroll range can be taller than the
			// rows shown.
			serverList_scrollPosition = GUI.BeginScrollView (serverList_scrollMenuRect, serverList_scrollPosition,
				new Rect(	0,
							0 + ScreenHeight* 0.02f,
							0,
							serverList_serverBttnSizeY * NETManagement_Script.serverListData.Count
				),
				false, false);
					
			//Build a row for every server
			int buildColumnStep = 0;
			// serverListAuxData and serverListPings are read with the same index i as
			// serverListData, so both must be at least as long as serverListData.
			for(var i=0; i<NETManagement_Script.serverListData.Count; i++){
				GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
				
				
				//Prepare for filters - the serverName, mapname and gamemode name are the ones to look for the input filter
					//Compile a string out of them, if a search does not detect inside the compilation, don't display it.
				
				if(ServerList_listCategory == ServerList_listCategories.favs){
					// Favorites are keyed by the host's first IP string (ip[0]), so a host listed
					// with a different first address counts as a separate favorite.
					if(!ServerList_SearchFavorites(NETManagement_Script.serverListData[i].ip[0])){
						continue;
					}
				}
				
				string serverName = NETManagement_Script.serverListAuxData[i].name;
				// The auxiliary mode value must be a valid index into gameModeArray, or this
				// lookup throws partway through the draw.
				string serverGameMode = MODESManagementScript.gameModeArray[NETManagement_Script.serverListAuxData[i].mode].name;
				
				//Check Feature filter
				if(ServerList_modeFilter != "ALL"){
					// These substring checks are case-sensitive and look for "pure" and "team" in
					// the server's name, not in its mode record.
					if(ServerList_modeFilter.IndexOf("pure") != -1){
						if(serverName.IndexOf("pure") == -1){
							continue;
						}
					}
					if(ServerList_modeFilter.IndexOf("team") != -1){
						if(serverName.IndexOf("team") == -1){
							continue;
						}
					}
					//Note- works because GM names do not overlap, eg, tdm != dm
					if(ServerList_modeFilter.IndexOf(MODESManagementScript.gameModeArray[NETManagement_Script.serverListAuxData[i].mode].Type) == -1){
						continue;
					}
				}
				
				string serverMapName = NETManagement_Script.serverListAuxData[i].map;
				//Check Map filter
				if(ServerList_mapFilter != "ALL"){
					// The map filter passes a row when the row's map name appears anywhere inside
					// the filter string.
					if(ServerList_mapFilter.IndexOf(serverMapName) == -1){
						continue;
					}
				}
				
				//This server's game mode type. eg. "team ffa". 
				string actualMode = string.Empty;
				// StartsWith is case-sensitive, so only names beginning with a capital "Team" get
				// the "team " prefix in the Mode column.
				if(serverGameMode.StartsWith("Team")){actualMode = "team "+MODESManagementScript.gameModeArray[NETManagement_Script.serverListAuxData[i].mode].Type;}
				else{actualMode = MODESManagementScript.gameModeArray[NETManagement_Script.serverListAuxData[i].mode].Type;}
				
				// The three strings are joined with no separator, so a search can match across a
				// boundary. For example, name "Alpha" plus map "Dock" gives "AlphaDock", which
				// matches the search "aD".
				string filterThoseBitches = serverName+serverMapName+serverGameMode;
				
				
				
				
				
				if(serverList_Search.Length> 0 &&filterThoseBitches.IndexOf(serverList_Search)==-1){
						continue;
					}
				
				// The player count is compared with the parsed bounds, and either bound applies
				// only when its field is non-empty. For example, a minimum of "4" hides a server
				// with 2 players, and an empty maximum sets no upper limit.
				if((serverList_minPlayer.Length > 0 && NETManagement_Script.serverListData[i].connectedPlayers < float.Parse(serverList_minPlayer)) || (serverList_maxPlayer.Length > 0 && NETManagement_Script.serverListData[i].connectedPlayers > float.Parse(serverList_maxPlayer))){
					continue;
				}
				
				// serverList_hideLockd and serverList_lockdOnly are read here independently. If
				// both are true, every row is skipped.
				if(serverList_hideLockd){
					if(NETManagement_Script.serverListData[i].passwordProtected){
						continue;
					}
				}
				if(serverList_lockdOnly){
					if(!NETManagement_Script.serverListData[i].passwordProtected){
						continue;
					}
				}
				
				// Rows are placed by buildColumnStep, which counts only rows that passed every
				// filter, so hidden rows leave no gaps. For example, with ScreenHeight 1000 the
				// row height is 45, and the third shown row (step 2) sits at 30 + 90 = 120.
				serverList_serverBttnRect = new Rect(0, ScreenHeight* 0.03f + (serverList_serverBttnSizeY *buildColumnStep), serverList_scrollMenuRect.width - ScreenHeight* 0.03f, serverList_serverBttnSizeY);
				
				
				//Textbad with tiny information shit here
				string bttnInformation = string.Empty;
				if(NETManagement_Script.serverListAuxData[i].version == belnetecVar_Empty){
					bttnInformation = "VERSION MIS-MATCH\n\nServer Obsolete";
					// Rows whose version equals belnetecVar_Empty are listed only in dev builds.
					if(!GAME_isDEV){continue;}
				}
				else if(NETManagement_Script.serverListAuxData[i].version != GAME_CurrentVersion){
					bttnInformation = "WRONG SERVER VERSION\n\nCurrent game version: "+GAME_CurrentVersion+"\n"+"Server game version: "+NETManagement_Script.serverListAuxData[i].version;
					// Outside dev builds, wrong-version rows are skipped unless the server's
					// version equals the literal checked here.
					if(!GAME_isDEV&&NETManagement_Script.serverListAuxData[i].version != 0.71f){continue;}
				}
				else{
					// Matching-version rows get a tooltip built from the mode name and the
					// server's rule settings. Lives appear only when that value differs from
					// belnetecVar_Empty.
					bttnInformation += serverGameMode;
					//If the game mode is a team game, provide friendlyfire info
					if(serverGameMode.StartsWith("team")){
						bttnInformation += "\nFriendlyFire: "+NETManagement_Script.serverListAuxData[i].FF;
					}
					if(NETManagement_Script.serverListAuxData[i].lives!=belnetecVar_Empty){
						bttnInformation += "\nLives: "+NETManagement_Script.serverListAuxData[i].lives;
					}
					
					bttnInformation += "\nVotekicking: "+NETManagement_Script.serverListAuxData[i].voteKick;
					bttnInformation += "\nGame mode voting: "+ NETManagement_Script.serverListAuxData[i].voteMode;
					bttnInformation += "\nWeapon voting: "+ NETManagement_Script.serverListAuxData[i].voteWeap;
					bttnInformation += "\nMap voting: "+ NETManagement_Script.serverListAuxData[i].voteMap;
				}
				// This runs for every row that reaches here with the mismatch text, and it checks
				// for any left-click in the current event, not a click inside this row's
				// rectangle. Because mismatch rows are skipped outside dev builds, the prompt can
				// only appear in dev builds.
				if(bttnInformation.StartsWith("VERSION MIS-MATCH") && Input.GetMouseButtonDown(0) && GAME_CurrentVersion< NETManagement_Script.serverListAuxData[i].version){
					uiSnd_bttnError();
					QuestionPrompt_Create("requestGameUpdate", "Download newest version?", "Your game version is outdated.\n\nCurrent version: "+GAME_CurrentVersion+"\nServer version: "+NETManagement_Script.serverListAuxData[i].version);
				}
				
				string playerCount = NETManagement_Script.serverListData[i].connectedPlayers + "/" + NETManagement_Script.serverListData[i].playerLimit;
				
				string pingRate = string.Empty;
				// The ping range filter applies only after a ping has finished. Rows with pending
				// pings show "..." and pass the filter no matter what the bounds are.
				if(NETManagement_Script.serverListPings[i].isDone == true){
					if((serverList_minPing.Length > 0 && NETManagement_Script.serverListPings[i].time < float.Parse(serverList_minPing)) || (serverList_maxPing.Length > 0 && NETManagement_Script.serverListPings[i].time > float.Parse(serverList_maxPing))){
						continue;
					}
					pingRate = string.Empty + NETManagement_Script.serverListPings[i].time + " ms";
				}
				else{
					pingRate = "...";
				}
				
				//Button Display is a sub-menu
				GUIstyle_Empty.normal.background = tex_defBttn_nrm;
				GUI.backgroundColor = new Color(0,0,0,bttnAlpha);
				// The row background is a label with empty text whose tooltip is the info string,
				// so hovering the row sets GUI.tooltip to it.
				GUI.Label (serverList_serverBttnRect,
					new GUIContent(string.Empty,
					bttnInformation),
					GUIstyle_Empty);
				GUI.backgroundColor = Color.white;
				// The row's x position is then advanced by each column indent in turn, starting
				// with a small inset for the lock icon.
				serverList_serverBttnRect.x += ScreenHeight* 0.01f;
				
					if(NETManagement_Script.serverListData[i].passwordProtected){
						ScriptExtensions.belnetecGuiBox(new Rect(serverList_serverBttnRect.x, serverList_serverBttnRect.y, ScreenHeight* 0.04f, ScreenHeight* 0.04f), ServerListIcon_Locked, Color.white);
					}
					GUIstyle_Empty.normal.background = null;
					
					
					// Rows whose aux data marks them joinable are tinted green until the tint is
					// reset below.
					if(NETManagement_Script.serverListAuxData[i].canJoin){GUI.color = new Color(0.6f,1.0f,0.6f,1);}
					serverList_serverBttnRect.x += indent_modeText;
					GUI.Label (serverList_serverBttnRect,
						serverName,
						GUIstyle_Empty);
					serverList_serverBttnRect.x += indent_mapText;
					GUI.Label (serverList_serverBttnRect,
						serverMapName,
						GUIstyle_Empty);
					serverList_serverBttnRect.x += indent_GameModeText;
					GUI.Label (serverList_serverBttnRect,
						actualMode,
						GUIstyle_Empty);
					serverList_serverBttnRect.x += indent_playersText;
					GUI.Label (serverList_serverBttnRect,
						playerCount,
						GUIstyle_Empty);
					serverList_serverBttnRect.x += indent_pingText;
					GUI.Label (serverList_serverBttnRect,
						pingRate,
						GUIstyle_Empty);
					
					GUI.color = Color.white;
					
					//Favorite Button
					if(!ServerList_SearchFavorites(NETManagement_Script.serverListData[i].ip[0])){GUIstyle_Empty.normal.background = ServerListIcon_Favorite_n;}else{GUIstyle_Empty.normal.background = ServerListIcon_Favorite_y;}
					serverList_serverBttnRect.x += ScreenWidth* 0.05f;
					if(GUI.Button(new Rect(serverList_serverBttnRect.x, serverList_serverBttnRect.y, ScreenHeight* 0.04f, ScreenHeight* 0.04f),
						new GUIContent(string.Empty,
						"Add this server to your favorties"),
						GUIstyle_Empty)){
						if(!ServerList_SearchFavorites(NETManagement_Script.serverListData[i].ip[0])){
							ServerList_Favorites.Add(NETManagement_Script.serverListData[i].ip[0]);
						}else{
							ServerList_Favorites.Remove(NETManagement_Script.serverListData[i].ip[0]);
						}
						saveServerList_Favorites();
						uiSnd_bttnClick();
					}
					serverList_serverBttnRect.x += ScreenWidth* 0.035f;
					
					//Join IP Specific
					GUIstyle_Empty.normal.background = tex_labelButtn;
					GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
					if(GUI.Button (new Rect(serverList_serverBttnRect.x, serverList_serverBttnRect.y, ScreenHeight* 0.07f, ScreenHeight* 0.04f),
							new GUIContent("JOIN",
							string.Empty),
							GUIstyle_Empty)){
						//Locked servers ask for a password first
						if(NETManagement_Script.serverListData[i].passwordProtected){
							// For locked servers, the host is stored in selectedServer so the
							// password prompt (id "PROMPT_connectToIP") knows which server to
							// connect to afterwards.
							stringPrompt_Create("LOCKED", "This server is locked.\nEnter password:", true, "PROMPT_connectToIP");
							NETManagement_Script.selectedServer = NETManagement_Script.serverListData[i];
							uiSnd_bttnError();
						}
						else{
							doMenuLoading("Trying to Connect");
							// Connecting with the HostData object directly, rather than a typed
							// IP, uses the same ten-second connectingTime deadline as the direct
							// connect.
							Network.Connect (NETManagement_Script.serverListData[i]);
							NETManagement_Script.connectingTime = (Time.time + 10);
							uiSnd_bttnClick();
						}
					}
					
					// The row alpha alternates between 0.4 and 0.3 for each shown row, which
					// stripes the visible rows evenly.
					if(bttnAlpha == 0.4f){bttnAlpha = 0.3f;}else{bttnAlpha = 0.4f;}
					
				GUIstyle_Empty.normal.background = null;
				buildColumnStep ++;
				GUI.enabled = true;	
			}	//end of for loop
			
			// This closes the scroll view opened above; it stays inside the null check so the
			// begin and end calls always pair.
			GUI.EndScrollView();
			
		} //END OF LIST STUFF
		// The alignment is reset so menus drawn after this one don't inherit the row alignment.
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		
		// The translucent frame is drawn with the last stored scroll rect, so it also appears
		// while no server list exists.
		ScriptExtensions.belnetecGuiBox(serverList_scrollMenuRect, tex_pixelWhite, new Color(0.5f,0.5f,0.5f,0.2f));
		
		handleHelpInfoDisplay();
	}


	
	/// <summary>
	/// Draws the preferences hub. The active sub-menu is drawn first, then the title and left-hand
	/// buttons on top of it. currentSubMenu chooses which sub-menu is shown and stays set across
	/// frames until another button changes it.
	/// </summary>
	void displayPreferencesMenu(){
		//Generic silver screen thing with black outlines
		GUI.DrawTexture(new Rect(0,0,ScreenWidth, ScreenHeight),
						tex_bgDarkEdges,
						ScaleMode.StretchToFill,
						true,
						1.0f);
		
		// These sizes and alignments are set before the sub-menu call so the sub-menus draw with
		// them.
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
		GUIstyle_Sub.alignment = TextAnchor.MiddleLeft;
		
		// A currentSubMenu value that matches none of the three constants (such as the 0 set by
		// BACK) draws no sub-menu.
		if(currentSubMenu == subMenu_keysconfig){displayKeyConfigOptsSubMenu();}
		else if(currentSubMenu == subMenu_graphicsConfig){displayGraphicsOptsSubMenu();}
		else if(currentSubMenu == subMenu_audioConfig){displayAudioOptsSubMenu();}
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.05f * ScreenHeight);
		GUI.Label (new Rect(ScreenWidth* 0.01f, ScreenHeight* 0.01f, 0.5f * ScreenHeight, 0.1f * ScreenHeight),
					"PREFERENCES",
					GUIstyle_Main);
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		
		men_bttnOffsetY = 0.20f;
		
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight),
					new GUIContent("GRAPHICS",
					" Tweak display settings to your liking."),
					GUIstyle_Main)){
			currentSubMenu = subMenu_graphicsConfig;
			uiSnd_bttnOpen();
		}
		men_bttnOffsetY+=0.04f;
		
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight),
					new GUIContent("CONTROLS",
					" Modify keybindings and mouse settings."),
					GUIstyle_Main)){
			currentSubMenu = subMenu_keysconfig;
			uiSnd_bttnOpen();
		}
		men_bttnOffsetY+=0.04f;
		
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight),
					new GUIContent("AUDIO",
					" Tweak volume and other audio settings."),
					GUIstyle_Main)){
			currentSubMenu = subMenu_audioConfig;
			uiSnd_bttnOpen();
		}
		men_bttnOffsetY+=0.04f;
		
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.03f * ScreenHeight),
					new GUIContent("RESET DATA",
					" Clears your progression!"),
					GUIstyle_Main)){
			// The reset is only requested here; clearing the data depends on the answer to the
			// "pref_ClearPlayerData" question prompt. The audio sub-menu is also selected.
			QuestionPrompt_Create("pref_ClearPlayerData", "Reset your progress?", "This cannot be reversed.\n");
			currentSubMenu = subMenu_audioConfig;
			uiSnd_bttnClick();
		}
		men_bttnOffsetY+=0.08f;

		
		// Unlike the join menu, Escape here is not gated by menuLoading.
		if(GUI.Button (new Rect(ScreenWidth* 0.03f, ScreenHeight* men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight),
					new GUIContent("BACK",
					" Return to Main Menu?"),
					GUIstyle_Main) ||
			Input.GetKeyDown(KeyCode.Escape)){
			// Leaving returns to men_PreviousMenu and clears any pending key rebind (WAITINGONKEY
			// and KEYTOCHANGE_ID = -1), so a later visit doesn't resume waiting for a key. Options
			// are saved on each exit.
			currentSubMenu = 0;
			currentGameMenu = men_PreviousMenu;
			// Only a return to the main menu also calls goto_mainmenu. Other previous menus are
			// restored just by setting currentGameMenu.
			if(men_PreviousMenu == GameMenu_MainMenu){
				goto_mainmenu();
			}
			WAITINGONKEY = false;
			KEYTOCHANGE_ID = -1;
			DATAManagementScript.saveGameOptions();
			uiSnd_bttnOpen();
		}

		men_bttnOffsetY+=0.04f;
		
		handleHelpInfoDisplay();
	}
}
