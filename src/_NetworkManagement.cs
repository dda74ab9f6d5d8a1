/*
 * Runs the multiplayer session on Unity's legacy Network and MasterServer APIs. It starts or joins
 * servers, polls the master server for hosts and parses each host's comma-packed descriptor into
 * CS_serverListAuxData, and keeps playerList, the shared roster of PlayerData entries that most
 * methods reach through GetPlayerData. When a client announces itself, the server builds
 * comma-separated client-info and player-data strings, from fixed defaults or from the account web
 * service's reply. It applies them locally through NET_getCurrentPlayersData and relays them to
 * clients, and syncCurrentPlayersData turns each pair into a roster entry bound to the player's
 * object. Level changes pause the message queue and sending before loading, and OnLevelWasLoaded
 * resumes them; kick votes, player cards, team changes and accomplishment uploads travel as RPCs
 * between server and clients.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DecalSystem;

public partial class _NetworkManagement : MonoBehaviour {

	[System.NonSerialized]	
	public string MasterServerIP = "203.0.113.10";
	[System.NonSerialized]	
	public int MasterServerPORT = 23466;
	/// <summary>
	/// Port passed to every Network.InitializeServer call in this class, for bootcamp, extraction,
	/// dedicated and hosted servers alike.
	/// </summary>
	[System.NonSerialized]	
	public int NET_ServerConnectionPort = 25001;
	/// <summary>
	/// Game type string used both when registering this host and when requesting the host list, so
	/// the list only shows servers registered under the same string.
	/// </summary>
	public string tlg_gameName = "belnetecTLG_testServer";
	[System.NonSerialized]
	public string NET_ServerName = "Broken Earth Hosted Server";
	[System.NonSerialized]
	public string NET_playerName = "defaultPlayer";
	/// <summary>
	/// Incoming connection limit for a dedicated server; NET_startServer passes one less, so a
	/// hosted game with the host's own player reaches the same total.
	/// </summary>
	[System.NonSerialized]
	public int NET_maxPlayers = 10;

	/// <summary>
	/// Set by refreshHostList; while true, Update polls the master server every frame until hosts
	/// arrive or refreshTime passes.
	/// </summary>
	bool HostList_refreshing = false;
	/// <summary>
	/// Deadline in Time.time seconds for a pending connection attempt, with zero meaning none;
	/// Update raises "Connection Failed" once it passes, and the connect and failure callbacks zero
	/// it first.
	/// </summary>
	public float connectingTime = 0;

	public HostData selectedServer = null;
	/// <summary>
	/// The three server lists are cleared and refilled together in Update, one entry per host in
	/// the same order, so index i in each one describes the same server.
	/// </summary>
	public List<Ping> serverListPings = new List<Ping>();
	public List<HostData> serverListData = new List<HostData>();
	public List<CS_serverListAuxData> serverListAuxData = new List<CS_serverListAuxData>();
	/// <summary>
	/// Number of hosts in the last non-empty poll of the master server.
	/// </summary>
	[System.NonSerialized]
	public int serverList_totalServers = 0;
	/// <summary>
	/// Becomes 1, and is saved to PlayerPrefs, once a player other than this machine connects to it
	/// while it is the server.
	/// </summary>
	[System.NonSerialized]
	public int SERVER_hasBeenJoined = 0;

	public GameObject playerGameObject;
	public _NetworkMessagesScript chatScript;

	//network server details defaults
	public bool saveDetails;

	GameObject GameManagement_Object;
	public _NetworkServerEvents_Script serverManagement_Script;
	public _globalGameSetup GAMEManagement_Script;
	public dat_playerData DATAManagementScript;
	public _Network_playerSpawn gamePlayerSpawn_Script;
	/// <summary>
	/// Passed as the message info when this machine, as server, calls SERVER_clientAcceptVote or
	/// SERVER_setPlayerAccomplishments itself instead of receiving them as RPCs.
	/// </summary>
	public NetworkMessageInfo tmpNetInfo;
	public _Network_scoreList SCOREManagement_Script;

	/// <summary>
	/// Next Time.time at which the server broadcasts pings, and the interval in seconds added after
	/// each send (1 by default).
	/// </summary>
	float Data_updateTime = 0;
	float Data_updateRate = 1;
	/// <summary>
	/// This machine's latency as last reported by the server through GLOBAL_playerDataUpdate.
	/// </summary>
	public float myNetworkLatency = 0;

	//PLAYER DATA
	public float refreshTime = 0;
	/// <summary>
	/// Roster of PlayerData, held in an untyped ArrayList, so every loop casts entries back to
	/// PlayerData. syncCurrentPlayersData adds entries, removePlayerFromGame removes them and
	/// GAME_gotoMAINMENU clears them all. GetPlayerData finds entries by a linear scan on
	/// NetworkPlayer or NetworkViewID.
	/// </summary>
	public ArrayList playerList = new ArrayList();
	/// <summary>
	/// Roster entry whose view ID belongs to this machine, set by syncCurrentPlayersData.
	/// </summary>
	public PlayerData localPlayerDataEntry;
	public string playerName = string.Empty;
	/// <summary>
	/// Read by client_AccomplishmentsProcessed, where "free" or "lazy" skips selling or claiming
	/// items; getLocalPlayerData also forwards this field as the tag of each default profile it
	/// builds.
	/// </summary>
	public string playerTag = string.Empty;
	public string playerPass = string.Empty;
	public string playerPassHash = string.Empty;
	public string playerLoginHash = string.Empty;

	/// <summary>
	/// The vehicle group counter goes back to this start value of 21 on every NET_LoadLevel and
	/// every return to the main menu.
	/// </summary>
	int veh_NetGroupIDstartPoint = 21;
	public int vehicleGroupID_counter = 21;

	//GUI VOTING
	float voteMsgPosX = -10f;
	/// <summary>
	/// With voteMsgPosX above, places the vote banner in the 1024x768 virtual GUI space that OnGUI
	/// scales to the screen.
	/// </summary>
	float voteMsgPosY = 65;

	float bttnX = 300;
	float bttnWidth = 300.1f;
	float bttnY = 50.1f;
	float bttnHeight = 30.1f;

	/// <summary>
	/// Account web service endpoints. Each ends in '?' so query parameters can be appended;
	/// requestURL serves players joining with an account, and uploadURL serves end-of-match
	/// accomplishment uploads.
	/// </summary>
	[System.NonSerialized]
	public string regURL = "http://game-accounts.example/gameReg.php?";
	[System.NonSerialized]
	public string loginURL = "http://game-accounts.example/gameLogin.php?";
	[System.NonSerialized]
	public string uploadURL = "http://game-accounts.example/gameUpload.php?";
	[System.NonSerialized]
	public string requestURL = "http://game-accounts.example/gameRequest.php?";
	[System.NonSerialized]
	public string storeURL = "http://game-accounts.example/gameShop.php?";
	[System.NonSerialized]
	public string serialURL = "http://game-accounts.example/gameEnterSerial.php?";
	[System.NonSerialized]
	public string forgotURL = "http://game-accounts.example/gameRP.php?";
	[System.NonSerialized]
	public string changePassURL = "http://game-accounts.example/gameCP.php?";
	[System.NonSerialized]
	public string getVersionURL = "http://game-accounts.example/gameVer.php?";

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		// Saved credentials are only restored when the saveDetails preference is true; otherwise
		// playerName and playerPass keep their empty defaults.
		saveDetails = PlayerPrefsX.GetBool("saveDetails");
		if(saveDetails){
		playerName = PlayerPrefs.GetString("PlayerName");
		playerPass = PlayerPrefs.GetString("playerPass");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Connection timeout: zeroing connectingTime makes the alert fire once, and the menu's
		// loading state is dropped with it.
		if(connectingTime > 0 && Time.time > connectingTime)
		{
			GAMEManagement_Script.AlertPrompt_Create("Connection Failed");
			GAMEManagement_Script.menuLoading = false;
			connectingTime = 0;
		}

		if (HostList_refreshing) 
		{
			// Ten seconds after refreshHostList with no hosts, the refresh ends and the player is
			// told nothing was found.
			if (Time.time > refreshTime) 
			{
				GAMEManagement_Script.menuLoading = false;
				HostList_refreshing = false;
				GAMEManagement_Script.AlertPrompt_Create("No servers found");
			}


			// PollHostList returns whatever the master server has sent so far. The first non-empty
			// poll ends the refresh, so hosts that arrive later only appear after another
			// refreshHostList.
			if (MasterServer.PollHostList().Length > 0) 
			{
				HostList_refreshing = false;
				GAMEManagement_Script.menuLoading = false;
				serverList_totalServers = MasterServer.PollHostList().Length;
				HostData[] tmpHostList = MasterServer.PollHostList();
				// Emptying all three lists before refilling keeps them index-aligned with
				// tmpHostList.
				serverListData.Clear();
				serverListAuxData.Clear();
				serverListPings.Clear();

				for(int i = 0; i<tmpHostList.Length; i++)
				{
					serverListData.Add(tmpHostList[i]);
					// The host's gameName and comment are not display text here; both are
					// comma-packed descriptors that ServerList_GetAuxData unpacks.
					ServerList_GetAuxData(tmpHostList[i].gameName, tmpHostList[i].comment);
					// A Ping starts measuring when it is created; it is kept at index i so its
					// time can be read next to serverListData[i], and it always targets the host's
					// first address.
					serverListPings.Add(new Ping(serverListData[i].ip[0]));
				}
			}
		}

		// Server-only ping broadcast. Players whose hasSpawned is not yet set are skipped. The
		// next send time is only advanced inside the loop, so with no spawned player the check
		// runs again every frame.
		if(Network.isServer && Time.time > Data_updateTime)
		{
			foreach(PlayerData entry in playerList)
			{
				if(!entry.hasSpawned){continue;}
				entry.playerPing = Network.GetAveragePing(entry.player);
				// RPCMode.Others reaches every client, while the server's own copy was already
				// updated on the line above.
				networkView.RPC("GLOBAL_playerDataUpdate", RPCMode.Others, entry.playerID, entry.playerPing);
				Data_updateTime = Time.time + Data_updateRate;
			}
		}

	}

	/// <summary>
	/// Unpacks a host's descriptor strings into one CS_serverListAuxData. The gameName holds at
	/// least 11 comma fields: name, description, mode, map index, four 0/1 vote flags, lives, spawn
	/// time and friendly fire, plus an optional 12th join flag. For example
	/// "Arena,Fun,2,0,1,1,0,0,3,5,1" gives mode 2, the name of map 0, voteKick and voteMode true, 3
	/// lives, spawn time 5 and FF true. The comment holds a version flag, the version and a third
	/// field that is only logged.
	/// </summary>
	void ServerList_GetAuxData(string compressedServerData, string compressedCommData)
	{
		string[] tmpArr1 = compressedServerData.Split(","[0]);
		string[] tmpArr2 = compressedCommData.Split(","[0]);

		CS_serverListAuxData tmpData = new CS_serverListAuxData();

		tmpData.name = tmpArr1[0];
		tmpData.desc= tmpArr1[1];
		tmpData.mode= int.Parse(tmpArr1[2]);
		// The map index is resolved against this client's own gameMAPSArray, so the listed name
		// comes from the local map table.
		tmpData.map = GAMEManagement_Script.MODESManagementScript.gameMAPSArray[int.Parse(tmpArr1[3])].name;
		tmpData.voteKick = ScriptExtensions.intToBool(int.Parse(tmpArr1[4]));
		tmpData.voteMode = ScriptExtensions.intToBool(int.Parse(tmpArr1[5]));
		tmpData.voteWeap = ScriptExtensions.intToBool(int.Parse(tmpArr1[6]));
		tmpData.voteMap = ScriptExtensions.intToBool(int.Parse(tmpArr1[7]));
		tmpData.lives= int.Parse(tmpArr1[8]);
		tmpData.spawntime = int.Parse(tmpArr1[9]);
		tmpData.FF = ScriptExtensions.intToBool(int.Parse(tmpArr1[10]));

		// The join flag is optional; a descriptor with only 11 fields leaves canJoin at its
		// default of false.
		if(tmpArr1.Length > 11){tmpData.canJoin = ScriptExtensions.intToBool(int.Parse(tmpArr1[11]));}

		// A leading "1" in the comment means a version number follows in the second field; any
		// other value gives version the value of GAMEManagement_Script.belnetecVar_Empty.
		if(tmpArr2[0]=="1"){tmpData.version = float.Parse(tmpArr2[1]);}
		else{tmpData.version = GAMEManagement_Script.belnetecVar_Empty;}

		Debug.Log(tmpArr2[2]);

		serverListAuxData.Add(tmpData);
	}

	/// <summary>
	/// Client side of the server's ping broadcast. When the view ID is this machine's own, the
	/// value also becomes myNetworkLatency. An unknown ID only makes GetPlayerData log an error and
	/// return null, which the null check absorbs.
	/// </summary>
	[RPC]
	void GLOBAL_playerDataUpdate(NetworkViewID playerID, float newPing)
	{
		if(playerID.isMine)
		{
			myNetworkLatency = newPing;
		}

		PlayerData tmpPlayerData = GetPlayerData(playerID);
		
		if(tmpPlayerData != null)
		{
			tmpPlayerData.playerPing = newPing;
		}
	}

	/// <summary>
	/// Clearing the cached list first stops the next PollHostList in Update from returning the
	/// previous results; the refresh then gets a ten-second deadline.
	/// </summary>
	public void refreshHostList()
	{
		MasterServer.ClearHostList();
		MasterServer.RequestHostList(tlg_gameName);
		GAMEManagement_Script.doMenuLoading("Refreshing List");
		HostList_refreshing = true;
		refreshTime = Time.time + 10;
	}

	//NETWORKING VOTE STUFF
	public float VOTE_VotePeriod = 0;
	/// <summary>
	/// Length in seconds of a kick vote; the server's VOTE_VotePeriod, which is positive while a
	/// vote is open, is set to it when a vote starts and again on each accepted yes.
	/// </summary>
	float VOTE_VotingTime = 15;
	/// <summary>
	/// A kick needs strictly more yes votes than half the roster, and the initiator counts as the
	/// first. With 5 players 2.5 are required, so the initiator plus two more makes 3 and passes;
	/// with 4 players 2 are required, so 3 votes are still needed.
	/// </summary>
	float VOTE_VotesRequired = 0;
	float VOTE_VotesAcquired = 0;
	/// <summary>
	/// Target of the open vote, kicked by SERVER_clientAcceptVote once the vote passes.
	/// </summary>
	NetworkPlayer VOTE_PlayerToProcess = new NetworkPlayer();
	string VOTE_VoteMessage = string.Empty;
	/// <summary>
	/// Result reported by SERVER_resetVotingSytem, then reset to false for the next vote.
	/// </summary>
	bool VOTE_VoteSuccessful = false;
	
	/// <summary>
	/// All rectangles are laid out for a 1024x768 screen and the GUI matrix scales them, so at
	/// 2048x1536 every position and size doubles.
	/// </summary>
	void OnGUI()
	{
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024.0f ,Screen.height / 768.0f, 1)); 

		// While a vote is open, the banner, question and key prompt are drawn. After it closes,
		// the result message is drawn larger until VOTE_ClearVoteMessage empties it two seconds
		// later.
		if(VOTE_VotePeriod>0)
		{
			GUI.DrawTexture( new Rect(voteMsgPosX, voteMsgPosY, GAMEManagement_Script.BANNERtip.width, GAMEManagement_Script.BANNERtip.height ), GAMEManagement_Script.BANNERtip, ScaleMode.StretchToFill, true, 1.0f);
			ScriptExtensions.customLabel(new Rect(voteMsgPosX + 82,voteMsgPosY - 20,1024,100), VOTE_VoteMessage, 13, GAMEManagement_Script.GUIstyle_Empty);
			ScriptExtensions.customLabel(new Rect(voteMsgPosX + 82,voteMsgPosY,1024,100), "[F1] Yes      [F2]No", 13, GAMEManagement_Script.GUIstyle_Empty);
			if(Input.GetKeyDown("f1"))
			{
				// The host counts its own yes directly; a client sends the RPC and closes its
				// prompt at once. Repeated presses are ignored on the server because hasVoted is
				// already set.
				if(Network.isServer){ SERVER_clientAcceptVote(tmpNetInfo); }
				else{ networkView.RPC("SERVER_clientAcceptVote", RPCMode.Server); VOTE_VotePeriod = 0; }
			}
			// On the host VOTE_VotePeriod is the server's open vote: only a client's answer closes its own prompt with it.
			if(Input.GetKeyDown("f2") && !Network.isServer)	{	VOTE_VotePeriod = 0;		}
		}
		else if(VOTE_VoteMessage.Length > 0)
		{
			ScriptExtensions.customLabel(new Rect(voteMsgPosX + 82,voteMsgPosY - 20,1024,100), VOTE_VoteMessage, 20, GAMEManagement_Script.GUIstyle_Empty);
		}
	}

	//GENERATE NET PLAYER CARD
	int CLIENTDATASIZE= 11; 
	/// <summary>
	/// Number of comma fields syncCurrentPlayersData parses from client-info strings (11) and
	/// player-data strings (6). Both must match what getLocalPlayerData and requestOnlinePlayerData
	/// build.
	/// </summary>
	int PLAYERDATASIZE= 6;

	/// <summary>
	/// Client side of a player card request. The medal list comes from
	/// SERVER_clientRequestPlayerCard: a leading comma, then Count four-character entries, each
	/// followed by a comma. Since the string always starts with a comma, indexOf stays 0. For
	/// ",5.00,12.0," the loop reads "5.00" as medal 5 and removes ",5.00", then reads "12.0" as
	/// medal 12. The old medals are cleared first, so repeated requests do not duplicate them.
	/// </summary>
	[RPC]
	void CLIENT_ReceivePlayerCard(NetworkViewID cardID, string medalList, int Count, string predator, string prey, string favWeap)
	{
		int indexOf;
		string tmpDataStr1 = string.Empty;

		PlayerData playerDataEntry = GetPlayerData(cardID);
		playerDataEntry.medalsAwardedEntries.Clear();
		playerDataEntry.playerPredator = predator;
		playerDataEntry.playerPrey = prey;
		playerDataEntry.favWeap = favWeap;

		for(int i = 0; i < Count; i++)
		{
			indexOf = medalList.IndexOf(",");
			tmpDataStr1 = medalList.Substring(indexOf+1, indexOf+4);
			DATAManagementScript.AddMedalToList((int)(float.Parse(tmpDataStr1)), playerDataEntry);
			medalList = medalList.Remove(indexOf, indexOf+5);
		}	
		
		// After the medals, the card is shown on the stats screen with a preview built from the
		// entry's ability, accessory and colors.
		GAMEManagement_Script.selectedPlayerCardID = cardID;	
		GAMEManagement_Script.stats_screen_Init(cardID.isMine);
		GAMEManagement_Script.createPreviewCharacter(playerDataEntry.abilityType, playerDataEntry.accessoryType, playerDataEntry.colorPrimary, playerDataEntry.colorSecondary);
	}

	[RPC]
	void SERVER_clientRequestPlayerCard(NetworkViewID cardID, NetworkMessageInfo Info)
	{
		string tmpDataStr1 = ",";
		int medalTotal = 0;

		// The card's owner is found through the view ID's owning NetworkPlayer. Each award is
		// written out awardCount times, so medalTotal counts awards, not medal kinds.
		PlayerData playerDataRequest = GetPlayerData(cardID.owner);

		foreach(CS_ReceivedMedal entry in playerDataRequest.medalsAwardedEntries)
		{
			for(int i = 0; i < entry.awardCount; i++)
			{
				medalTotal++;
				tmpDataStr1 += entry.awardType;

				// Padding keeps every entry four characters long: type 5 becomes "5.00," and type
				// 12 becomes "12.0,", the width CLIENT_ReceivePlayerCard relies on when it cuts
				// entries out.
				if(entry.awardType <10){tmpDataStr1 += ".00,";}
				else{tmpDataStr1 += ".0,";}
			}
		}

		// The favourite weapon is recalculated just before sending; predator and prey are sent as
		// they were last computed.
		SERVER_CalculateFavWeap(playerDataRequest);

		networkView.RPC("CLIENT_ReceivePlayerCard", Info.sender, cardID, tmpDataStr1, medalTotal, playerDataRequest.playerPredator, playerDataRequest.playerPrey, playerDataRequest.favWeap);
		// The permanent totals go to the requester in a second RPC, separate from the medals.
		networkView.RPC("CLIENT_getPlayerCardPermaStats", Info.sender, cardID, playerDataRequest.dat_EXPERIENCE, playerDataRequest.playerBonus, playerDataRequest.dat_totKILLS, playerDataRequest.dat_totDEATHS, playerDataRequest.dat_totGAMES, playerDataRequest.dat_totFIRED, playerDataRequest.dat_totHITS, playerDataRequest.dat_totCHALLENGES, playerDataRequest.dat_totWON);

		PlayerData playerCaller = GetPlayerData(Info.sender);
		// The viewing notice is checked before itemsViewed is set below, so a player's first look
		// at their own card posts no notice.
		if(playerCaller.itemsViewed){GAMEManagement_Script.MESSAGEManagementScript.addGameNotifMessage(playerCaller.playerName + " is viewing" + playerDataRequest.playerName + "'s character.");}

		// The first time players open their own card, each gained item is sent in its own RPC, and
		// itemsViewed then stops them from being sent again.
		if(playerCaller == playerDataRequest && !playerCaller.itemsViewed)
		{
			//send items gained
			foreach(CS_ReceivedItem entry in playerCaller.itemsGainedEntries)
			{
				networkView.RPC("client_ReceiveFoundItems", Info.sender, entry.itemType, entry.itemVariant, entry.itemCount);
			}

			playerCaller.itemsViewed = true;
		}
	}

	/// <summary>
	/// Appends a gained item to the local data list and recalculates the resource value after each
	/// item.
	/// </summary>
	[RPC]
	public void client_ReceiveFoundItems(int ItemType, int Variant, int itemCount)
	{
		CS_ReceivedItem cs_xitemToAdd = new CS_ReceivedItem();
		cs_xitemToAdd.itemCount = itemCount;
		cs_xitemToAdd.itemType = ItemType;
		cs_xitemToAdd.itemVariant = Variant;
		DATAManagementScript.itemsGainedEntries.Add(cs_xitemToAdd);

		DATAManagementScript.ITEMS_calculateValueResource();
	}

	//REQUEST CARD THROUGH BUTTON
	public void GAME_RequestPlayerCard(NetworkViewID playerID)
	{
		// On the host no RPC is needed: the card comes straight from playerList. A preview is only
		// built for another player's card. When hosts open their own card for the first time,
		// server stats are converted to local stats and items go through client_ReceiveFoundItems,
		// as the RPC path does for clients.
		if(Network.isServer)
		{
			PlayerData playerDataRequest = GetPlayerData(playerID);
			SERVER_CalculateFavWeap(playerDataRequest);

			GAMEManagement_Script.selectedPlayerCardID = playerID;
			GAMEManagement_Script.stats_screen_Init(playerID.isMine);

			if(!playerDataRequest.playerID.isMine)
			{
				GAMEManagement_Script.createPreviewCharacter(playerDataRequest.abilityType, playerDataRequest.accessoryType, playerDataRequest.colorPrimary, playerDataRequest.colorSecondary);
			}

			if(playerID.isMine && !playerDataRequest.itemsViewed)
			{
				DATAManagementScript.DATA_ConvertServerStats_toLocalStats(playerDataRequest);
				//send items gained
				foreach(CS_ReceivedItem entry in playerDataRequest.itemsGainedEntries)
				{
					client_ReceiveFoundItems(entry.itemType, entry.itemVariant, entry.itemCount);
				}

				playerDataRequest.itemsViewed = true;
			}
		}
		else
		{
			networkView.RPC("SERVER_clientRequestPlayerCard", RPCMode.Server, playerID);
		}
	}

	/// <summary>
	/// Finds the predator entry with the highest Count; because of &gt;=, the last of several tied
	/// entries wins, so counts 2, 3, 3 pick the third. The name is only written when some count is
	/// nonzero, so an empty list leaves playerPredator unchanged.
	/// </summary>
	public void SERVER_CalculatePredator(PlayerData Card)
	{
		NetworkViewID mostPredator = networkView.viewID;
		PlayerData playerPredatorData = null;
		float mostPredatorCount = 0;

		foreach(CS_Predator predatorEntry in Card.PredatorEntries)
		{
			if(predatorEntry.Count >= mostPredatorCount)
			{
				mostPredatorCount = predatorEntry.Count;
				mostPredator = predatorEntry.playerID;
			}
		}

		playerPredatorData = GetPlayerData(mostPredator.owner);
		if(mostPredatorCount!=0)
		{Card.playerPredator = playerPredatorData.playerName;}
	}

	/// <summary>
	/// Same search as SERVER_calculatePredator applied to the prey entries: ties go to the later
	/// entry, and with no nonzero count playerPrey keeps its old value.
	/// </summary>
	public void SERVER_CalculatePrey(PlayerData Card)
	{
		NetworkViewID mostprey = networkView.viewID;
		PlayerData playerpreyData = null;
		float mostpreyCount = 0;

		foreach(CS_Prey preyEntry in Card.PreyEntries)
		{
			if(preyEntry.Count >= mostpreyCount)
			{
				mostpreyCount = preyEntry.Count;
				mostprey = preyEntry.playerID;
			}
		}

		playerpreyData = GetPlayerData(mostprey.owner);

		if(mostpreyCount!=0)
		{Card.playerPrey = playerpreyData.playerName;}
	}

	/// <summary>
	/// Picks the weapon index with the most kills, with ties going to the higher index:
	/// killsPerWeap {0,4,4,1} gives index 2. When every count is zero, favWeap is left as it was.
	/// </summary>
	void SERVER_CalculateFavWeap(PlayerData Card)
	{
		float mostpreyCount = 0;
		int tmpweapIndex = 0;

		for(int i = 0; i <Card.killsPerWeap.Length; i++)
		{
			if(Card.killsPerWeap[i] >= mostpreyCount)
			{
				mostpreyCount = Card.killsPerWeap[i];
				tmpweapIndex = i;
			}
		}
			if(mostpreyCount!=0)
			{Card.favWeap = GAMEManagement_Script.WEAPONManagement_Script.weapArray[tmpweapIndex].weapName;}
	}

	/// <summary>
	/// Increments an existing prey entry and returns straight away; SERVER_CalculatePrey only runs
	/// when a new entry is added.
	/// </summary>
	public void playerCard_AddPrey(PlayerData Card, NetworkViewID preyID)
	{
		foreach(CS_Prey entry in Card.PreyEntries)
		{
			if(entry.playerID == preyID)
			{
				entry.Count++;
				return;
			}
		}
		CS_Prey newEntry = new CS_Prey();
		newEntry.playerID = preyID;
		newEntry.Count = 1;
		Card.PreyEntries.Add(newEntry);

		SERVER_CalculatePrey(Card);
	}

	/// <summary>
	/// Same bookkeeping for predators: an existing entry is incremented with an early return, and
	/// only a new entry triggers SERVER_CalculatePredator.
	/// </summary>
	public void playerCard_AddPredator(PlayerData Card, NetworkViewID predatorID)
	{
		foreach(CS_Predator entry in Card.PredatorEntries)
		{
			if(entry.playerID == predatorID)
			{
				entry.Count++;
				return;
			}
		}
		CS_Predator newEntry = new CS_Predator();
		newEntry.playerID = predatorID;
		newEntry.Count = 1;
		Card.PredatorEntries.Add(newEntry);


		SERVER_CalculatePredator(Card);
	}

	/// <summary>
	/// Destroys every active GameObject except those tagged GameController or MainCamera or named
	/// _GameManager. A kept object whose parent is destroyed goes with it, because Destroy takes
	/// children along.
	/// </summary>
	public void GAME_flushAllNecessaryData()
	{
		GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in allGameObjects)
		{
			if(go.tag == "GameController" || go.tag == "MainCamera" || go.name == "_GameManager"){continue;}
			GameObject.Destroy(go);
		}
	}

	/// <summary>
	/// Leaving a game stops sending on group 0 and pauses the message queue before tearing down the
	/// scene. OnLevelWasLoaded only turns them back on for a level not named "MainMenu".
	/// </summary>
	public void GAME_gotoMAINMENU()
	{
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		vehicleGroupID_counter = veh_NetGroupIDstartPoint;
		playerList.Clear();

		GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in allGameObjects)
		{
			// Stricter than GAME_flushAllNecessaryData: only GameController-tagged objects
			// survive.
			if(go.tag != "GameController"){GameObject.Destroy(go);}
		}

		LevelLoad(GAMEManagement_Script.GameMenu_MenuLevelName);
		GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_MainMenu;
		GAMEManagement_Script.GAMEcurrentState = GAMEManagement_Script.GameState_MainMenu;
	}

	/// <summary>
	/// Marks the game as loading and loads the level. Any ForceMapToLoad value other than the empty
	/// string replaces the requested name on every load, menu returns included.
	/// </summary>
	void LevelLoad(string name)
	{
		GAMEManagement_Script.GAME_isLOADING = true;
		if(GAMEManagement_Script.MODESManagementScript.ForceMapToLoad != string.Empty)
		{name = GAMEManagement_Script.MODESManagementScript.ForceMapToLoad;}
		Application.LoadLevel(name);
	}

	/// <summary>
	/// Every active object gets OnNetworkLoadedLevel, with the game setup script as its argument,
	/// before the message queue and sending resume. Queued network messages are therefore handled
	/// only after that notice.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "MainMenu"){return;}

		GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in allGameObjects){go.SendMessage("OnNetworkLoadedLevel", GAMEManagement_Script, SendMessageOptions.DontRequireReceiver);}

		GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_playing;
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);

		if(GAMEManagement_Script.Game_isBOOTCAMP)
		{GAMEManagement_Script.MATCH_MatchTime = GAMEManagement_Script.belnetecVar_Empty;}
	}

	/// <summary>
	/// RPC from the server to switch levels. Pausing first and setting the level prefix tags later
	/// network messages with the new level, so messages from the previous level are dropped.
	/// </summary>
	[RPC]
	public void NET_LoadLevel(string levelToLoad, int levelPrefix, NetworkMessageInfo serverInfo)
	{
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		vehicleGroupID_counter = veh_NetGroupIDstartPoint;
		
		Network.SetLevelPrefix(levelPrefix);

		LevelLoad(levelToLoad);
	}

	/// <summary>
	/// Starts a one-connection server, takes it off the master server list and sets the bootcamp
	/// loadout and mode values before loading the "bootcamp" scene. Application.LoadLevel completes
	/// at the end of the frame, so hostedGameMode is set before the scene changes.
	/// </summary>
	public void NET_startBootcamp()
	{
		GAMEManagement_Script.Game_isBOOTCAMP = true;
		GAMEManagement_Script.currentStartWeap = 2;
		GAMEManagement_Script.currentSecondaryWeap = 5;
		GAMEManagement_Script.currentGameMode = 7;
		GAMEManagement_Script.MATCH_NumOfLives = GAMEManagement_Script.belnetecVar_Empty;
		GAMEManagement_Script.MATCH_ItemsOnMap = "map default";

		Network.InitializeServer(1, NET_ServerConnectionPort);
		MasterServer.UnregisterHost();

		LevelLoad("bootcamp");
		GAMEManagement_Script.SERVERManagement_Script.hostedGameMode = GAMEManagement_Script.MODESManagementScript.gameModeArray[0];
	}

	/// <summary>
	/// Ends bootcamp without disconnecting: it clears the scene except the kept objects, stops the
	/// dramatic music and returns to the lobby menu with the player's card.
	/// </summary>
	public void NET_endBootCamp()
	{
		GAMEManagement_Script.displayCampStats = true;
		GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.belnetecVar_Empty;
		GAMEManagement_Script.lastMatchStatus = "Bootcamp Complete";
		GAMEManagement_Script.GAMEcurrentState=GAMEManagement_Script.belnetecVar_Empty;
		GAME_flushAllNecessaryData();
		GAMEManagement_Script.MUSICProcessingScript.stopMusicDramatic();
		GAMEManagement_Script.initLobbyMenu();
		GAMEManagement_Script.getMyPlayerCard();
	}

	/// <summary>
	/// The server name and comment built here are the descriptor strings that ServerList_GetAuxData
	/// unpacks on clients. This is also called again when players join or leave.
	/// </summary>
	public void Server_RegisterHost()
	{
		MasterServer.RegisterHost(tlg_gameName, GAMEManagement_Script.ServerList_generateServerName(),  GAMEManagement_Script.ServerList_generateCommentStr());
	}
		
	/// <summary>
	/// Extraction runs with three incoming connections, the server password and mode 9. It is only
	/// listed on the master server when the game is not offline.
	/// </summary>
	public void NET_startExtraction()
	{
		Network.InitializeServer(3, NET_ServerConnectionPort);
		Network.incomingPassword = GAMEManagement_Script.NET_ServerPassword;
		GAMEManagement_Script.currentGameMode = 9;

		if(!GAMEManagement_Script.GAME_isOFFLINE)
		{
			// With updateRate 0 the master server receives no periodic updates, so the listing
			// changes only when Server_RegisterHost is called again.
			MasterServer.updateRate = 0;
			Server_RegisterHost();
		}

		GAMEManagement_Script.MODESManagementScript.GAME_setupExtraction();
		GAMEManagement_Script.GAME_svr_StartNewMatch();
	}

	/// <summary>
	/// A dedicated server accepts the full NET_maxPlayers connections and is flagged as dedicated
	/// on the master server.
	/// </summary>
	public void NET_startDedicatedServer()
	{
		Network.InitializeServer(NET_maxPlayers, NET_ServerConnectionPort);
		Network.incomingPassword = GAMEManagement_Script.NET_ServerPassword;
		MasterServer.updateRate = 0;
		Server_RegisterHost();
		MasterServer.dedicatedServer = true;
		GAMEManagement_Script.GAME_svr_StartNewMatch();
	}
	
	public void NET_startServer()
	{
		// The host's own player is not a connection, so one fewer slot is opened.
		Network.InitializeServer(NET_maxPlayers-1, NET_ServerConnectionPort);
		Network.incomingPassword = GAMEManagement_Script.NET_ServerPassword;
		MasterServer.updateRate = 0;
		Server_RegisterHost();
		GAMEManagement_Script.GAME_svr_StartNewMatch();
	}

	/// <summary>
	/// Shows the message, disconnects with a 200 ms timeout and removes the host from the master
	/// server list.
	/// </summary>
	public void NET_removeFreePlayers(string msg)
	{
		GAMEManagement_Script.AlertPrompt_Create(msg);
		Network.Disconnect(200);
		MasterServer.UnregisterHost();
	}

	public void NET_closeServer()
	{
		Network.Disconnect(200);
		MasterServer.UnregisterHost();
	}
	
	public void NET_leaveServer()
	{
		Network.Disconnect(200);
	}

	/// <summary>
	/// Returns the first roster entry for the NetworkPlayer. On a miss it logs an error and returns
	/// null, and callers that dereference the result directly require the player to be in
	/// playerList.
	/// </summary>
	public PlayerData GetPlayerData(NetworkPlayer netPlayer)
	{	
		foreach(PlayerData entry in playerList)
		{
			if(entry.player == netPlayer){return entry;}
		}
		
		Debug.LogError("GetPlayerData requested playerdata of non exisiting player");
		return null;
	}
	
	/// <summary>
	/// Same lookup by NetworkViewID, with the same error log and null result when nothing matches.
	/// </summary>
	public PlayerData GetPlayerData(NetworkViewID netID)
	{	
		foreach(PlayerData entry in playerList)
		{
			if(entry.playerID == netID){return entry;}
		}
		
		Debug.LogError("GetPlayerData requested playerdata of non exisiting player");
		return null;
	}

	/// <summary>
	/// RPC a joining player sends to the server. A passHash of "lazy" selects the built-in default
	/// profile with no web request; any other value is checked with the account service.
	/// </summary>
	[RPC]
	public void sendInitialClientDataToServer( NetworkViewID playerID, string playerName, string passHash, string loginhash)
	{
		chatScript.addGameChatMessage(playerName + " joined the game");

		if(passHash!="lazy"){StartCoroutine(requestOnlinePlayerData(playerName, passHash, loginhash, playerID));}
		else{getLocalPlayerData(playerName, passHash, playerID);}
	}

	/// <summary>
	/// Builds a default profile for a player without an account. It only runs when passHash is
	/// "lazy", so tag is "lazy" and login "Ace" becomes "[lazy]Ace".
	/// </summary>
	void getLocalPlayerData(string login, string tag, NetworkViewID playerID)
	{
		string PlayerDataStr = string.Empty;
		string ClientInfoStr = string.Empty;
		string playerName = "[" + tag + "]" + login;

		//generic lazy player
		int tmpi = 0;
		int[] tmpS = {28,14};
		int[] tmpT = {0,0};
		int[] tmpU = {0,0};
		int tmpV = 2;
		int tmpW = 0;

		// Six player-data fields: team -1 (none yet), weapon 0, lives from MATCH_NumOfLives, then
		// zero points, kills and deaths; trimming the last comma gives for example "-1,0,3,0,0,0".
		PlayerDataStr+= "-1,0,";
		PlayerDataStr+= string.Empty + GAMEManagement_Script.MATCH_NumOfLives + ",";
		PlayerDataStr+= "0,0,0,";
		
		PlayerDataStr = PlayerDataStr.TrimEnd(","[0]);

		// Eleven client-info fields in the order syncCurrentPlayersData reads them; these values
		// give "28,14,0,0,28,14,0,0,2,0,0".
		ClientInfoStr+= string.Empty + tmpS[0] + ",";
		ClientInfoStr+= string.Empty + tmpS[1] + ",";
		ClientInfoStr+= string.Empty + tmpU[0] + ",";
		ClientInfoStr+= string.Empty + tmpU[1] + ",";
		ClientInfoStr+= string.Empty + tmpS[0] + ",";
		ClientInfoStr+= string.Empty + tmpS[1] + ",";
		ClientInfoStr+= string.Empty + tmpT[0] + ",";
		ClientInfoStr+= string.Empty + tmpT[0] + ",";
		ClientInfoStr+= string.Empty + tmpV + ",";
		ClientInfoStr+= string.Empty + tmpW + ",";
		ClientInfoStr+= string.Empty + tmpi + ",";
		
		ClientInfoStr = ClientInfoStr.TrimEnd(","[0]);
		// The profile is applied on the server first by a direct call, then relayed.
		NET_getCurrentPlayersData(playerID.owner, playerID, playerName, playerTag, tag, string.Empty, ClientInfoStr, PlayerDataStr);

		foreach (PlayerData tmpEntryB in playerList) 
		{
			// Every other client receives the new player; the joiner and entries owned by the
			// server are skipped, since the server already applied the profile directly.
			if(tmpEntryB.playerID != playerID && tmpEntryB.playerID.owner!=Network.player) 
			{networkView.RPC("NET_getCurrentPlayersData", tmpEntryB.player, playerID.owner, playerID, playerName, playerTag, string.Empty, string.Empty, ClientInfoStr, PlayerDataStr);}
		}
		
		// A remote joiner receives one RPC per roster entry. StartCoroutine runs
		// syncCurrentPlayersData up to its first yield at once, so an entry it added for the
		// joiner is already listed and goes back to the joiner too.
		if(playerID.owner != Network.player) 
		{
			foreach (PlayerData tmpEntry in playerList) 
			{
				// The strings are rebuilt from each stored entry; the second player-data field is
				// always sent as 2 instead of a stored value.
				ClientInfoStr = string.Empty;
				PlayerDataStr = string.Empty;
				
				ClientInfoStr+= string.Empty 	+ tmpEntry.colorPrimary 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.colorSecondary 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.iconBackground 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.iconForeground 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.iconBGColor 			+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.iconFGColor 			+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.accessoryType 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.accessoryColor		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.abilityType 			+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.equipmentType 		+ ",";
				ClientInfoStr+= string.Empty 	+ tmpEntry.dat_EXPERIENCE 		+ ",";

				ClientInfoStr = ClientInfoStr.TrimEnd(","[0]);

				PlayerDataStr+= string.Empty	+ tmpEntry.playerTeam 			+ ",";
				PlayerDataStr+= "2,";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerLives 			+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerPoints 		+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerKills 			+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerDeaths 		+ ",";
				
				PlayerDataStr = PlayerDataStr.TrimEnd(","[0]);
				Debug.Log(tmpEntry.playerName + " was sent to " + GetPlayerData(playerID).playerName);
				networkView.RPC("NET_getCurrentPlayersData", playerID.owner, tmpEntry.player, tmpEntry.playerID, tmpEntry.playerName, tmpEntry.playerTag, string.Empty, string.Empty, ClientInfoStr, PlayerDataStr);
			}
		}
		
		// Every active object is told about the new player, after the roster has been distributed.
		GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in allGameObjects){go.SendMessage("OnNewPlayerConnect", playerID, SendMessageOptions.DontRequireReceiver);}
	}

	/// <summary>
	/// Checks a joining player with the account service. A good reply is space-separated: tag,
	/// name, experience, three four-digit fields each split into two two-digit numbers (color,
	/// accessory, icon), then ability, equipment and challenge. "ABC Nova 1200 2814 0000 0305 2 1
	/// 0" gives tag "[ABC]", name "Nova", experience 1200, colors 28 and 14, and icon 3 and 5.
	/// </summary>
	IEnumerator requestOnlinePlayerData(string login, string hash, string loginhash, NetworkViewID playerID)
	{
		string PlayerDataStr = string.Empty;
		string ClientInfoStr = string.Empty;

		string post_url = requestURL + "gameRequest=true&login=" + WWW.EscapeURL(login) + "&hash=" + WWW.EscapeURL(hash) + "&loginHash=" + WWW.EscapeURL(loginhash); 
		string playerName = string.Empty;
		string playerTag = string.Empty;
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		
		Debug.Log(hs_post.text);
		// A reply starting with "mismatch", or an empty one, rejects the player: the server's own
		// player disconnects, and a remote joiner's connection is closed with notification.
		if(hs_post.text.StartsWith("mismatch") || hs_post.text ==string.Empty)
		{if(playerID.isMine){Network.Disconnect(200);}else{Network.CloseConnection(playerID.owner, true);}}
		
		else
		{
			playerName = hs_post.text.Split(' ')[1];
			playerTag = "[" + hs_post.text.Split(' ')[0] + "]";
			
			string tmpSVDataArrStr = hs_post.text.Split(' ')[2];				// SERVER DATA SENT EXPERIENCE
			
			int SV_experience = int.Parse(string.Empty + tmpSVDataArrStr);
			
			int[] tempArrClientDataInt_color = new int[2];
			int[] tempArrClientDataInt_accesory = new int[2];
			int[] tempArrClientDataInt_icon = new int[2];
			int tmpk = 0;
			
			tmpk= 0;
			//push data store its client data color, icon, accesory
			while(tmpk<2)
			{
				// Substring(tmpk*2, 2) takes characters 0-1, then 2-3, so "2814" yields 28 and
				// then 14.
				tempArrClientDataInt_color[tmpk] 	= int.Parse(hs_post.text.Split(' ')[3].ToString().Substring(tmpk*2, 2));
				tempArrClientDataInt_accesory[tmpk] 	= int.Parse(hs_post.text.Split(' ')[4].ToString().Substring(tmpk*2, 2));	
				tempArrClientDataInt_icon[tmpk] = int.Parse(hs_post.text.Split(' ')[5].ToString().Substring(tmpk*2, 2));
				tmpk++;
			}
			int tempAbility = int.Parse(hs_post.text.Split(' ')[6]);
			int tempEquipment = int.Parse(hs_post.text.Split(' ')[7]);
			int tempChallenge = int.Parse(hs_post.text.Split(' ')[8]);

			// Same six-field player-data layout as the default profile: no team, weapon 0, match
			// lives and zero scores.
			PlayerDataStr+= "-1,0,";
			PlayerDataStr+= string.Empty + GAMEManagement_Script.MATCH_NumOfLives + ",";
			PlayerDataStr+= "0,0,0,";
			
			PlayerDataStr = PlayerDataStr.TrimEnd(","[0]);
					
			ClientInfoStr += string.Empty + tempArrClientDataInt_color[0] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_color[1] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_icon[0] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_icon[1] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_color[0] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_color[1] 	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_accesory[0]	+ ",";
			ClientInfoStr += string.Empty + tempArrClientDataInt_accesory[0]	+ ",";
			ClientInfoStr += string.Empty + tempAbility 					+ ",";
			ClientInfoStr += string.Empty + tempEquipment 					+ ",";
			ClientInfoStr += string.Empty + SV_experience 					+ ",";
			
			ClientInfoStr = ClientInfoStr.TrimEnd(","[0]);
			
			// The server's own entry keeps hash and loginhash for the later accomplishment upload;
			// the relayed copies carry empty strings for both.
			NET_getCurrentPlayersData(playerID.owner, playerID, playerName, playerTag, hash, loginhash, ClientInfoStr, PlayerDataStr);

			foreach (PlayerData tmpEntryB in playerList) 
			{
				if(tmpEntryB.playerID != playerID && tmpEntryB.playerID.owner!=Network.player) 
				{networkView.RPC("NET_getCurrentPlayersData", tmpEntryB.player, playerID.owner, playerID, playerName, playerTag, string.Empty, string.Empty, ClientInfoStr, PlayerDataStr);}
			}
		}
		
		if(playerID.owner != Network.player) 
		{
			foreach (PlayerData tmpEntry in playerList) 
			{
				ClientInfoStr = string.Empty;
				PlayerDataStr = string.Empty;
				
				ClientInfoStr += string.Empty 	+ tmpEntry.colorPrimary 			+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.colorSecondary 		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.iconBackground 		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.iconForeground 		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.iconBGColor 			+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.iconFGColor 			+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.accessoryType 		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.accessoryColor		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.abilityType 			+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.equipmentType 		+ ",";
				ClientInfoStr += string.Empty 	+ tmpEntry.dat_EXPERIENCE 		+ ",";

				ClientInfoStr = ClientInfoStr.TrimEnd(","[0]);
				
				PlayerDataStr+= string.Empty	+ tmpEntry.playerTeam 			+ ",";
				PlayerDataStr+= "2,";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerLives 			+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerPoints			+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerKills 			+ ",";
				PlayerDataStr+= string.Empty	+ tmpEntry.playerDeaths 		+ ",";
				
				PlayerDataStr = PlayerDataStr.TrimEnd(","[0]);
				Debug.Log(tmpEntry.playerName + " was sent to " + GetPlayerData(playerID).playerName);
				networkView.RPC("NET_getCurrentPlayersData", playerID.owner, tmpEntry.player, tmpEntry.playerID, tmpEntry.playerName, tmpEntry.playerTag, string.Empty, string.Empty, ClientInfoStr, PlayerDataStr);
			}
		}
		
		GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in allGameObjects){go.SendMessage("OnNewPlayerConnect", playerID, SendMessageOptions.DontRequireReceiver);}
	}

	/// <summary>
	/// Posts the server's recorded totals to the account service, with experience sent as exp plus
	/// bonus, then logs the gained items. Selling ends with client_setupPlayerData on the owner.
	/// Claiming builds a "___"-separated item string, tells the owner the request was processed
	/// and, unless the reply is "Negative Values Error", marks the record through
	/// SERVER_updatePlayerData.
	/// </summary>
	IEnumerator upload_playerAccomplisments(string login, string hash, string loginhash, int exp, int bonus, int kills, int deaths, int fired, int hits, int chall, int won, bool selling, System.Collections.ArrayList itemsGained, NetworkPlayer requestOwner)
	{
		string post_url = uploadURL + "&login=" + WWW.EscapeURL(login) + "&hash=" + WWW.EscapeURL(hash) + "&loginHash=" + WWW.EscapeURL(loginhash) + "&exp=" + (exp+bonus) + "&kills=" + kills + "&deaths=" + deaths + "&fired=" + fired + "&hits=" + hits + "&chall=" + chall + "&won=" + won;
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done

		string allgainedstr = string.Empty;
		foreach(CS_ReceivedItem itemz in itemsGained)
		{
			allgainedstr += "type:" + DATAManagementScript.Items_GearListing[itemz.itemType].itemSection + "id:"+ itemz.itemVariant + "::";
		}

		Debug.Log(allgainedstr);

		//selling items to client's inventory
		if(selling)
		{
			string thewholestring = "Accomplishments Uploaded    Thank You Playing Global Game    Process Result:    "+hs_post.text+"     New Items Returned!";
			Debug.Log(thewholestring);

			networkView.RPC("client_setupPlayerData", requestOwner, login, hash, GetPlayerData(requestOwner).dat_EXPERIENCE, thewholestring);
		}
		else //claiming items to server data
		{
			string currentServerItemsString = string.Empty;

			foreach(CS_ReceivedItem newItem in itemsGained)
			{
				currentServerItemsString += newItem.itemType + "___";
				// Each claimed item adds three "___"-terminated parts: type, 1 plus twice the
				// integer quotient of variant by count, and count. Variant 4 with count 2 gives 1
				// + 2 * 2 = 5.
				currentServerItemsString += 1 + (int)(newItem.itemVariant / newItem.itemCount) * 2 + "___";
				currentServerItemsString += newItem.itemCount + "___";
			}

			networkView.RPC("client_AccomplishmentsProcessed", requestOwner, selling);
			yield return hs_post; // Wait until the download is done

			if(hs_post.text!="Negative Values Error")
			{
				SERVER_updatePlayerData(EncrypToReversedStr(login + " " + exp + " " + kills + " " + deaths + " " + fired + " " + hits + " " + chall + " " + won + " " + currentServerItemsString), GetPlayerData(requestOwner).playerID);
			}
			else{Debug.LogError("RECIEVED NEGATIVE VALUES ERROR FROM ONLINE!");}
		}
	}

	/// <summary>
	/// Players tagged "free" or "lazy" change no inventory, but the stats screen is still marked
	/// processed for them.
	/// </summary>
	[RPC]
	void client_AccomplishmentsProcessed(bool selling)
	{
		if(playerTag!="free" && playerTag!="lazy")
		{
			if(selling)
			{
				DATAManagementScript.ITEMS_Sell();
			}
			else
			{
				DATAManagementScript.ITEMS_Claim();
			}
		}
		GAMEManagement_Script.stats_screen_processed();
	}

	// The selling branch of upload_playerAccomplisments ends here, as the claiming one ends in client_AccomplishmentsProcessed.
	[RPC]
	void client_setupPlayerData(string name, string hash, int exp, string resultMsg)
	{
		client_AccomplishmentsProcessed(true);
	}

	// The claim's upload was taken: the string repeats the stats and items the server's record of the player holds, so the record is marked processed.
	[RPC]
	void SERVER_updatePlayerData(string reversedData, NetworkViewID playerID)
	{
		GetPlayerData(playerID).itemsProcessed = true;
	}

	/// <summary>
	/// Server entry point for an upload. Requests sent by anyone other than requestOwner are
	/// ignored, and so is any request once the record's itemsProcessed is set. The upload uses the
	/// server's own record of the player, not values sent by the client.
	/// </summary>
	[RPC]
	public void SERVER_setPlayerAccomplishments(NetworkPlayer requestOwner, bool selling, NetworkMessageInfo info)
	{
		if(info.sender != requestOwner || GetPlayerData(requestOwner).itemsProcessed){return;}

		PlayerData SVRECORD  = GetPlayerData(requestOwner);
		StartCoroutine(upload_playerAccomplisments(SVRECORD.playerName, SVRECORD.playerHash, SVRECORD.playerLoginHash, SVRECORD.dat_EXPERIENCE, SVRECORD.playerBonus, SVRECORD.dat_totKILLS, SVRECORD.dat_totDEATHS, SVRECORD.dat_totFIRED, SVRECORD.dat_totHITS, SVRECORD.dat_totCHALLENGES, SVRECORD.dat_totWON, selling, SVRECORD.itemsGainedEntries, requestOwner));
	}

	/// <summary>
	/// The local ITEMS_Processed flag stops repeat requests; the host calls the server method
	/// directly, and a client sends it as an RPC.
	/// </summary>
	public void client_RequestAccomplishmentProcessing(NetworkPlayer requestOwner, bool selling)
	{
		if(DATAManagementScript.ITEMS_Processed){return;}

		GAMEManagement_Script.doMenuLoading("Processing request");
		if(Network.isServer)
		{
			SERVER_setPlayerAccomplishments(requestOwner, selling, tmpNetInfo);
		}
		else{networkView.RPC("SERVER_setPlayerAccomplishments", RPCMode.Server, requestOwner, selling);}
	}

	int string_CountChar(string _search, string _string)
	{
		char[] searchChars = _search.ToCharArray();
		int count = -1;

		foreach(char c in _string)
		{
			if(c == searchChars[0]){count++;}
		}

		return count;
	}

	/// <summary>
	/// Returns the characters in reverse order, so "abc" becomes "cba" and applying it twice gives
	/// back the input.
	/// </summary>
	string EncrypToReversedStr(string _string)
	{
		char[] tmpChars = _string.ToCharArray();
		System.Array.Reverse(tmpChars);
		return new string(tmpChars);
	}

	/// <summary>
	/// Builds or refreshes a roster entry from the two strings. An existing entry with the same
	/// view ID is reused, the last match winning; otherwise a new one is made. Only entries still
	/// flagged playerNEW are added to playerList. Fields past the first 11 and 6 are ignored. Vote
	/// points reset to 1. In team games it waits for a team, then binds the player's object when a
	/// game is running.
	/// </summary>
	IEnumerator syncCurrentPlayersData(NetworkPlayer netPlayer, NetworkViewID playerID, string playerName, string playerTag, string hash, string loginhash, string clientInfoStr, string playerDataStr)
	{
		PlayerData newEntry = new PlayerData();
		bool gameActive = true;

		// In the lobby there is no player object yet, so the binding steps below are skipped.
		if(GAMEManagement_Script.GAMEcurrentState == GAMEManagement_Script.GameState_Lobby){gameActive = false;}

		foreach(PlayerData entry in playerList)
		{if(entry.playerID == playerID){Debug.Log(" f o u n d "); newEntry = entry;}}

		int[] clientINFOArray = new int[20];
		int[] playerDataArray = new int[20];

		string[] tmpArrayString = clientInfoStr.Split(","[0]);

		int indexer = 0;
		while(indexer < CLIENTDATASIZE){clientINFOArray[indexer] = int.Parse(tmpArrayString[indexer]); indexer++;}

		tmpArrayString = playerDataStr.Split(","[0]);
		indexer = 0;
		while(indexer < PLAYERDATASIZE){playerDataArray[indexer] = int.Parse(tmpArrayString[indexer]); indexer++;}

		newEntry.playerName = playerName;
		newEntry.playerTag = playerTag;
		newEntry.playerHash = hash;
		newEntry.playerLoginHash = loginhash;
		newEntry.playerID = playerID;
		newEntry.player = netPlayer;
		newEntry.playerTeam = playerDataArray[0];
		newEntry.playerLives = playerDataArray[2];
		newEntry.playerPoints = playerDataArray[3];
		newEntry.playerKills = playerDataArray[4];
		newEntry.playerDeaths = playerDataArray[5];

		newEntry.colorPrimary = clientINFOArray[0];
		newEntry.colorSecondary = clientINFOArray[1];
		newEntry.iconBackground = clientINFOArray[2];
		newEntry.iconForeground = clientINFOArray[3];
		newEntry.iconBGColor = clientINFOArray[4];
		newEntry.iconFGColor = clientINFOArray[5];
		newEntry.accessoryType = clientINFOArray[6];
		newEntry.accessoryColor = clientINFOArray[7];
		newEntry.abilityType = clientINFOArray[8];
		newEntry.equipmentType = clientINFOArray[9];
		newEntry.dat_EXPERIENCE = clientINFOArray[10];

		newEntry.gamemodeVotePoints = 1;
		newEntry.weaponmapVotePoints = 1;
		newEntry.priweapVotePoints = 1;
		newEntry.secweapVotePoints = 1;
		newEntry.mapVotePoints = 1;

		// Adding an entry on the server re-registers the host, so the master server listing
		// reflects the new player count; offline and bootcamp servers stay unlisted.
		if(newEntry.playerNEW)
		{
			playerList.Add(newEntry);
			newEntry.playerNEW = false;

			if(Network.isServer && !GAMEManagement_Script.GAME_isOFFLINE && !GAMEManagement_Script.Game_isBOOTCAMP)
			{Server_RegisterHost();}
		}

		// Team games wait a frame at a time while the team is -1. GLOBAL_getNewPlayerTeam or
		// CLIENT_RequestTeamChange sets playerTeam on an entry with no object and so ends the
		// wait.
		while(GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame && newEntry.playerTeam == -1){yield return null;}

		PlayerScript_main newPlayerScript = null;
		if(gameActive)
		{
			// NetworkView.Find needs the player's network object to exist by now.
			newEntry.playerObject = NetworkView.Find(playerID).gameObject;
			newPlayerScript = newEntry.playerObject.GetComponent<PlayerScript_main>();

			newEntry.playerScript = newPlayerScript;
			newEntry.playerScript.networkView.viewID = playerID;
			newEntry.playerScript.PlayersName = newEntry.playerName;
			// Player-data field 1 becomes the current weapon; it is only applied when a player
			// object is bound.
			newPlayerScript.currentWeapon = playerDataArray[1];
			newEntry.playerScript.myNumOfLives = newEntry.playerLives;

			if(GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
			{newEntry.playerScript.playerTeam = newEntry.playerTeam;}

			// In bootcamp the equipment type is forced to 0.
			if(GAMEManagement_Script.Game_isBOOTCAMP){newEntry.equipmentType = 0;}

			newPlayerScript.netOwner = newEntry.player;
			newPlayerScript.SCRIPTplayerData = newEntry;
			newPlayerScript.hostedGameMode = GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode];
		}

		// For this machine's own player, the entry is remembered, its statistics uploaded, the
		// chat name set, and OnMyPlayerDataReceived sent to every active object.
		if(newEntry.playerID.isMine)
		{
			localPlayerDataEntry = newEntry;
			DATAManagementScript.uploadPlayerStatistics(playerID);
			GAMEManagement_Script.MESSAGEManagementScript.playerChatName = playerName;
			GameObject[] allGameObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
			foreach(GameObject go in allGameObjects){go.SendMessage("OnMyPlayerDataReceived", newEntry, SendMessageOptions.DontRequireReceiver);}
		}

		// Only clients run the player initialization here, and only when a game is running.
		if(Network.isClient && gameActive)
		{newPlayerScript.init_PlayerInitializationProcess();}

		if(gameActive){newPlayerScript.ALL_PlayerDataReceived = true;}
		// Set last, so the ping broadcast in Update only includes the player once syncing has
		// finished.
		newEntry.hasSpawned = true;
	}

	[RPC]
	public void NET_getCurrentPlayersData(NetworkPlayer netPlayer, NetworkViewID playerID, string playerName, string playerTag, string hash, string loginhash, string clientInfoStr, string playerDataStr)
	{
		// Starting the coroutine lets the RPC handler return at once while the sync may still wait
		// for a team assignment.
		StartCoroutine(syncCurrentPlayersData(netPlayer, playerID, playerName, playerTag, hash, loginhash, clientInfoStr, playerDataStr));
	}

	void OnMasterServerEvent(MasterServerEvent Message)
	{
		// Only a successful registration is logged; other master server events are ignored.
		if(Message == MasterServerEvent.RegistrationSucceeded)
		{Debug.Log("game registered in master server:" + Message);}
	}

	void OnFailedToConnectToMasterServer(NetworkConnectionError Message)
	{
		// Zeroing the deadline stops Update from also reporting a connection timeout.
		connectingTime = 0;
		Debug.Log("Could not connect to master server: " + Message);
	}

	void OnPlayerConnected(NetworkPlayer Player)
	{
		// Each connecting player is sent the current game data; the joined flag is only recorded
		// for players other than this machine.
		GAMEManagement_Script.sendGameDataToClient(Player, false);

		if(Player != Network.player)
		{
			SERVER_hasBeenJoined = 1;
			PlayerPrefs.SetInt("SERVER_hasBeenJoined", SERVER_hasBeenJoined);
		}
	}

	void OnServerInitialized()
	{
		
	}

	/// <summary>
	/// Runs on the server by direct call and on clients by RPC; an unknown player returns early.
	/// Clients only drop the roster entry. Outside the lobby, the server also announces the leave,
	/// kills a living player, lowers the team count in team games, and in "CON" mode lowers the
	/// team's remaining players when its node is inactive. The player's buffered RPCs and objects
	/// are then removed a second later.
	/// </summary>
	[RPC]
	public void removePlayerFromGame(NetworkPlayer netPlayer)
	{
		PlayerData entryToRemove = GetPlayerData(netPlayer);
		if(entryToRemove==null){return;}

		playerList.Remove(entryToRemove);	

		if(Network.isServer && GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Lobby)
		{
			chatScript.addGameChatMessage(entryToRemove.playerName + " left the game");

			NetworkView playerView = NetworkView.Find(entryToRemove.playerID);
			PlayerScript_main ScriptRemove = playerView.gameObject.GetComponent<PlayerScript_main>();
			// A player still alive is killed first, so the usual death handling runs before the
			// objects go.
			if(ScriptRemove.playerHealth > 0){ScriptRemove.GLOBAL_doLocalDeath();}

			if(ScriptRemove.playerTeam != -1 && GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
			{SCOREManagement_Script.GAME_teamsNumPlayers[ScriptRemove.playerTeam]--;}
			
			if(GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].Type == "CON")
			{if(!GAMEManagement_Script.SERVERManagement_Script.ERAD_TeamNodeActive[ScriptRemove.playerTeam])
				{GAMEManagement_Script.SERVERManagement_Script.ERAD_TeamRemainingPlayers[ScriptRemove.playerTeam]--;}
			}

			StartCoroutine( ForceKickPlayer(netPlayer) );
		}
	}

	IEnumerator ForceKickPlayer(NetworkPlayer netPlayer)
	{
		// Waits one second, then removes the player's buffered RPCs and destroys their network
		// objects.
		yield return new WaitForSeconds(1);

		Network.RemoveRPCs(netPlayer);
		Network.DestroyPlayerObjects(netPlayer);
	}

	//fired when a client intentionally disconnects
	void OnPlayerDisconnected(NetworkPlayer netPlayer)
	{
		// The name is read before removal for the alert. The player is removed here and on every
		// client, then the host is re-registered so the listing drops the player.
		string pdConfirmation = GAMEManagement_Script.NETManagement_Script.GetPlayerData(netPlayer).playerName;
		
		GAMEManagement_Script.MESSAGEManagementScript.addGameAlertMessage(pdConfirmation + " left the game.");

		PlayerData playerToRemove = GetPlayerData(netPlayer);
		removePlayerFromGame(netPlayer);
		networkView.RPC("removePlayerFromGame", RPCMode.Others, netPlayer);
		Server_RegisterHost();
	}

	public void SERVER_KickPlayer(NetworkPlayer playerToKick)
	{
		// Announces the kick and closes the connection, telling the kicked client.
		string pdConfirmation = GAMEManagement_Script.NETManagement_Script.GetPlayerData(playerToKick).playerName;
		
		GAMEManagement_Script.MESSAGEManagementScript.addGameAlertMessage(pdConfirmation + " has been KICKED !");

		Network.CloseConnection(playerToKick, true);
	}

	/// <summary>
	/// With a player object, the team is stored as pending in teamChanged_newTeam; without one, it
	/// is written to the entry directly.
	/// </summary>
	[RPC]
	void GLOBAL_getNewPlayerTeam(NetworkViewID playerID, int newTeam)
	{
		PlayerData playerEntry = GetPlayerData(playerID);
		if(playerEntry.playerObject!=null){playerEntry.playerScript.teamChanged_newTeam = newTeam;}
		else{playerEntry.playerTeam = newTeam;}
	}

	/// <summary>
	/// Server-side team balancing. An unassigned player may join team 0 when it has no more players
	/// than team 1, and any other team when team 1 has no more than team 0. An assigned player may
	/// move when the target team is no larger than the current one, which loses a member. With
	/// counts [3,2], moving from team 0 to 1 is allowed and gives [2,3], while moving back from 1
	/// to 0 is refused. Asking for the current team keeps the count but still zeroes health.
	/// </summary>
	[RPC]
	public void CLIENT_RequestTeamChange(NetworkViewID playerID, int newTeam)
	{
		bool allowed = false;

		PlayerData playerEntry = GetPlayerData(playerID);
		if(playerEntry.playerTeam == -1){if(newTeam==0){if(GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[0] <= GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[1]){allowed= true;}} 
		else{if(GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[1] <= GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[0]){allowed= true;}}} //if new player join fav team
		else{if(GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[newTeam] <= GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[playerEntry.playerTeam]){GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[playerEntry.playerTeam]--; allowed = true;}}

		if(allowed)
		{
			GAMEManagement_Script.SCOREManagement_Script.GAME_teamsNumPlayers[newTeam]++;
			// An accepted switch with a live object zeroes health and stores the pending team;
			// otherwise the entry's team changes directly.
			if(playerEntry.playerObject!=null){playerEntry.playerScript.playerHealth=0;playerEntry.playerScript.teamChanged_newTeam = newTeam;}
			else{playerEntry.playerTeam = newTeam;}
			networkView.RPC("GLOBAL_getNewPlayerTeam", RPCMode.Others, playerID, newTeam);
		}
	}

	/// <summary>
	/// Sends the result to this machine and to all others, clears every hasVoted and resets the
	/// success flag. The timer set at vote start is not moved by later yes votes, so a vote closes
	/// VOTE_VotingTime seconds after it opened unless it passes first.
	/// </summary>
	void SERVER_resetVotingSytem()
	{
		CLIENT_votePhaseEnd(ScriptExtensions.boolToInt(VOTE_VoteSuccessful));
		networkView.RPC("CLIENT_votePhaseEnd", RPCMode.Others, ScriptExtensions.boolToInt(VOTE_VoteSuccessful));

		foreach(PlayerData entry in playerList)
		{entry.hasVoted = false;}

		VOTE_VoteSuccessful = false;
	}

	/// <summary>
	/// Starts a kick vote unless one is open. The initiator counts as the first yes. Every player
	/// except the initiator and the target is prompted, the host's own prompt directly, and the
	/// reset is scheduled VOTE_VotingTime seconds ahead.
	/// </summary>
	[RPC]
	public void SERVER_clientRequestVoteKick(NetworkPlayer targetPlayer, NetworkMessageInfo info)
	{
		if(VOTE_VotePeriod>0){return;}

		VOTE_VotePeriod = VOTE_VotingTime;

		Invoke("SERVER_resetVotingSytem", VOTE_VotingTime);

		PlayerData sendingPlayer = GetPlayerData(info.sender);
		sendingPlayer.hasVoted = true;

		VOTE_VotesAcquired = 1;
		VOTE_VotesRequired = (float)playerList.Count * 0.5f;
		VOTE_PlayerToProcess = targetPlayer;

		PlayerData targetPlayerData =GetPlayerData(targetPlayer);
		//tell everyone about the voting period

		foreach(PlayerData entry in playerList)
		{ 
			if(entry.player != info.sender && entry.player != targetPlayer){
			if(entry.playerID.isMine){CLIENT_votePhaseStart(VOTE_VotePeriod, targetPlayerData.playerName);}
			else{networkView.RPC("CLIENT_votePhaseStart", entry.player, VOTE_VotePeriod, targetPlayerData.playerName);}}
		}
	}
	
	[RPC]
	public void SERVER_clientAcceptVote(NetworkMessageInfo info) //called from the client's gui accepting the vote
	{
		// Ignored when no vote is open or the sender already voted. Once acquired votes exceed the
		// requirement, the target is kicked, the scheduled reset is cancelled and the result is
		// sent at once.
		if(VOTE_VotePeriod <=0){return;}

		VOTE_VotePeriod = VOTE_VotingTime;

		PlayerData sendingPlayer = GetPlayerData(info.sender);
		if(sendingPlayer.hasVoted){return;}
		sendingPlayer.hasVoted = true;
		VOTE_VotesAcquired++;

		if(VOTE_VotesAcquired > VOTE_VotesRequired)
		{
			SERVER_KickPlayer(VOTE_PlayerToProcess);
			VOTE_VoteSuccessful = true;
			CancelInvoke("SERVER_resetVotingSytem");
			SERVER_resetVotingSytem();
		}
	}

	void VOTE_ClearVoteMessage()
	{
		// Called by Invoke two seconds after a vote's result, which removes the result text from
		// OnGUI.
		VOTE_VoteMessage = string.Empty;
	}

	[RPC]
	void CLIENT_votePhaseEnd(int Status)
	{
		// Runs on every machine, the server included by direct call. It sets the result text that
		// OnGUI shows, schedules its removal and closes the vote prompt.
		bool votesPassed = ScriptExtensions.intToBool(Status);
		Debug.Log(votesPassed);

		if(votesPassed){VOTE_VoteMessage = "Vote Passed";}
		else{VOTE_VoteMessage = "Vote Failed";}

		Invoke("VOTE_ClearVoteMessage", 2.0f);

		VOTE_VotePeriod = 0;
	}

	[RPC]
	void CLIENT_votePhaseStart(float votePeriod, string targetName)
	{
		// Opens the prompt on this machine with the server's vote period and the target's name.
		VOTE_VotePeriod = votePeriod;
		VOTE_VoteMessage = "Kick " + targetName + " from game?";

	}

	void OnConnectedToServer()
	{
		// On a successful client connection, the timeout and loading state are cleared and the
		// menu switches to playing.
		Debug.Log("This CLIENT has connected to a server");
		connectingTime = 0;
		GAMEManagement_Script.menuLoading = false;
		GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_playing;
	}

	//fired when a client loses connection from the server
	void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		// The server gets no alert; a client is told whether the connection was lost or closed.
		// Either way, any scene other than "MainMenu" returns to the main menu.
		if(Network.isServer){}
		else{if(info == NetworkDisconnection.LostConnection)
			{GAMEManagement_Script.AlertPrompt_Create("Lost connection to server!");}
			else{GAMEManagement_Script.AlertPrompt_Create("Disconnected from server!");}
		}

		if(Application.loadedLevelName != "MainMenu"){GAME_gotoMAINMENU();}
	}

	void OnFailedToConnect(NetworkConnectionError error)
	{
		// The deadline is always cleared, but the alert only appears while the loading screen is
		// still up.
		connectingTime = 0;
		if(GAMEManagement_Script.menuLoading){GAMEManagement_Script.menuLoading=false; GAMEManagement_Script.AlertPrompt_Create("Could not connect to server:\n" + error);}
	}

	void OnNetworkInstantiate(NetworkMessageInfo info) 
	{
		Debug.Log("New object instantiated by " + info.sender);
	}

	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) 
	{
	}

	void OnNewPlayerConnect(NetworkViewID initID)
	{
	}

	/// <summary>
	/// One parsed host descriptor, filled by ServerList_GetAuxData and kept in serverListAuxData at
	/// the same index as the host's serverListData entry; version comes from the host's comment
	/// field and the rest from its gameName.
	/// </summary>
	public class CS_serverListAuxData
	{
		public string name;
		public string desc;
		public int mode;
		public string map;
		public bool voteKick;
		public bool voteMode;
		public bool voteWeap;
		public bool voteMap;
		public int lives;
		public int spawntime;
		public bool FF;
		public float version;
		public bool canJoin;
	}
}
