/*
 * Defines the static settings of each match mode and map, and the manager that builds them. On
 * Awake, gamemodes_manager fills gameMAPSArray with two maps, then fills all ten gameModeArray
 * slots, overriding some fields after each construction. Each mode gets a description starting
 * with standardModeDesc and a score-limit array. GAME_setupExtraction writes co-op match settings
 * into the _globalGameSetup script. doMatchModeAnnoucement turns a mode index and a team into a
 * message ID queued on the network message script, and reads gameModeArray, so it relies on Awake
 * having run.
 */
using UnityEngine;

public class GameMODE {
	//this is the basic gamemode class, it only contains static gamemode data
	public string name;
	public string Type;
	public string desc;
	//true = pointlimit, false = timelimit
	public bool pointLimited = true;
	public bool killsLimited = true;
	/// <summary>
	/// Only the Co-oP entry changes this default, to 4.
	/// </summary>
	public int maxPlayers = 10;
	
	/// <summary>
	/// Only Capture the Flag overrides this, to 10.
	/// </summary>
	public int expGain	= 1;
	
	public int Variants;
	//the amount of variation in this gametype
	// e.g. DM's would have more than one
	
	public bool teamGame;
	
	public bool pureMatch;
	//pure means not player abilities or extras
	
	public float defaultTime;
	
	public float defaultScore;
	//the match score to reach (team or player)
	
	public int[] possibleLimits;
	
	/// <summary>
	/// Sets only the fields passed in, so desc and the limit, player and experience fields keep
	/// their defaults until Awake assigns them. limits is stored by reference, so modes given the
	/// same array share it and see each other's changes: both DM modes, both KOTH modes, both BCN
	/// modes, and ERAD with Co-oP.
	/// </summary>
	public GameMODE(string _name, string type, int variants, bool team, bool pure, float defTime, int[] limits) {
		name=_name;
		Type=type;
		Variants=variants;
		teamGame=team;
		pureMatch=pure;
		defaultTime=defTime;
		possibleLimits=limits;
	}
}

public class gamemodes_manager : MonoBehaviour {
	
	public _globalGameSetup GAMEManagement_Script;
	public _NetworkMessagesScript MESSAGEManagementScript;
	
	/// <summary>
	/// NonSerialized keeps Unity from saving this field or showing it in the inspector, so the
	/// values assigned in code are the ones used at run time.
	/// </summary>
	[System.NonSerialized]
	public GameMODE[] gameModeArray = new GameMODE[10];

		/// <summary>
		/// Unlike the other limit arrays, this one is serialized, so a value set in the inspector
		/// replaces {1}.
		/// </summary>
		public int[] possibleLimits_DEFAULT = {1};
		[System.NonSerialized]
		public int[] possibleLimits_DM = {15,20,25,30,50,100};
		[System.NonSerialized]
		public int[] possibleLimits_CTF = {3,5,10,30};
		[System.NonSerialized]
		public int[] possibleLimits_KOTH = {150,200,250,300};
		[System.NonSerialized]
		public int[] possibleLimits_CON = {150,250,500,750,1000};
		[System.NonSerialized]
		public int[] possibleLimits_BCN = {150,200,250,300};

	[System.NonSerialized]
	public int[] possibleTimeLimits = {9999999,10,15,20,25,30,60};
	
	string standardModeDesc = "STANDARD\n";
	string pureModeDesc = "PURE\n[x]No abilities\n[x]No radar \n\n";
	string casualModeDesc = "CASUAL\n[x]Match won by score, not kills \n\n";
	
	/// <summary>
	/// initializeMAPs reads only slots 0 and 2 for the map previews.
	/// </summary>
	public Texture2D[] MapThumbs = new Texture2D[8];
	
	public class GameMAP {
		//this is the basic map class, it only contains static map data
		public string name;
		public string sceneName;

		public AudioClip bgm;
		
		public Texture2D preview;
		
		public GameMAP(string n, string sn, AudioClip m, Texture2D prev) {
			name=n;
			sceneName=sn;
			bgm=m;
			preview=prev;
		}
	}
	
	[System.NonSerialized]
	public GameMAP[] gameMAPSArray = new GameMAP[2];
	
	public string ForceMapToLoad = string.Empty;
	
	void initializeMAPs() {
		
		gameMAPSArray[0] = new GameMAP("Courtyard", "trainingGrounds_it1", null, MapThumbs[0]);

		gameMAPSArray[1] = new GameMAP("Archive", "Archive", null, MapThumbs[2]);
	}
	
	void Awake() {
		initializeMAPs();
		
		// defaultTime is 60f*8f, which evaluates to 480 for every mode. The third argument is the
		// Variants count.
		gameModeArray[0] = new GameMODE("Deathmatch", "DM", 2, false, false, 60f*8f, possibleLimits_DM);
		gameModeArray[0].desc = standardModeDesc + "free-for-all DM, kill any player you encounter, first player that hits the set limit, wins the match.";
		
		gameModeArray[1] = new GameMODE("Team Deathmatch", "DM", 0, true, false, 60f*8f, possibleLimits_DM);
		gameModeArray[1].desc = standardModeDesc + "TDM, kill all players of the opposing team, first team to the set limit, wins the match.";
		
		gameModeArray[2] = new GameMODE("Capture the Flag", "CTF", 1, true, false, 60f*8f, possibleLimits_CTF);
		gameModeArray[2].desc = standardModeDesc + "CTF, take the enemies flag to your own base to score, first team to the set limit, wins the match.";
		gameModeArray[2].expGain = 10;
		gameModeArray[2].killsLimited = false;
		
		gameModeArray[3] = new GameMODE("King of the Hill", "KOTH", 2, false, false, 60f*8f, possibleLimits_KOTH);
		gameModeArray[3].desc = standardModeDesc + "KOTH, control the hill to gain score, first player to the set limit, wins the match.";
		gameModeArray[3].killsLimited = false;
		
		gameModeArray[4] = new GameMODE("Team King of Hill", "KOTH", 0, true, false, 60f*8f, possibleLimits_KOTH);
		gameModeArray[4].desc = standardModeDesc + "KOTH, control the hill to gain score, first team to the set limit, wins the match.";
		gameModeArray[4].killsLimited = false;
		
		gameModeArray[5] = new GameMODE("Eradication", "ERAD", 1, true, false, 60f*8f, possibleLimits_DEFAULT);
		gameModeArray[5].desc = standardModeDesc + "ERAD, Destoy the objective to stop your enemies from spawning, then cleanup the surviors to win the match.";
		// ERAD clears both limit flags and is the only mode that turns pointLimited off.
		gameModeArray[5].pointLimited = false;
		gameModeArray[5].killsLimited = false;

		gameModeArray[6] = new GameMODE("Conquest", "CON", 1, true, false, 60f*8f, possibleLimits_CON);
		gameModeArray[6].desc = standardModeDesc + "CON, Capture and hold points on the map to gain points, first  team to the set limit wins.";
		gameModeArray[6].killsLimited = false;
		
		gameModeArray[7] = new GameMODE("Beacon", "BCN", 2, false, false, 60f*8f, possibleLimits_BCN);
		gameModeArray[7].desc = standardModeDesc + "BCN, hold the beacon to gain points, first player to the set limit wins.";
		gameModeArray[7].killsLimited = false;
		
		gameModeArray[8] = new GameMODE("Team Beacon", "BCN", 0, true, false, 60f*8f, possibleLimits_BCN);
		gameModeArray[8].desc = standardModeDesc + "BCN, hold the beacon to gain points for your team, first team to the set limit wins.";
		gameModeArray[8].killsLimited = false;

		gameModeArray[9] = new GameMODE("Co-oP Extraction", "Co-oP", 1, false, false, 60f*8f, possibleLimits_DEFAULT);
		gameModeArray[9].desc = standardModeDesc + "Co-oP, mine resources, maintain your facilities and try to survive as long as you can.";
		gameModeArray[9].killsLimited = false;
		gameModeArray[9].maxPlayers = 4;
	}

	public void GAME_setupExtraction() {
		GAMEManagement_Script.MATCH_NumOfLives = 1;
		GAMEManagement_Script.startingMatchTime = GAMEManagement_Script.belnetecVar_Empty;
		GAMEManagement_Script.MATCH_ItemsOnMap = "map default";
		GAMEManagement_Script.GAME_isCOOP = true;
	}

	/// <summary>
	/// mode indexes gameModeArray directly, so it has to lie in 0 to 9. The branch is chosen by the
	/// mode's Type string, so Deathmatch and Team Deathmatch (both "DM") differ only by team: team
	/// 1 queues 51 and team -1 queues 50. ERAD, CON and BCN ignore team, and Co-oP matches no
	/// branch, so nothing is queued for it.
	/// </summary>
	public void doMatchModeAnnoucement(int team, int mode) {
		if (gameModeArray[mode].Type == "DM") {
			if (team==-1)
				MESSAGEManagementScript.AddGameMessageToQue(50,0);
			else if (team==1)
				MESSAGEManagementScript.AddGameMessageToQue(51,0);
			else
				MESSAGEManagementScript.AddGameMessageToQue(52,0);
		}
		
		else if (gameModeArray[mode].Type == "CTF") {
			// CTF has no -1 case: team 1 gets 60, and any other value, including -1, gets 61.
			if (team==1)
				MESSAGEManagementScript.AddGameMessageToQue(60,0);
			else
				MESSAGEManagementScript.AddGameMessageToQue(61,0);
		}
		else if (gameModeArray[mode].Type == "KOTH") {
			if (team==-1)
				MESSAGEManagementScript.AddGameMessageToQue(80,0);
			else if (team==1)
				MESSAGEManagementScript.AddGameMessageToQue(81,0);
			else
				MESSAGEManagementScript.AddGameMessageToQue(82,0);
		}
		
		else if (gameModeArray[mode].Type == "ERAD")
			MESSAGEManagementScript.AddGameMessageToQue(90,0);
		
		else if (gameModeArray[mode].Type == "CON")
			MESSAGEManagementScript.AddGameMessageToQue(100,0);
		
		else if (gameModeArray[mode].Type == "BCN")
			MESSAGEManagementScript.AddGameMessageToQue(120,0);

	}
}
