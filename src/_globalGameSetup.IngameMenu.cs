/*
 * Draws the in-game pause menu with Unity's immediate-mode GUI as a left-hand column of buttons.
 * The shared field men_bttnOffsetY holds the next row's position as a fraction of screen height,
 * and each row advances it by 0.05. Which buttons appear depends on whether this peer is the
 * server, on Game_isBOOTCAMP, and on whether the current mode is a team game. Some buttons only
 * set currentSubMenu. After the main column, a second column at 0.32 of screen width draws that
 * submenu's choices, which act locally on the server or go to the server by RPC from a client.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour
{
	/// <summary>
	/// GUI.Button returns true only on the pass where the click lands, so each call redraws every
	/// button and handles at most that click.
	/// </summary>
	private void displayIngameMenu()
	{
		GUI.DrawTexture ( new Rect(0 ,0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1f);
		
		
		// The column starts at 15% of screen height. Each button is 0.05 of height tall, the same
		// as the step, so rows sit flush.
		men_bttnOffsetY = 0.15f;
		
		// The font scales with screen height: at 1080 px, 0.04 * 1080 = 43.2, which floors to 43.
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		
		// Width is 0.5 of screen height, not width, so the button keeps its proportions on wide
		// screens. The second GUIContent string is the tooltip.
		if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("OPTIONS", " Modify controls, video, audio and other game settings."), GUIstyle_Main  ) )
		{
			// Remembers the menu that was open so the preferences screen has one to return to.
			men_PreviousMenu = currentGameMenu;
			currentGameMenu = GameMenu_Preferences;
			
			uiSnd_bttnOpen();
		}
		
		men_bttnOffsetY+= 0.05f;
	
		
		if ( Network.isServer )//Make sure you're a server
		{
			
			if ( !Game_isBOOTCAMP )
			{
				// The team-change row and its offset step only exist in team modes, so in other
				// modes KICK PLAYER moves up a row.
				if ( MODESManagementScript.gameModeArray[currentGameMode].teamGame )
				{
					if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("CHANGE PLAYERS TEAM", " You are the server, change a specific player's team, no questions asked."), GUIstyle_Main  ) )
					{
						currentSubMenu = subMenu_playrToChangeTeamOpts;
						uiSnd_bttnOpen();
					}
					
					men_bttnOffsetY+= 0.05f;
				}
				
				if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("KICK PLAYER", " You are the server, kick a specific player, no questions asked. Kicking players consistently without good reason can affect your server's reputation."), GUIstyle_Main  ) )
				{
					currentSubMenu = subMenu_playrToKickOpts;
						
					uiSnd_bttnOpen();
				}
				
				men_bttnOffsetY+= 0.05f;
				
				
			}
			
			
			if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("LEAVE GAME", " Exit to the main menu? The game is still in BETA, someone else will not gain server control, this will kick all players on your server. Please refrain from doing this if it's to ruin someone elses game."), GUIstyle_Main  ) )
			{
				uiSnd_bttnClick();
				NETManagement_Script.NET_closeServer();
			}
			
			men_bttnOffsetY+= 0.05f;
			
			
			if ( !Game_isBOOTCAMP )
			{
				if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("END GAME", " Ends the current match. A winner is still declared if possible."), GUIstyle_Main  ) )
				{
					uiSnd_bttnClick();
					// The match is ended before the winner is requested.
					GAME_svr_endMatch();
					GAME_GETMatchWinner();
					
				}
				
				men_bttnOffsetY+= 0.05f;
			}
			
		}
		else //Client
		{
			if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("CHANGE TEAM", " Switches you to the other team, your score remains the same."), GUIstyle_Main  ) )
			{
				currentSubMenu = subMenu_playrNewTeamOpts;
				uiSnd_bttnOpen();

			}
			
			men_bttnOffsetY+= 0.05f;
			
			if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("VOTE KICK", " Starts a voting session where players vote to kick a player you choose."), GUIstyle_Main  ) )
			{
				currentSubMenu = subMenu_clientPlayrToKickOpts;
				uiSnd_bttnOpen();
			}
			
			men_bttnOffsetY+= 0.05f;
			
			if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("LEAVE GAME", " Quits to the main menu, any items you've found will be discarded."), GUIstyle_Main  ) )
			{
				
				// When ALPHABUILD is set, leaving also quits the whole application after the
				// connection is closed.
				NETManagement_Script.NET_closeServer();
				
				uiSnd_bttnClick();
				
				if ( ALPHABUILD )
				{
					Application.Quit();
				}
			}
			
			
			men_bttnOffsetY+= 0.05f;
		}
		
		// This extra step leaves a blank row before RETURN TO GAME. For a client: OPTIONS 0.15,
		// CHANGE TEAM 0.20, VOTE KICK 0.25, LEAVE 0.30, then 0.35 plus this step puts RETURN at
		// 0.40.
		men_bttnOffsetY+= 0.05f;
		
		if ( GUI.Button( new Rect(ScreenWidth * 0.03f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), new GUIContent("RETURN TO GAME", " Close the menu and resume play."), GUIstyle_Main  ) )
		{

			disableMouse();
			currentGameMenu = GameMenu_playing;
			
			// The null check means the menu still closes when no local player entry exists; only
			// the player_inMenu flag is skipped.
			if ( NETManagement_Script.localPlayerDataEntry != null )
			{
				NETManagement_Script.localPlayerDataEntry.playerScript.player_inMenu = false;
			}
			
			uiSnd_bttnClick();

		}
		
		
		men_bttnOffsetY+= 0.05f;
		
		
		//Kick / change team submenus
		
		if ( currentSubMenu == subMenu_playrToChangeTeamOpts )
		{
			// One submenu is drawn per pass, after the main column. Each submenu resets
			// men_bttnOffsetY to 0.2 and draws at 0.32 of screen width.
			display_ServerChangePlayerTeamOpts();
		}
		else if ( currentSubMenu == subMenu_playrNewTeamOpts )
		{
			display_ChangeTeamSelectionOpts();
		}
		else if ( currentSubMenu == subMenu_playrToKickOpts )
		{
			display_ServerKickPlayerOpts();
		}
		else if ( currentSubMenu == subMenu_clientPlayrToKickOpts )
		{
			display_clientPlayrToKickOpts();
		}
		
	}
	
	/// <summary>
	/// Picking a player stores it in playerSelectedForProcessing and opens the team-selection
	/// submenu. That submenu's server branch reads this field.
	/// </summary>
	private void display_ServerChangePlayerTeamOpts()
	{
		men_bttnOffsetY = 0.2f;
		
		foreach ( PlayerData currentPD in NETManagement_Script.playerList )
		{
			if ( GUI.Button( new Rect(ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), currentPD.playerName, GUIstyle_Sub  ) )
			{
				playerSelectedForProcessing = currentPD;
				currentSubMenu = subMenu_playrNewTeamOpts;
				
				uiSnd_bttnClick();
			}
			
			men_bttnOffsetY+= 0.05f;
		}
	}
	
	
	/// <summary>
	/// Saves GUI.backgroundColor before tinting each team button and restores it after the loop, so
	/// later GUI draws are not tinted.
	/// </summary>
	private void display_ChangeTeamSelectionOpts()
	{
		men_bttnOffsetY = 0.2f;
		
		//Keep this for reference
		Color	defaultBackgroundColor =	GUI.backgroundColor;
		
		for ( int i = 0; i <  MATCH_NumberOfTeams; i++)
		{
			// The colour comes from the odd entries of GAME_teamColorArr: team 0 reads index 1 and
			// team 1 reads index 3. The array therefore needs at least 2 * MATCH_NumberOfTeams
			// entries.
			GUI.backgroundColor = GAME_teamColorArr[(i*2) + 1];
			
			// The button has no label; the team is shown only by its tint.
			if ( GUI.Button( new Rect(ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), string.Empty, GUIstyle_Sub  ) )
			{
				// The server moves the player picked earlier by playerID. A client sends its own
				// initialPlayerViewID, so it can only move itself.
				if ( Network.isServer )
				{
					//Server
					NETManagement_Script.CLIENT_RequestTeamChange( playerSelectedForProcessing.playerID, i );
				}
				else
				{
					//Client
					networkView.RPC("CLIENT_RequestTeamChange", RPCMode.Server,  SPAWNManagement_Script.initialPlayerViewID, i );
				}
				
				currentSubMenu = 0;
				uiSnd_bttnClick();				
			}
			
			men_bttnOffsetY+= 0.05f;
		}
		
		//Reapply default background color
		GUI.backgroundColor = 	defaultBackgroundColor;
	}
	
	private void display_ServerKickPlayerOpts()
	{
		men_bttnOffsetY = 0.2f;
		
		foreach ( PlayerData currentPD in NETManagement_Script.playerList )
		{
			if ( GUI.Button( new Rect(ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), currentPD.playerName, GUIstyle_Sub  ) )
			{
				// The kick targets the owner of the player's network view and happens right away,
				// with no vote.
				NETManagement_Script.SERVER_KickPlayer(currentPD.playerScript.networkView.owner);
				currentSubMenu = 0;
				
				uiSnd_bttnClick();
			}
			
			men_bttnOffsetY+= 0.05f;
		}
	}
	
	private void display_clientPlayrToKickOpts()
	{
		men_bttnOffsetY = 0.2f;
		
		foreach ( PlayerData currentPD in NETManagement_Script.playerList )
		{
			if ( GUI.Button( new Rect(ScreenWidth * 0.32f, ScreenHeight * men_bttnOffsetY, 0.5f * ScreenHeight, 0.05f * ScreenHeight), currentPD.playerName, GUIstyle_Sub  ) )
			{
				// The client only asks the server to start a vote, passing the chosen player's
				// player value.
				networkView.RPC("SERVER_clientRequestVoteKick", RPCMode.Server, currentPD.player);
				currentSubMenu = 0;
				
				uiSnd_bttnClick();
			}
			
			men_bttnOffsetY+= 0.05f;
		}
	}
	
	private void display_ingameHUD()
	{
		
	}
	

	
	private void getVoteBttn( float anmOffset )
	{
		// Width is 0.028 * 7 = 0.196 of screen width. At 1920 px that is 376.32 px.
		menVoteBttnWidth = 0.028f * ScreenWidth *7;
		menVoteBttnHeight = 0.028f * ScreenHeight;
		// The button starts one full width left of centre: 960 - 376.32 = 583.68 at 1920 px,
		// before the menVoteBttnXPos shift.
		menVoteBttnX = ScreenWidth * 0.5f - menVoteBttnWidth;
		
		menuSub_Bttn = new Rect(menVoteBttnX + (menVoteBttnWidth * menVoteBttnXPos), ScreenHeight * menVoteBttnYPos, 
				menVoteBttnWidth, menVoteBttnHeight);
		
		// The label starts only 12% of the width left of centre: 960 - 45.16 = 914.84 at 1920 px.
		// Both rects then shift by menVoteBttnXPos widths and sit at menVoteBttnYPos of height.
		menVoteBttnX = ScreenWidth * 0.5f - (menVoteBttnWidth*0.12f);
		
		menuSub_Label = new Rect(menVoteBttnX + (menVoteBttnWidth * menVoteBttnXPos), ScreenHeight * menVoteBttnYPos, 
				menVoteBttnWidth, menVoteBttnHeight);

	}
	
	/// <summary>
	/// Switches to the end-game menu and lobby state, resets the lobby timer and starts lobby
	/// music. It then builds a preview character from the selected ability, the first accessory and
	/// the first two colours.
	/// </summary>
	public	void	initLobbyMenu()
	{
		currentGameMenu = GameMenu_EndGame;
		
		//Reset camera
		GameObject camScriptObj = GameObject.Find("CameraHelper(Clone)");
	
		// GameObject.Find returns null when no object has that name, so the camera step is skipped
		// rather than throwing.
		if ( camScriptObj != null )
		{
			cam_CameraDynamics camScript = camScriptObj.GetComponent<cam_CameraDynamics>();
			camScript.enabled = false;
		}		
		
		GAME_LobbyTime = GAME_defaultLobbyTime;
		GAMEcurrentState = GameState_Lobby;
		
		MUSICProcessingScript.startLobbyMusic();
		
		//Character at the end of the game map
		initMenuCharacterScene();
		createPreviewCharacter( GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1] );
	}
	
	private void	initMenuBG()
	{
		//Initialize background
		GameObject	bg = Instantiate ( men_backgroundPlane,  MainCameraTrans.position, Quaternion.identity ) as GameObject;
		// The camera rotation is reset before parenting, so the plane is oriented against an
		// unrotated camera.
		MainCameraTrans.rotation = Quaternion.identity;
		
		
		bg.transform.parent = MainCameraTrans;
		
		bg.transform.eulerAngles = new Vector3 ( -90, 0, 0);
		
		// Set after parenting, so these values are in camera space, placing the plane 8.5 units
		// ahead of the camera and 3 below it.
		bg.transform.localPosition = new Vector3 ( 0.3f, -3, 8.5f );
		bg.transform.localScale = new Vector3 ( 3.8f, 1,  0.6f );
	}
}
