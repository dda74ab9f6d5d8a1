/*
 * Runs the in-match on-screen messaging: player chat, a kill feed, a queue of announcer/medal
 * messages with sounds and icons, a current-objective box and a won/lost banner. Sender methods
 * apply a message locally and pass it through networkView RPCs to the same [RPC] handler on other
 * peers, and those handlers append entries to ArrayLists. OnGUI draws every list each frame.
 * Update removes chat and kill entries one at a time on timers and game messages from the head of
 * their queue once its stay time runs out, playing the head's clip once. While playing, keys open
 * the chat input and Enter sends it.
 */
using UnityEngine;
using System.Collections;

public class _NetworkMessagesScript : MonoBehaviour{

	public _globalGameSetup GAMEManagement_Script;
	public _NetworkManagement NETManagement_Script;

	/// <summary>
	/// Label shown above the input field while typing, set to the all-chat or team-chat tag by the
	/// key that opened the input.
	/// </summary>
	private string ChatTargetGroup_str = string.Empty;
	public bool showChat = true;
	public string inputField = string.Empty;
	public bool userTyping;
	/// <summary>
	/// Chosen by the key that opened the input; EnterChatText reads it to pick team-only delivery,
	/// and it is reset after each Enter.
	/// </summary>
	private bool isTeamChat;

	//	variables for Chat Messages
	public float chatPosX = 5;
	public float chatPosY = 5;
	/// <summary>
	/// Cap used by ApplyGlobalChatText when trimming chatEntries; OnGUI sets it to 6 during play
	/// and to 15 on the end-game menu.
	/// </summary>
	private float maxChatMessagesCount = 6;
	private Vector2 scrollPosition;
	private int chatWidth = 400;
	/// <summary>
	/// Overwritten each OnGUI with 2% of screen height, so the initial 20 only lasts until the
	/// first GUI pass.
	/// </summary>
	private float chatLineHeight = 20;

	public bool ForceChatStart;

	public float chatInputPosX = 5;
	public float chatInputPosY = 96;

	private float lastUnfocusTime;

	public GUIStyle GUIstyle_gameMessages;

	[System.NonSerialized]
	public string currentObjective = string.Empty;

	public string playerChatName;

	[System.NonSerialized]
	public  ArrayList chatEntries = new ArrayList();

	private class chatEntry {
		public string name = string.Empty;
		public string text = string.Empty;
		public Color color = Color.white;
	}

	/// <summary>
	/// Indexed by the chatColor_* fields below: 0 yellow (plain game messages, since chatColor_msg
	/// defaults to 0), 1 red alerts, 2 white global chat, 3 green team chat, 4 grey notifications.
	/// </summary>
	Color[] chatColors = new Color[]
	{
		Color.yellow,
		Color.red,
		Color.white,
		Color.green,
		Color.grey
	};

	int chatColor_alert = 1;
	int chatColor_msg;
	int chatColor_global = 2;
	int chatColor_team = 3;
	int chatColor_notif = 4;
	//==============

	//	variables for kill Messages
	private float killMsgsPosX = 5;
	private float killMsgsPosY = 5;
	[System.NonSerialized]
	public ArrayList killMsgsEntries = new ArrayList();

	private class killMsgEntry {
		public string attacker = string.Empty;
		public string killMsg = string.Empty;
		public string victim = string.Empty;
	}
	//=======================

	//	variables for gameMessages
	private float gameMsgsPosX = 5;
	private float gameMsgsPosY = 5;
	private ArrayList gameMsgEntries = new  ArrayList();

	[System.NonSerialized]
	public string[] gameMessages = new string[]
	{
		"double kill",
		"triple kill",
		"quad kill",
		"ultra kill",
		"over kill",
		"genocide",
		"killing spree",
		"slaughter spree",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"team player",
		"vehiclular manslaughter",
		"suicide",
		"fail",
		"Epic Fail!",
		"1 minute left",
		"5 minutes left",
		"1 point to win",
		"took the lead",
		"lost the lead",
		"team take lead",
		"team lost lead",
		"5 kills to win",
		"1kill to win",
		"team 1point to win",
		"enemy 1point to win",
		"team near win",
		"enemy near win",
		"won match",
		"lost match",
		"team won match",
		"team lost match",
		"under attack!",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		" ",
		"dm start",
		"tdm attack red",
		"tdm attack blue",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"ctf attack red",
		"ctf attack blue",
		"ctf red took flag",
		"ctf blue took flag",
		"ctf flag return",
		"ctf enemy flag return",
		"ctf red score",
		"ctf blue score",
		"ctf flag dropped",
		"ctf enemy flag dropped",
		"we have flag",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"koth start",
		"koth is king",
		"koth challenged",
		"koth team attack red",
		"koth team attack blue",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"erad start",
		"erad node arming",
		"erad node armed",
		"erad node disarmed",
		"erad enemy node arming",
		"erad enemy node armed",
		"erad enemy disarmed",
		"erad node destroyed",
		"erad enemy node destroyed",
		string.Empty,
		"con start",
		"con taken A",
		"con taken B",
		"con taken C",
		"con lost A",
		"con lost B",
		"con lost C",
		"con enemy took A",
		"con enemy took B",
		"con enemy took C",
		"con enemy lost A",
		"con enemy lost B",
		"con enemy lost C",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"ext start",
		"ext dropped",
		"ext taken",
		"ext team taken",
		"ext enemy taken",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"\t"
	};

	/// <summary>
	/// Indexed by message type; AddGameMessageToQue checks the index against this length before
	/// reading a clip.
	/// </summary>
	public AudioClip[] gameMessageAudioClips = new AudioClip[100];

	public Texture2D[] gameMessageIconImages = new Texture2D[50];

	public float AwardMsgsTextOffsetX = 0.45f;
	public float AwardMsgsTextOffsetY = 0.75f;


	private float gameMsgLineHeight = 40;

	public float tmpA_ = 0.01f;
	public float tmpB_ = 0.01f;
	public float tmpC_ = 0.01f;
	public float tmpD_ = 0.01f;

	/// <summary>
	/// Seconds between removals; each new chat or kill entry pushes its timer back by the full
	/// rate, so an active feed lingers and then drains one entry per interval.
	/// </summary>
	private float chatMsgRemoveRate = 6;
	private float chatMsgRemoveTimr;
	private float killMsgRemoveRate = 6;
	private float killMsgRemoveTimr;
	private float gameMsgRemoveRate = 4;
	private float GameMsgRemoveTimr;

	private int val;

	private float msgXpos;

	void Start(){
	
	}

	private void createGameMessageList (){

	}

	private void displayGameMessages (){
		// i counts down from -1, so each later entry is drawn further right, because x =
		// 1.37*height - size*i. For example, at height 1000 with size 100 the first entry sits at
		// 1470 and the second at 1570. Only the first five entries (i >= -5) are drawn.
		int i = 0;
		
		foreach (gameMsgEntry gameMsg_ in gameMsgEntries)
		{
			i -= 1;
			msgXpos = Mathf.MoveTowards (msgXpos,1,Time.deltaTime*5f);
			GUI.contentColor = new Color(1f,1f,1f,gameMsg_.alpha);

			if(i >=-5){
				
				// Entries behind the head grow toward 6% of screen height. The head is handled
				// separately: it fades in only while its stay time is above 1.5 s, then the block
				// below shrinks its alpha toward 0.
				if(gameMsgEntries[0] != gameMsg_){
					gameMsg_.size = Mathf.MoveTowards (gameMsg_.size,Screen.height * 0.06f,Time.deltaTime*200f);
					gameMsg_.alpha = Mathf.MoveTowards (gameMsg_.size,2f,Time.deltaTime*0.5f);
				}else{
					if(gameMsg_.alpha < 2 & gameMsg_.stayTime >1.5f){
						gameMsg_.alpha +=2*Time.deltaTime;
					}
				}


				Rect gameMsgR_scr = new Rect(Screen.height * 1.37f - gameMsg_.size * i,Screen.height * 0.34f,gameMsg_.size,gameMsg_.size);
					// Drawing needs a non-null icon at this index in the normal icon table, even
					// in bootcamp, where a medal icon is drawn instead.
					if(gameMsg_.msgType >= 0 && gameMsg_.msgType < gameMessageIconImages.Length && gameMessageIconImages[gameMsg_.msgType]!= null){
						// Only the head entry gets its text label, shifted left by 3.1% of height
						// and grown toward 8% of height.
						if(gameMsgEntries[0] == gameMsg_){
							gameMsgR_scr.x -= Screen.height * 0.031f;
							ScriptExtensions.customLabel(gameMsgR_scr,gameMsg_.gameMessage,GUIstyle_gameMessages);
							gameMsg_.size = Mathf.MoveTowards(gameMsg_.size,Screen.height * 0.08f,Time.deltaTime*100f);

							gameMsg_.alpha = Mathf.MoveTowards (gameMsg_.alpha,0f,Time.deltaTime*0.5f);
						}
							gameMsgR_scr.y -= gameMsg_.size;
							gameMsgR_scr.x += gameMsg_.gameMessage.Length;
						if(GAMEManagement_Script.Game_isBOOTCAMP == false){
							if(gameMessageIconImages[gameMsg_.msgType]!= null){
								GUI.Box(gameMsgR_scr,gameMessageIconImages[gameMsg_.msgType],GAMEManagement_Script.GUIstyle_Empty);
							}
						}else{
									if(gameMsg_.msgType < GAMEManagement_Script.BCMScript.BC_Medal_IconImages.Length){
										if(GAMEManagement_Script.BCMScript.BC_Medal_IconImages[gameMsg_.msgType]!= null){
									GUI.Box(gameMsgR_scr,GAMEManagement_Script.BCMScript.BC_Medal_IconImages[gameMsg_.msgType],GAMEManagement_Script.GUIstyle_Empty);
										}
							}
						}
					
				}
			}
		}
	}

	//Add Medals,Kills and moved messages to que
	[RPC] public void AddGameMessageToQue (int gameMsgType, int canStack)
	{
		// Rejects indexes outside the active table: the normal message list, or the bootcamp
		// announcer clips. This keeps the reads below in range.
		if(gameMsgType < 0){
			return;
		}
		if(GAMEManagement_Script.Game_isBOOTCAMP == false){
			if(gameMsgType >= gameMessages.Length){
				return;
			}
		}else{
			if(gameMsgType >= GAMEManagement_Script.BCMScript.BCAnnouncerAudioClips.Length){
				return;
			}
		}

		// With canStack 0, a message whose type is already queued is dropped rather than queued
		// twice. Any other value always appends.
		if(canStack == 0){
			foreach (gameMsgEntry gameMsg_ in gameMsgEntries){
				if(gameMsg_.msgType == gameMsgType){
					return;
				}
			}
		}
				
		gameMsgEntry entry = new gameMsgEntry();


		if(GAMEManagement_Script.Game_isBOOTCAMP == false){
			entry.msgType = gameMsgType;
			entry.gameMessage = gameMessages[gameMsgType];
			if(gameMsgType < gameMessageAudioClips.Length){
				entry.gameMsgAudioClip = gameMessageAudioClips[gameMsgType];
			}

		}else{
				
			entry.msgType = gameMsgType;
			entry.gameMsgAudioClip = GAMEManagement_Script.BCMScript.BCAnnouncerAudioClips[gameMsgType];

				// A bootcamp entry with no medal name shows no text and stays on screen for the
				// length of its clip instead of the default 2 s.
				if(gameMsgType >= GAMEManagement_Script.BCMScript.BC_MedalNames.Length || GAMEManagement_Script.BCMScript.BC_MedalNames[gameMsgType] == null){
					entry.gameMessage = string.Empty;
					entry.stayTime = entry.gameMsgAudioClip.length;
				}else{
					entry.gameMessage = GAMEManagement_Script.BCMScript.BC_MedalNames[gameMsgType];
				}
			}
			
		entry.canStack = canStack;

		gameMsgEntries.Add(entry);


		//Match Status notification
		if(GAMEManagement_Script.Game_isBOOTCAMP == false){
			// Types 31 and 33 are "won match" and "team won match", and 32 and 34 are the lost
			// versions. Setting the timer to 1 shows the banner for 2 s, because it drops by 0.5
			// per second.
			if(gameMsgType == 31 || gameMsgType == 33){
				GAMEManagement_Script.lastMatchStatus = "Match Won";
				MATCH_GameModeAnnoucementTime = 1; 
			}else{
				if(gameMsgType == 32 || gameMsgType == 34){
					GAMEManagement_Script.lastMatchStatus = "Match Lost";
					MATCH_GameModeAnnoucementTime = 1; 
				}
			}
		}

	}

	private float MATCH_GameModeAnnoucementTime;


	/// <summary>
	/// Global sends queue the message locally and on every other peer. Targeted sends queue it
	/// directly when the receiver is this peer and by RPC otherwise. In both cases the medal is
	/// recorded for the receiver's player data.
	/// </summary>
	public void msg_SendGameMessage (NetworkPlayer Receiver, bool sendGLOBAL, int gameMsgAudioClipType, int canStack)
	{
		if (sendGLOBAL == true) {
			//Send message to server
			AddGameMessageToQue(gameMsgAudioClipType,canStack);

			//Send message to all clients
			networkView.RPC ("AddGameMessageToQue", RPCMode.Others, gameMsgAudioClipType,canStack);

			//Add Medal to list
			GAMEManagement_Script.DATAManagementScript.AddMedalToList(gameMsgAudioClipType,NETManagement_Script.GetPlayerData(Receiver));
		} else {
			//Send to a receiver
			if(Network.player == Receiver){
			AddGameMessageToQue(gameMsgAudioClipType,canStack);
			}else{
			networkView.RPC ("AddGameMessageToQue", Receiver, gameMsgAudioClipType,canStack);
			}
			GAMEManagement_Script.DATAManagementScript.AddMedalToList(gameMsgAudioClipType,NETManagement_Script.GetPlayerData(Receiver));
		}
	}


	/// <summary>
	/// With toAllButThis false it reaches every player on teamID. With true it reaches every player
	/// not on teamID. This peer's own player is handled with a direct call and everyone else by RPC
	/// to the owner of their view.
	/// </summary>
	public void msg_SendToTeam (int teamID, bool toAllButThis, int gameMsgAudioClipType, int canStack)
	{
		foreach (PlayerData pData_ in NETManagement_Script.playerList){
			if(pData_.playerTeam == teamID){
				if(toAllButThis == false){
					if(pData_.playerScript.networkView.owner == Network.player){
						AddGameMessageToQue(gameMsgAudioClipType,canStack);
					}else{
						networkView.RPC("AddGameMessageToQue",pData_.playerScript.networkView.owner,gameMsgAudioClipType,canStack);
					}
				}
			}else{
				if(toAllButThis == true){
					if(pData_.playerScript.networkView.owner == Network.player){
						AddGameMessageToQue(gameMsgAudioClipType,canStack);
					}else{
						networkView.RPC("AddGameMessageToQue",pData_.playerScript.networkView.owner,gameMsgAudioClipType,canStack);
					}
				}
			}
		}
	}


	//Display KILL messages
	private void displayKillMessages (){
		// Rows stack downward from 35% of screen height. At height 1000 the line height is 20, so
		// the first row is at y 370 and the fifth at 450.
		int i = 0;
		foreach (killMsgEntry killMsg_ in killMsgsEntries)
		{
			i += 1;
			Rect killMsgR_scr = new Rect(Screen.width *0.75f,Screen.height *0.35f + chatLineHeight * i,chatWidth,chatLineHeight);
			ScriptExtensions.belnetecGuiBox(killMsgR_scr,GAMEManagement_Script.tex_pixelWhite,new Color(0.3f,0.3f,0.3f,0.75f));
			GUI.Label(killMsgR_scr,killMsg_.attacker+" "+ killMsg_.killMsg +" "+ killMsg_.victim,GUIstyle_gameMessages);

		}

	}

	[RPC] void ApplyGlobalKillsMessage(string attacker, string killMsg, string victim)
	{
		killMsgEntry entry = new killMsgEntry ();
		entry.attacker = attacker;
		entry.killMsg = killMsg;
		entry.victim = victim;
		killMsgsEntries.Add(entry);
		
		// Keeps at most five kill lines by dropping the oldest.
		if(killMsgsEntries.Count > 5){
			killMsgsEntries.RemoveAt(0);
		}
		
		killMsgRemoveTimr = Time.time + killMsgRemoveRate;
	}


	/// <summary>
	/// Applies the entry locally first, then to all other peers, so every screen gets the same
	/// feed.
	/// </summary>
	public void msg_AddKillMessage (string attacker, string killMsg, string victim)
	{


		//Apply on server
		ApplyGlobalKillsMessage( attacker,  killMsg,  victim);

		
		//Call function in all clients to reflect this text on their screens
		networkView.RPC("ApplyGlobalKillsMessage", RPCMode.Others, attacker, killMsg, victim);
	}

	public void closeChatWindow ()
	{
		showChat = false;
		inputField = string.Empty;
		// The list is replaced, not cleared, so any other holder of the old list keeps its
		// entries.
		chatEntries = new ArrayList();
	}

	//===
	private float ScreenWidth;
	private float ScreenHeight;
	//===

	private void displayMatchModeAnnoucement (){
		// Counts down 0.5 per second; OnGUI only calls this while the value is positive.
		MATCH_GameModeAnnoucementTime -= 0.5f * Time.deltaTime;
		
		Rect MatchStatusR_scr = new Rect(0,ScreenHeight*0.13f,0,0);
		// Banner height is 9.8% of screen width, and its width keeps the banner texture's aspect
		// ratio.
		MatchStatusR_scr.width = ScreenWidth*0.098f*((float)GAMEManagement_Script.BANNERbackground.width/GAMEManagement_Script.BANNERbackground.height);
		MatchStatusR_scr.height = ScreenWidth*0.098f;

		GUI.DrawTexture(MatchStatusR_scr,GAMEManagement_Script.BANNERbackground,ScaleMode.StretchToFill);

		// The shared empty style is switched to centered only for this label and set back to left
		// alignment afterwards, since other GUI code draws with the same style.
		GAMEManagement_Script.GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
		
		ScriptExtensions.customLabel(MatchStatusR_scr,string.Empty+GAMEManagement_Script.lastMatchStatus,Mathf.FloorToInt(0.05f*ScreenWidth),GAMEManagement_Script.GUIstyle_Empty);
		
		GAMEManagement_Script.GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
	}

	private void displayCurrentObjective(){
		Rect curObjR = new Rect(ScreenWidth*0.84f,ScreenHeight*0.26f,0.12f*ScreenWidth,0.02f*ScreenHeight);
		ScriptExtensions.belnetecGuiBox(curObjR,GAMEManagement_Script.tex_pixelWhite,new Color(0.3f,0.3f,0,0.75f));

		GUI.Label(curObjR,currentObjective,GUIstyle_gameMessages);
	}

	void OnGUI ()
	{
		// Cached so the helper draw methods use this frame's screen size.
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		
		chatLineHeight = Screen.height*0.02f;
		
		GUIstyle_gameMessages.normal.textColor = Color.white;
		GUIstyle_gameMessages.fontSize = Mathf.FloorToInt( 0.018f*Screen.height);

		displayKillMessages ();

		displayGameMessages ();

		// The objective box is shown only while an objective string is set; OnLevelWasLoaded
		// clears it.
		if(currentObjective != string.Empty){
			displayCurrentObjective();
		}

		//Game Mode Announcements
		if(MATCH_GameModeAnnoucementTime > 0){
			displayMatchModeAnnoucement();
		}


		//If chat window not open, return
		if (!showChat) {
			return;
		}
		
		
		
		int i = 0;


		
		//Must have invisble label to make sure that posibility of applying wrongg skin element
		GUI.SetNextControlName("unfocused");
		ScriptExtensions.customLabel(new Rect(0,0,0,0),string.Empty,GAMEManagement_Script.GUIstyle_Empty);
		
		foreach (chatEntry entry in chatEntries)
		{
			GUI.color = entry.color;

			// Outside the end-game menu the chat anchor is pinned near the top-left (1% and 19% of
			// height) and the log is capped at 6; on the end-game menu it keeps its current
			// position and allows 15 lines in a wider style.
			if (GAMEManagement_Script.currentGameMenu != GAMEManagement_Script.GameMenu_EndGame) {
				maxChatMessagesCount = 6;

					chatPosX = Screen.height*0.01f;
					chatPosY = Screen.height*0.19f;
				GUIstyle_gameMessages.fixedWidth = 350;
			}else{
				maxChatMessagesCount = 15;
				GUIstyle_gameMessages.fixedWidth = 800;
			}

			ScriptExtensions.customLabel(new Rect(chatPosX, chatPosY + chatLineHeight * i, chatWidth, chatLineHeight), entry.name + entry.text,Mathf.FloorToInt(0.018f*Screen.height),GUIstyle_gameMessages);
			
			i++;
		}
		GUI.color = Color.white;
		
		// Enter submits only non-empty text, but it always closes the input and clears team mode.
		if (Event.current.type == EventType.keyDown && Event.current.character == '\n')
		{
			if(inputField.Length >0){
				EnterChatText(inputField);
			}
			
			
			userTyping = false;
			isTeamChat = false;
			inputField = string.Empty;
			
		}
		
		
		// Runs every GUI pass, so typed text is filtered before it is drawn or sent.
		inputField = ScriptExtensions.filterBannedWords(inputField,false);
		
		GUI.SetNextControlName("chatInputField");
		
		if (userTyping == true) {
			ScriptExtensions.customLabel(new Rect(chatInputPosX, chatInputPosY - ScreenHeight*0.05f, ScreenWidth* 0.1f, ScreenHeight*0.05f),ChatTargetGroup_str,GAMEManagement_Script.GUIstyle_Empty);
			// The maximum length scales with screen width: at 1920 px wide it allows 134
			// characters.
			inputField = GUI.TextField(new Rect(chatInputPosX, chatInputPosY, chatWidth, chatLineHeight), inputField,Mathf.FloorToInt(0.07f*Screen.width),GUIstyle_gameMessages);
		}
		
		
		
		
		
		// The chat keys only open input while the game state is Playing. ForceChatStart opens
		// all-chat as if the key were pressed.
		if(GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Playing){
			// send chat message
			if (Input.GetKeyUp (PlayerConfiguration.KeyCHAT) || ForceChatStart == true){
				
				ChatTargetGroup_str = "[SAY ALL]";
				ForceChatStart = false;
				userTyping = true;
				GUI.FocusControl("chatInputField");
			}
			
			
			//Send Team chat msg
			if (Input.GetKeyUp (PlayerConfiguration.KeyTEAMCHAT)){
				
				ChatTargetGroup_str = "[SAY TEAM]";
				isTeamChat = true;
				ForceChatStart = false;
				userTyping = true;
				GUI.FocusControl("chatInputField");
			}
		}
		
		
	}


	public void EnterChatText(string message) {
		
		// Newlines are replaced so a message always stays on one chat line.
		message = message.Replace('\n', ' ');

		//Send message to all
		if(isTeamChat == false){
			//Call function in all clients to reflect this text on their screens
			networkView.RPC("ApplyGlobalChatText", RPCMode.All, playerChatName, message, chatColor_global);
		}else{
			foreach(PlayerData tmpPD_  in NETManagement_Script.playerList){
				if(tmpPD_.playerTeam == NETManagement_Script.localPlayerDataEntry.playerTeam){
					if(tmpPD_.player == Network.player) {
						ApplyGlobalChatText(playerChatName, message, chatColor_team);
					}else{
						networkView.RPC("ApplyGlobalChatText", tmpPD_.player ,playerChatName, message, chatColor_team);
					}
				}
			}
		}
		
		
		inputField =string.Empty;
	}

	
	/// <summary>
	/// Color codes outside chatColors leave the entry white. System messages sent with the name " -
	/// " keep it unchanged; player names get " : " appended.
	/// </summary>
	[RPC] void ApplyGlobalChatText(string senderName, string senderMessage,int colorCode) {
		chatEntry entry = new chatEntry ();
		entry.name = senderName;
		entry.text = senderMessage;
		if(colorCode >= 0 && colorCode < chatColors.Length){
			entry.color = chatColors[colorCode];
		}
			if(entry.name == " - "){
				entry.name = " - ";
			}else{
					entry.name = senderName + " : ";
				}
		chatEntries.Add(entry);
		
		// keep log to max number
		if(chatEntries.Count > maxChatMessagesCount) {
			chatEntries.RemoveAt(0);
		}

		chatMsgRemoveTimr = Time.time + chatMsgRemoveRate;
	}

	/// <summary>
	/// Same local-then-others path as the alert and notification helpers below; they differ only in
	/// the color index.
	/// </summary>
	public void addGameChatMessage(string newMessage)
	{
		//Add to Server's chat window
		ApplyGlobalChatText(" - ",newMessage,chatColor_msg);

		//Call function in all clients to reflect this text on their screens
		networkView.RPC("ApplyGlobalChatText", RPCMode.Others, " - ", newMessage, chatColor_msg);
	}

	public void addGameAlertMessage(string newMessage)
	{
		//Add to Server's chat window
		ApplyGlobalChatText(" - ",newMessage,chatColor_alert);
		
		//Call function in all clients to reflect this text on their screens
		networkView.RPC("ApplyGlobalChatText", RPCMode.Others, " - ", newMessage, chatColor_alert);
	}



	public void addGameNotifMessage(string newMessage)
	{
		//Add to Server's chat window
		ApplyGlobalChatText(" - ",newMessage,chatColor_notif);
		
		//Call function in all clients to reflect this text on their screens
		networkView.RPC("ApplyGlobalChatText", RPCMode.Others, " - ", newMessage, chatColor_notif);
	}




	void Update(){
			//===========================================
			//Remove chat messages gradually

		if (Time.time > chatMsgRemoveTimr & chatEntries.Count > 0){
			chatEntries.RemoveAt(0);
			chatMsgRemoveTimr = Time.time + chatMsgRemoveRate;
		}
			//============================================ 
			//============================================

		if (Time.time > killMsgRemoveTimr & killMsgsEntries.Count > 0){
			killMsgsEntries.RemoveAt(0);
			killMsgRemoveTimr = Time.time + killMsgRemoveRate;
		}
		//============================================ 
		//============================================
		
			//===========================================
			//Remove Game Message gradually
		if (gameMsgEntries.Count >0 & GAMEManagement_Script.GAME_isDEDICATED == false){

			// The delivered flag makes sure the head's clip starts only once, on the first frame
			// it reaches the front.
			if(((gameMsgEntry)gameMsgEntries[0]).delivered == false){
				(this.audio).clip = ((gameMsgEntry)gameMsgEntries[0]).gameMsgAudioClip;
				(this.audio).Play();
				((gameMsgEntry)gameMsgEntries[0]).delivered = true;
			}

			// Only the head's stay time counts down (2 s by default). When it passes zero the
			// entry is removed and the slide-in value resets for the next one.
			if(((gameMsgEntry)gameMsgEntries[0]).stayTime >= 0){
				((gameMsgEntry)gameMsgEntries[0]).stayTime -= 1f*Time.deltaTime;
			}else{
				msgXpos = 0;	
				gameMsgEntries.RemoveAt(0);
				GameMsgRemoveTimr = Time.time + gameMsgRemoveRate;
			}
		}
			//============================================ 
	}

	/// <summary>
	/// Queue entry for one announcer message. Alpha and size are animated by displayGameMessages,
	/// stayTime is counted down by Update, and delivered marks that its clip has played.
	/// </summary>
	private class gameMsgEntry {
		public int msgType;
		public bool delivered;

		public int canStack;
		public AudioClip gameMsgAudioClip;
		
		public float alpha;
		public float posX;

		public float stayTime = 2f;
		public string gameMessage = string.Empty;
		public float size = 100;

		public gameMsgEntry(){
		}
	}

	void OnLevelWasLoaded(int level){
		currentObjective = string.Empty; 
	}

	/// <summary>
	/// Clears the kill feed and game message queues but leaves chat entries in place.
	/// </summary>
	public void OnMatchEnd(){
		gameMsgEntries.Clear();
		killMsgsEntries.Clear();
	}
}
