/*
 * Runs the server side of match events in a Unity legacy-networking game: hits, damage, kills,
 * scores, lives, vehicle seats and eradication-mode elimination. Every client_request method calls
 * the matching SERVER_ verifier directly when this peer is the server, and otherwise sends it to
 * the server as an RPC, so the checks run in one place. The verifiers subtract damage from the
 * victim's PlayerScript_main and grant a damage bonus. On a lethal hit they call
 * OnkillConfirmed_event, which updates kills, team score, medals and lead, then takes a life. Each
 * SERVER_update method changes the PlayerData in NETManagement_Script.playerList and sends the new
 * totals to the other peers through a GLOBAL_ RPC, which only overwrites values there.
 */
using UnityEngine;

/// <summary>
/// Every broadcast and server request goes through networkView.RPC, so this component needs a
/// NetworkView on the same GameObject. The [RPC] methods are called by string name, so their names
/// and parameter lists must stay as they are.
/// </summary>
public class _NetworkServerEvents_Script : MonoBehaviour {
	GameObject tmpScriptOwner;
	GameObject[] existingBoltsArray;
	
	public GameObject[] scriptOwnersArray;
	public PlayerScript_main myPlayerScript;
	PlayerScript_main attackerScript;
	PlayerScript_main victimScript;
	
	public GameObject GameManagement_Object;
	public _NetworkManagement NETManagement_Script;
	public _Network_scoreList SCOREManagement_Script;
	public _globalGameSetup GAMEManagement_Script;
	public weapons_manager WEAPONManagement_Script;
	public gamemodes_manager MODESManagementScript;
	public _NetworkMessagesScript MESSAGEManagementScript;
	/// <summary>
	/// Mode settings read throughout: killsLimited, pointLimited and teamGame choose the scoring
	/// and end rules, and Type is compared to the strings "CTF", "ERAD" and "GUN".
	/// </summary>
	public GameMODE hostedGameMode;
	/// <summary>
	/// One-shot flag for the 90%-of-limit announcement, shared by the player and team versions;
	/// nothing in this class sets it back to false.
	/// </summary>
	public bool LimitAnnoucementPlayed;
	/// <summary>
	/// Equipment ID that the hit verifier and the vehicle hit code treat as melee;
	/// client_requestMeleeHit always sends this value.
	/// </summary>
	public int meleeID = 15;
	
	//#########/ERADICATION_MODE/########\\
	public bool[] ERAD_TeamNodeActive = {true, true};
	public float[] ERAD_TeamNodeHealth = new float[2];
	/// <summary>
	/// Indexed by team 0 or 1. It counts the members who were still alive when their team's node
	/// fell and drops by one on each later death; a team loses once its node is inactive and this
	/// count reaches zero.
	/// </summary>
	public int[] ERAD_TeamRemainingPlayers = new int[2];
	
	void Start(){
		
	}
	
	//SCORES-KILLS-DEATHS-KILLSTREAKS SYSTEM
	
	[RPC] void GLOBAL_killsUpdate(NetworkViewID playerID, int pointsToAdd, int killsToAdd){ //CLIENTS
		// The values are totals worked out by the server, so they are assigned, not added,
		// whatever the parameter names say; the scan stops at the first matching ID.
		foreach(PlayerData entry in NETManagement_Script.playerList)
			if(playerID == entry.playerID){
				entry.playerPoints = pointsToAdd;
				entry.playerKills = killsToAdd;
				if(hostedGameMode.killsLimited && !GAMEManagement_Script.GAME_isCOOP)doMatchLimitAnnoucement(entry);
				break;
			}
	}
	/// <summary>
	/// Server-only. killsToAdd is a signed delta: +1 for a kill, -1 for a suicide penalty. Changes
	/// outside the playing state are ignored, so kills before the match starts or after it ends
	/// never count.
	/// </summary>
	public void SERVER_updateKillsGlobal(NetworkViewID playerID, int killsToAdd){//SERVER
		if(GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Playing)return;
		foreach(PlayerData entry in NETManagement_Script.playerList){
			if(playerID == entry.playerID){			
				// Keeps kills from going negative: a -1 for a player with zero kills skips that
				// player entirely, including the broadcast and the end check below.
				if(entry.playerKills == 0 & killsToAdd < 0)continue;
				entry.playerKills += killsToAdd;
				// Points follow kills only in kills-limited modes; in other modes points come from
				// SERVER_updatePointsGlobal, and this method leaves playerScript.playerPoints
				// unchanged.
				if(hostedGameMode.killsLimited){ //ONLY DO THIS IS IT'S KILLS_LIMITED GAMEMODE
					entry.playerPoints += killsToAdd;
					entry.playerScript.playerPoints = entry.playerPoints;
					if(killsToAdd > 0 && !GAMEManagement_Script.GAME_isCOOP)entry.dat_totKILLS += killsToAdd; //UPDATE STATISTICS
					if(!GAMEManagement_Script.GAME_isCOOP)doMatchLimitAnnoucement(entry); //FOR SERVER ONLY
				}
				// Sends totals rather than the delta, so each update fully replaces the client's
				// values.
				networkView.RPC("GLOBAL_killsUpdate", RPCMode.Others, playerID, entry.playerPoints, entry.playerKills);
			}
			// This test runs for every entry in the list, not only the one just updated, so any
			// non-coop player at or past MATCH_pointsLimit ends the match here.
			if(entry.playerPoints >= GAMEManagement_Script.MATCH_pointsLimit && !GAMEManagement_Script.GAME_isCOOP){ //END IF YOU HAVE FINAL KILL AMMOUNT
					GAMEManagement_Script.GAME_svr_endMatch();
					GAMEManagement_Script.GAME_GETMatchWinner();
			}
		}
	}
	
	/// <summary>
	/// Queues voice-over cues as a score nears MATCH_pointsLimit and starts the match-end music.
	/// The branches form an else-if chain whose first branch covers only this peer's own player in
	/// kills-limited modes, so other players' scores in those modes fall through to the CTF test
	/// and then the 90% test. Example with a limit of 30: the own player hears holdingtheirown at
	/// 25 and onemoremedal at 29, while another player reaching 27 (30 × 0.9) triggers the one-shot
	/// 90% cue.
	/// </summary>
	public void doMatchLimitAnnoucement(PlayerData entry){ //FOR SERVER ONLY
	bool playAnnoucement = false;
		if(myPlayerScript == null)return; //A DEDICATED SERVER HAS NO PLAYER OF ITS OWN TO HEAR THEM
		// isMine is true only for the view this peer owns, so only the local player's own
		// milestones reach this branch.
		if(hostedGameMode.killsLimited && entry.playerID.isMine){
			//LOCAL_POINT LIMIT AWAY VOICE-OVERS
			if(entry.playerPoints == GAMEManagement_Script.MATCH_pointsLimit - 5){
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.holdingtheirown, 0);
				playAnnoucement = true;			
			}else if(entry.playerPoints == GAMEManagement_Script.MATCH_pointsLimit - 1){
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoremedal, 0);
				playAnnoucement = true;
			}			
		}else if(hostedGameMode.Type == "CTF"){
			// In CTF, one point short of the limit means the next capture wins; the cue depends on
			// whether that player's team is the local player's team.
			if(entry.playerPoints == GAMEManagement_Script.MATCH_pointsLimit - 1){
				if(entry.playerTeam == myPlayerScript.playerTeam){ //FLAG IS ABOUT TO BE CAPTURED
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoreyourteam, 0);
				}else{ //WARN AGAINST NEMY TEAM!
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoretoloss, 0);
				}
				playAnnoucement = true;
			}
		}else if(entry.playerPoints >= GAMEManagement_Script.MATCH_pointsLimit*0.9f && !LimitAnnoucementPlayed){			
			// Set before the cue is queued, so the 90% cue plays only once, however many later
			// updates pass the threshold.
			LimitAnnoucementPlayed = true;
			if(hostedGameMode.teamGame){
				if(entry.playerTeam == myPlayerScript.playerTeam){
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.yourteamonverge, 0);
				}else{
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.nemyteamonverge, 0);
				}
			}
			playAnnoucement = true; //SUDDEN DEATH!!
		}
		// Any branch that was taken starts the music. This includes the free-for-all 90% case,
		// where no message is queued.
		if(playAnnoucement){ //DO START TEH MUSIC!!!
			GAMEManagement_Script.MUSICProcessingScript.startMatchEndMusic();
		}
	}
	
	/// <summary>
	/// Team counterpart of doMatchLimitAnnoucement, driven by
	/// SCOREManagement_Script.GAME_teamsScore[Team], so Team must be 0 or 1. The kills-limited cues
	/// at limit-5 and limit-1 play only when Team is the local player's team; the enemy team's
	/// score falls through to the CTF and 90% tests.
	/// </summary>
	public void doTeamMatchLimitAnnoucement(int Team){ //FOR SERVER ONLY
	bool playAnnoucement = false;
		if(myPlayerScript == null)return; //A DEDICATED SERVER HAS NO PLAYER OF ITS OWN TO HEAR THEM
	
	// Read after SERVER_updateTeamScoreGlobal has added to it, so this is already the new score.
	int TeamScore = SCOREManagement_Script.GAME_teamsScore[Team];
		if(hostedGameMode.killsLimited && myPlayerScript.playerTeam == Team){			
			if(TeamScore == GAMEManagement_Script.MATCH_pointsLimit - 5){
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.holdingtheirown, 0);
				playAnnoucement = true;			
			}else if(TeamScore == GAMEManagement_Script.MATCH_pointsLimit - 1){
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoremedal, 0);
				playAnnoucement = true;
			}			
		}else if(hostedGameMode.Type == "CTF"){
			if( TeamScore == GAMEManagement_Script.MATCH_pointsLimit - 1){
				if(Team == myPlayerScript.playerTeam){ //FLAG IS ABOUT TO BE CAPTURED
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoreyourteam, 0);
				}else{ //WARN AGAINST NEMY TEAM!
					MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.onemoretoloss, 0);
				}
				playAnnoucement = true;
			}
		}else if(TeamScore >= (GAMEManagement_Script.MATCH_pointsLimit*0.9f) && !LimitAnnoucementPlayed){			
			LimitAnnoucementPlayed = true;
			if(Team == myPlayerScript.playerTeam){
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.yourteamonverge, 0);
			}else{
				MESSAGEManagementScript.AddGameMessageToQue(AnoucementLibrary_NameIndex.nemyteamonverge, 0);
			}
			playAnnoucement = true; //SUDDEN DEATH!!
		}
		if(playAnnoucement){ //DO START TEH MUSIC!!!
			GAMEManagement_Script.MUSICProcessingScript.startMatchEndMusic();
		}
	}
	
	/// <summary>
	/// Client side of SERVER_updatePointsGlobal: the value is the server's total, written to both
	/// the PlayerData and the player's script so the two always match.
	/// </summary>
	[RPC] void GLOBAL_PointsUpdate(NetworkViewID playerID, int pointsToAdd){//CLIENTS!
	// playerID must belong to a listed player, because the result is dereferenced at once.
	PlayerData dataEntry = NETManagement_Script.GetPlayerData(playerID);
	dataEntry.playerPoints = pointsToAdd;
	dataEntry.playerScript.playerPoints = dataEntry.playerPoints;
		if(!GAMEManagement_Script.GAME_isCOOP)doMatchLimitAnnoucement(dataEntry); //FOR SERVER ONLY
	}
	public void SERVER_updatePointsGlobal(NetworkViewID playerID, int pointsToAdd){//SERVER
		// Points stay frozen outside the playing state and in bootcamp.
		if(GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Playing || GAMEManagement_Script.Game_isBOOTCAMP)return;
	PlayerData dataEntry = NETManagement_Script.GetPlayerData(playerID);
	// pointsToAdd is a signed delta added to the stored total; the GLOBAL RPC then carries the
	// resulting total.
	dataEntry.playerPoints += pointsToAdd;
	dataEntry.playerScript.playerPoints = dataEntry.playerPoints;
	networkView.RPC("GLOBAL_PointsUpdate", RPCMode.Others, playerID, dataEntry.playerPoints);
	
		if(!GAMEManagement_Script.GAME_isCOOP){
		doMatchLimitAnnoucement(dataEntry); //FOR SERVER ONLY
			// Coop never ends on points; otherwise reaching the limit ends the match first and
			// then picks the winner.
			if(dataEntry.playerPoints >= GAMEManagement_Script.MATCH_pointsLimit){ //END IF YOU HAVE FINAL KILL AMMOUNT
				GAMEManagement_Script.GAME_svr_endMatch();
				GAMEManagement_Script.GAME_GETMatchWinner();
		}
		}
	}
	
	/// <summary>
	/// Turns damage into bonus at one point per 10 damage. If the hit drove health below zero, the
	/// overkill is removed first: a 50 hit that leaves the victim at -20 counts as 30, giving 3.
	/// Friendly fire passes a negative Dmg, so the bonus drops; with the same overkill, -50 becomes
	/// -70 and the bonus falls by 7. Mathf.RoundToInt rounds halves to even, so 25 damage gives 2.
	/// </summary>
	public void doDamageToScoreAddition(PlayerScript_main Script, float victimHealth, float Dmg){
	float newDMG = Dmg;
		if(victimHealth < 0)newDMG += victimHealth;
		Script.SCRIPTplayerData.playerBonus += Mathf.RoundToInt(newDMG/10f);
	}
	
	/// <summary>
	/// doDirectScoreAddition and doScoreAddition both add Score to playerBonus unchanged; a
	/// negative Score lowers it.
	/// </summary>
	public void doDirectScoreAddition(PlayerScript_main Script, int Score){
		Script.SCRIPTplayerData.playerBonus += Score;
	}
	
	public void doScoreAddition(PlayerScript_main Script, int Score){
		Script.SCRIPTplayerData.playerBonus += Score;
	}
	
	/// <summary>
	/// Client side of SERVER_updateLivesGlobal: copies the server's totals into the PlayerData and
	/// into the player's myNumOfLives. The player object is found through its NetworkView, so it
	/// must still exist on this peer.
	/// </summary>
	[RPC] void GLOBAL_livesUpdate(NetworkViewID playerID, int lives, int deaths){//CLIENTS!
		foreach(PlayerData entry in NETManagement_Script.playerList){
			if(playerID == entry.playerID){
				entry.playerLives = lives;
				entry.playerDeaths = deaths;
				NetworkView playerView = NetworkView.Find(playerID);
				PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
				playerScript.myNumOfLives = entry.playerLives;				
				break;
			}
		}
	}
	/// <summary>
	/// Server-only. livesToLose is a signed delta added to playerLives, so -1 takes a life. Only a
	/// negative delta in a kills-limited mode counts as a death, and subtracting it adds one, so -1
	/// becomes +1 death.
	/// </summary>
	public void SERVER_updateLivesGlobal(NetworkViewID playerID, int livesToLose){//SERVER
		if(GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Playing)return;
	PlayerData dataEntry = NETManagement_Script.GetPlayerData(playerID);
	dataEntry.playerLives += livesToLose;			
	
		if(livesToLose < 0 && hostedGameMode.killsLimited){ //ONLY DO THIS IS IT'S KILLS_LIMITED GAMEMODE
			dataEntry.playerDeaths -= livesToLose;
			if(!GAMEManagement_Script.GAME_isCOOP)dataEntry.dat_totDEATHS -= livesToLose;
		}
			
		// In eradication, each death after the team's node is down lowers that team's remaining
		// count; while the node is still active, deaths leave the count alone.
		if(hostedGameMode.Type == "ERAD")
			if(!ERAD_TeamNodeActive[dataEntry.playerTeam])
				ERAD_TeamRemainingPlayers[dataEntry.playerTeam]--;
			
	// Sent after every change above, so clients receive lives and deaths together.
	networkView.RPC("GLOBAL_livesUpdate", RPCMode.Others, playerID, dataEntry.playerLives, dataEntry.playerDeaths);
	dataEntry.playerScript.myNumOfLives = dataEntry.playerLives;
			// End checks run only when lives are lost. Eradication uses its own rule; other modes
			// check only when lives are limited and this player has none left.
			if(livesToLose < 0){		
				if(hostedGameMode.Type == "ERAD"){ //SPECIAL ERAS EDITION - CHECKS FOR ELIMINATION
					checkForGameOver_eradication();
				}else{
					if(GAMEManagement_Script.MATCH_NumOfLives != GAMEManagement_Script.belnetecVar_Empty && dataEntry.playerLives <= 0){
						checkForGameOver_usingLives(); //END IF YOU HAVE FINAL KILL AMMOUNT				
					}
				}
			}
	}
	
	/// <summary>
	/// A player counts as surviving only with lives left and health above zero.
	/// </summary>
	private void checkForGameOver_usingLives(){
	// playRequired is the survivor count at or below which a free-for-all match ends: one
	// normally, and zero in coop, where play goes on while anyone is alive.
	int playRequired = 1;
		if(GAMEManagement_Script.GAME_isCOOP)playRequired = 0;
		if(hostedGameMode.teamGame){ //TEAM BASED MATCHES LIVES
		// Indexed by playerTeam, so teams must be 0 or 1.
		int[] survivingTeamPlayers = new int[2];
			foreach(PlayerData entry in NETManagement_Script.playerList)
				if(entry.playerLives > 0 && entry.playerScript.playerHealth > 0)survivingTeamPlayers[entry.playerTeam]++;
				
				// Team 0 is tested first, so if both teams are empty at once, team 1 is placed as
				// the winner.
				if(survivingTeamPlayers[0] == 0){
					GAMEManagement_Script.GAME_BroadcastTeamMATCHPLACEMENT(1);//SECOND TEAM IS VICTOR
					GAMEManagement_Script.GAME_svr_endMatch(); //END IF YOU HAVE FINAL KILL AMMOUNT					
				}else if(survivingTeamPlayers[1] == 0){
					GAMEManagement_Script.GAME_BroadcastTeamMATCHPLACEMENT(0);
					GAMEManagement_Script.GAME_svr_endMatch(); //END IF YOU HAVE FINAL KILL AMMOUNT						
				}
		}else{
		int survivingPlayers = 0;
		// Stays unassigned when nobody survives, and that value is then broadcast as the
		// placement. With one survivor left in a normal match, that player is broadcast; with two,
		// nothing happens.
		NetworkViewID lastSurvivingPlayer = NetworkViewID.unassigned;
			foreach(PlayerData entry in NETManagement_Script.playerList)
				if(entry.playerLives > 0 && entry.playerScript.playerHealth > 0){
					lastSurvivingPlayer = entry.playerID;
					survivingPlayers++;
				}
			if(survivingPlayers <= playRequired){
				GAMEManagement_Script.GAME_BroadcastMATCHPLACEMENT(lastSurvivingPlayer);
				GAMEManagement_Script.GAME_svr_endMatch(); //END IF YOU HAVE FINAL KILL AMMOUNT				
			}
		}
	}
	
	/// <summary>
	/// Ends the match once a team's score reaches MATCH_pointsLimit, but only in point-limited
	/// modes.
	/// </summary>
	private void checkForGameOver_onScore_team(){ // FOR TEAM GAMEMODES!
	//CHECK POINT LIMITED TEAM ENDMATCH
		for(int i=0; i<2; i++)
			if(SCOREManagement_Script.GAME_teamsScore[i] >= GAMEManagement_Script.MATCH_pointsLimit && hostedGameMode.pointLimited){
				GAMEManagement_Script.GAME_svr_endMatch(); //END IF YOU HAVE FINAL KILL AMMOUNT
				GAMEManagement_Script.GAME_GETMatchWinner();
			}
	}
	
	[RPC] void GLOBAL_teamsUpdate(int Team, int newScore){//CLIENTS!
		// Overwrites with the server's total, so the next update always corrects a missed one.
		GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[Team] = newScore;
	}
	public void SERVER_updateTeamScoreGlobal(int Team, int newScore){//ONLY SERVER!
		if(GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Playing || GAMEManagement_Script.Game_isBOOTCAMP)return;
			// The score always grows by exactly one, and the broadcast carries the new total.
			GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[Team]++;
		networkView.RPC("GLOBAL_teamsUpdate", RPCMode.Others, Team, GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[Team]);
	
		// The announcement and the end check both read the score after the increment.
		doTeamMatchLimitAnnoucement(Team); //FOR SERVER ONLY
		checkForGameOver_onScore_team();
	}
	
	/// <summary>
	/// Server-side medal tracking for one kill. killsThisLife drives the spree medals at 3, 6, 9
	/// and 12 and rampage at 15. lastKillMedal counts kills that land before lastKillTime, the end
	/// of the streak window, and picks the multikill medal. Every medal except rampage adds a bonus
	/// of 5. Example with GAME_streakTimeDelay 4: a kill at 10 s sets the window to 14; a kill at
	/// 12 s is inside it, so lastKillMedal rises by one and the window moves to 16.
	/// </summary>
	public void processPotentialMedals(PlayerScript_main attackerScript){ //CALLED BY: SERVER {ONLY}
		attackerScript.killsThisLife++;
		// Seat value 1 is the driver seat, because boarding stores seatID + 1.
		if(attackerScript.playerInVehicle_seat == 1)attackerScript.vehicleKillsThisLife++;
		if(attackerScript.lastKillTime > Time.time)attackerScript.lastKillMedal++;	
		attackerScript.lastKillTime = Time.time + GAMEManagement_Script.GAME_streakTimeDelay;
		
			// For the 15th kill, rampage takes the place of the multikill medal in this chain; the
			// spree chain below is separate and still runs.
			if(attackerScript.killsThisLife == 15){
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 9, 1); //RAMPAGE_INDEX
			}else if(attackerScript.lastKillMedal == 0){
				doScoreAddition(attackerScript, 5); //too easy!
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 0, 1); //DOUBLE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "DOUBLE", "KILL");
			}else if(attackerScript.lastKillMedal == 1){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 1, 1); //TRIPLE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "TRIPLE", "KILL");
			}else if(attackerScript.lastKillMedal == 2){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 2, 1); //QUADRA_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "QUAD", "KILL");
			}else if(attackerScript.lastKillMedal == 3){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 3, 1); //ULTRA_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "ULTRA", "KILL");
			}else if(attackerScript.lastKillMedal == 4){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 4, 1); //OVER_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "OVER", "KILL");
			}
			
			if(attackerScript.killsThisLife == 3){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 6, 1); //KILLING_SPREE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "KILLING", "SPREE");
			}else if(attackerScript.killsThisLife == 6){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 7, 1); //SLAUGHTER_SPREE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "SLAUGHTER", "SPREE");
			}else if(attackerScript.killsThisLife == 9){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 5, 1); //GENOCIDE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "committing", "GENOCIDE");
			}else if(attackerScript.killsThisLife == 12){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 8, 1); //OVERKILL_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "KILLING OVER 9", "..THOUSAND?");
			}		
			
			// This class never raises trollKillsThisLife; once it reaches 3 the medal fires and
			// the counter resets, so the medal can be earned again.
			if(attackerScript.trollKillsThisLife == 3){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 13, 1);
				attackerScript.trollKillsThisLife = 0;
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "TROLLING", "SPREE");
			}
			
			// Every second driver kill awards the vehicle spree and resets the count.
			if(attackerScript.vehicleKillsThisLife == 2){
				doScoreAddition(attackerScript, 5); //too easy
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 9, 0); //TIRE PUNCTURE
				attackerScript.vehicleKillsThisLife = 0;
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "VEHICLE", "SPREE");
			}
	}
	
	//OTHER UTILITIES!
	void OnkillConfirmed_event(NetworkViewID attackerID, int damageID, NetworkViewID victimID){ //CALLED BY: SERVER {ONLY}
	// Server-only kill bookkeeping after a lethal hit; both IDs must map to listed players. The
	// order is: weapon tally, predator and prey cards, kill and team score (or the suicide
	// penalty), kill feed and medals, lead messages, and last the victim's life loss, which may
	// end the match.
	PlayerData dataEntry_attacker = null;
	PlayerData dataEntry_victim = null;		
	dataEntry_attacker = NETManagement_Script.GetPlayerData(attackerID);
	PlayerScript_main attackerScript = dataEntry_attacker.playerScript;
	dataEntry_victim = NETManagement_Script.GetPlayerData(victimID);
	PlayerScript_main victimScript = dataEntry_victim.playerScript;
	
		// A damageID past the end of killsPerWeap is ignored rather than counted, so damage
		// sources outside the table do not throw.
		if(damageID < dataEntry_attacker.killsPerWeap.Length)dataEntry_attacker.killsPerWeap[damageID] += 1;
		
			string Predicate = " killed ";
		NETManagement_Script.playerCard_AddPredator(dataEntry_victim, attackerID);
		NETManagement_Script.playerCard_AddPrey(dataEntry_attacker, victimID);
		
		// Suicide is detected by both IDs resolving to the same script.
		if(attackerScript != victimScript){ //NOSUICIDE_NOTIFY_SCORE_CHANGE!
			SERVER_updateKillsGlobal(attackerScript.networkView.viewID, 1); //KILLER GETS A MONEY!!			
			
			// A team kill still gives the attacker a personal kill above, but no team point, and
			// it changes the kill-feed word.
			if(hostedGameMode.teamGame){
				if(attackerScript.playerTeam != victimScript.playerTeam){
					if(hostedGameMode.killsLimited){
						SERVER_updateTeamScoreGlobal(attackerScript.playerTeam, GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[attackerScript.playerTeam]); //+1 TO TEAM POINTS!
					}
				}else{
					Predicate = "betrayed"; //DIDN'T KILL, TEAM-KILLED!
				}
			} //TDM or ELIMINATION gamemodes, end
			MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, Predicate, victimScript.PlayersName);
			attackerScript.getVictimData(victimID);
			victimScript.getKillerData(attackerID);
			// Medals are processed for team kills too, since this runs for every non-suicide.
			processPotentialMedals(attackerScript);
		}else{ //SUICIDE! LOL LETS CHECK YOU OUT!
			// MATCH_SuicidePointLoss is compared with the string "true"; any other value leaves
			// the score alone. SERVER_updateKillsGlobal keeps kills from going below zero.
			if(GAMEManagement_Script.MATCH_SuicidePointLoss == "true")SERVER_updateKillsGlobal(attackerScript.networkView.viewID, -1); //KILLER LOOSES MONEY!!
			if(!GAMEManagement_Script.Game_isBOOTCAMP){
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 15, 0); //SUICIDE, SHOULD BE FUNNY ANYWAYS!!
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "SUICIDE", string.Empty);
			}
		} //NOSUICIDE_NOTIFY_SCORE_CHANGE_END!!
		
		//POINT REQUIREMENTS, REVERSED ORDER LEAD COMPARATION! ver 1.0.0 R66
	int tempScore = attackerScript.playerPoints;
	// Both entries are reset so the loop below can reuse them; dataEntry_attacker becomes non-null
	// only if the loop reaches the attacker's own entry before it stops.
	dataEntry_attacker = null;	
	dataEntry_victim = null;
		foreach(PlayerData dataEntry in NETManagement_Script.playerList){
			// tempScore starts at the attacker's script points and drops to each lower score found
			// among other players; the loop stops at the first entry whose points are not below
			// the current tempScore.
			if(dataEntry.playerID != attackerScript.networkView.viewID && tempScore > dataEntry.playerPoints){ //TAKE ADVANTAGE OF WHILE-LOOP-ORDER
				tempScore = dataEntry.playerPoints;
				if(dataEntry.playerID == victimScript.networkView.viewID)dataEntry_victim = dataEntry;
			}
			if(tempScore <= dataEntry.playerPoints)break; //DOESN'T GOT THE LEAD, PROCEED THROUGH LIST
			if(dataEntry.playerID == attackerScript.networkView.viewID)dataEntry_attacker = dataEntry; //TAKE ADVANTAGE OF WHILE-LOOP-ORDER
		}
			// The lead message needs three things: the attacker's entry was reached, no lead is
			// already held, and the attacker's score is strictly above tempScore. ScoreInLead then
			// stays true until a kill of this player clears it below.
			if(dataEntry_attacker != null & !attackerScript.ScoreInLead & attackerScript.playerPoints > tempScore){
				attackerScript.ScoreInLead = true;
				MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 6, 1); //KILLING_SPREE_KILL_INDEX
				MESSAGEManagementScript.msg_AddKillMessage(attackerScript.PlayersName, "GAINED", "THE LEAD");
			}
		
		// Any kill of the leader clears the flag, whatever the attacker's score.
		if(victimScript.ScoreInLead){
			victimScript.ScoreInLead = false;
			MESSAGEManagementScript.msg_SendGameMessage(attackerScript.netOwner, false, 6, 1); //KILLING_SPREE_KILL_INDEX
			MESSAGEManagementScript.msg_AddKillMessage(victimScript.PlayersName, "LOST", "THE LEAD");
		}
					
		// Runs last so the kill, team score and messages are all recorded before lives can end the
		// match.
		SERVER_updateLivesGlobal(victimScript.networkView.viewID, -1); //VICTIM GETS BUMMER AS HELL!
	}
	
	/// <summary>
	/// Counts team kills only when MATCH_TeamKillPenalty is 1. The third strike, and every strike
	/// after it, kicks the attacker; this class never resets the strikes.
	/// </summary>
	private void processTeamKillPenalty(PlayerScript_main attackerScript){
		if(GAMEManagement_Script.MATCH_TeamKillPenalty == 1){
		attackerScript.teamKillStrikes++;
			if(attackerScript.teamKillStrikes >= 3){
				GAMEManagement_Script.NETManagement_Script.SERVER_KickPlayer(attackerScript.SCRIPTplayerData.player);
			}
		}
	}
	
	//GUN and WEAPON SHIT!
	[RPC] void SERVER_globalHitVerificator(NetworkViewID attackerViewID, int equipmentID, NetworkViewID victimViewID){
	// Server-side hit check. It works out the damage, uses the mode, the teams and the
	// friendly-fire setting to decide whether the hit hurts and whether it scores, applies the
	// damage, and on a lethal hit adds team-kill strikes and confirms the kill. A melee hit in GUN
	// mode clears pastHitDeterminator, so it can take health to zero without a kill being
	// confirmed.
	bool pastHitDeterminator = true; //for killstreak GUN mode
	bool alertHealthScript = false;
	bool alertScoreSystem = false;
	bool consideredFriendlyFire = false;
		NetworkView AttackerView = NetworkView.Find(attackerViewID);
		
		// A hit from a view that no longer exists is dropped.
		if(AttackerView == null)return;
		
		NetworkView playerView = NetworkView.Find(victimViewID);
		PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
		float damageToDeal = 10f;
		// Views tagged SP_enemy are bots carrying ai_ExtBoT; every other view is treated as a
		// player.
		if(AttackerView.tag != "SP_enemy"){
		PlayerScript_main attackerScript = AttackerView.gameObject.GetComponent<PlayerScript_main>();
			// -1 means the attacker's current weapon. Damage is scaled by the victim's
			// ShieldDamageREDUCTION: a weapDamage of 40 with a reduction of 0.5 gives 20.
			if(equipmentID == -1){ //BOOT, LIMIT TO UNARMED
				damageToDeal = WEAPONManagement_Script.weapArray[attackerScript.currentWeapon].weapDamage * playerScript.ShieldDamageREDUCTION;
				if(equipmentID == 5 && ScriptExtensions.getDistance(attackerScript.plTrans.position, playerScript.plTrans.position) <= 7f)damageToDeal *= 2.5f; //EXPLOSIVE BOOT DAMAGE MOD
			}else{
				// Any other ID indexes weapArray directly, so equipmentID must be within its
				// bounds.
				damageToDeal = WEAPONManagement_Script.weapArray[equipmentID].weapDamage * playerScript.ShieldDamageREDUCTION;
			}
			//START VERIFYING HITS
				if(playerScript.playerHealth > 0){
					// Melee replaces the weapon damage with a flat 50.1 that the shield does not
					// reduce, so two melee hits take a victim from 100 to -0.2.
					if(equipmentID == meleeID){ //EQUIPMENT: 15 = MELEE WEAPON
						if(hostedGameMode.teamGame){ //HOSTED GAME BASED ON TEAM
							if(attackerScript.playerTeam == playerScript.playerTeam){
								if(GAMEManagement_Script.MATCH_FriendlyFire == "on"){alertHealthScript = true; consideredFriendlyFire = true;}
									else return;
							}else{alertHealthScript = true; alertScoreSystem = true;}
						}else{ //HOSTED GAME IS TYPE ALL MAN AGAINST ALL MAN
							// In coop free-for-all only alertScoreSystem is set, and scoring
							// happens inside the alertHealthScript block, so the hit changes
							// neither health nor score.
							if(!GAMEManagement_Script.GAME_isCOOP)alertHealthScript = true;
							alertScoreSystem = true;
						}
						if(hostedGameMode.Type == "GUN")pastHitDeterminator = false;
						damageToDeal = 50.1f; //Joke: Because 50.1% chance of that melee will kill you!! Bam!!?
					}else{ //EQUIPMENT: 0 - 13 ARE THE VARIOUS DIFFERENT WEAPONS FOUND IN THE WEAPONS MANAGER SCRIPT!
						if(hostedGameMode.teamGame){
							if(attackerScript.playerTeam == playerScript.playerTeam){ //Damaging Squad member on TEAM GAME
								if(GAMEManagement_Script.MATCH_FriendlyFire == "on"){alertHealthScript = true; consideredFriendlyFire = true;}
									else return;
							}else{alertHealthScript = true; alertScoreSystem = true;
							// Outside coop, hits on enemies count toward dat_totHITS; friendly
							// hits are not counted.
							if(!GAMEManagement_Script.GAME_isCOOP)attackerScript.SCRIPTplayerData.dat_totHITS += 1;} //UPDATE STATISTICS -> HITS
						}else{
							if(!GAMEManagement_Script.GAME_isCOOP)alertHealthScript = true;
							alertScoreSystem = true;
							attackerScript.SCRIPTplayerData.dat_totHITS += 1; //UPDATE STATISTICS -> HITS
						}
					}
						if(alertHealthScript){ //FINAL DAMAGE TO DEALT;
							playerScript.playerHealth -= damageToDeal;
							// A bonus needs both a damaging hit and the score flag, and never goes
							// to a player who hit themselves; friendly fire passes negative
							// damage, so the bonus drops.
							if(attackerScript != playerScript && alertScoreSystem){ //IF ATTACKING: 1) NOT FRIENDLY OR NOT YOUR TEAM THIS TIME.; 2) YOU'RE NOT COMMITING SUICIDE!
								if(!consideredFriendlyFire){
									doDamageToScoreAddition(attackerScript, playerScript.playerHealth, damageToDeal); //only gives bonuses after we dealt damage
								}else{
									doDamageToScoreAddition(attackerScript, playerScript.playerHealth, -damageToDeal); //gets bonuses, deducted by team kill points!
								}
							}
					} //IF COHERENT WITH CASE STUDIES.
						// Checked only when the victim was alive before this hit, so each death is
						// confirmed once.
						if(playerScript.playerHealth <= 0){
							if(consideredFriendlyFire)processTeamKillPenalty(attackerScript);
							// The kill is credited to the attacker's current weapon, not to
							// equipmentID.
							if(pastHitDeterminator)OnkillConfirmed_event(attackerViewID, attackerScript.currentWeapon, victimViewID);
						} //DETERMINES KILL ONLY IF THE SCRIPT REACHED TARGET DAMAGE REQUIRMENT! || BUT YOU CAN'T BE KILLED BEING HIT IN GUN MODE!
				} //IS THE VICTIM ALIVE OR DEAD?
		}else{
		// Bot attackers skip team, score and kill bookkeeping; a lethal hit only takes a life from
		// the victim.
		ai_ExtBoT attackerScript_enemy = AttackerView.GetComponent<ai_ExtBoT>(); //MULTIPLAYER_ASSASSINATION_MISSION
			if(equipmentID == -1){ //BOOT, LIMIT TO UNARMED
				damageToDeal = WEAPONManagement_Script.weapArray[attackerScript_enemy.WEAPONScript.currentWeapon].weapDamage; //UNSUPPORTED: ShieldItem_equiped FOR BOOTING IS BOOLEAN
				if(equipmentID == 5 && ScriptExtensions.getDistance(attackerScript_enemy.plTrans.position, playerScript.plTrans.position) <= 5f)damageToDeal *= 2f; //EXPLOSIVE BOOT DAMAGE MOD
			}else{ //EQUIPMENT: 0 - 13 ARE THE VARIOUS DIFFERENT WEAPONS FOUND IN THE WEAPONS MANAGER SCRIPT!
			damageToDeal = WEAPONManagement_Script.weapArray[equipmentID].weapDamage;
			}
			//START VERIFYING HITS
				playerScript.playerHealth -= damageToDeal * playerScript.ShieldDamageREDUCTION;	
				if(playerScript.playerHealth <= 0)SERVER_updateLivesGlobal(playerScript.networkView.viewID, -1);
			//END OF THIS HIT
		}
	}
	
	/// <summary>
	/// proOwner is the attacker and noobOwner the victim, passed in that order to the verifier. On
	/// the server the check runs at once; on a client the request goes to the server, where the
	/// [RPC] method runs.
	/// </summary>
	public void client_requestHit(NetworkViewID proOwner, int equipmentID, NetworkViewID noobOwner){
		if(Network.isServer){ 
			SERVER_globalHitVerificator(proOwner, equipmentID, noobOwner);
			return;
		}
		networkView.RPC("SERVER_globalHitVerificator", RPCMode.Server, proOwner, equipmentID, noobOwner);
	}
	
	/// <summary>
	/// Sends meleeID so the verifier takes its melee path with flat damage.
	/// </summary>
	public void client_requestMeleeHit(NetworkViewID proOwner, NetworkViewID noobOwner){
		if(Network.isServer){ 
			SERVER_globalHitVerificator(proOwner, meleeID, noobOwner);
			return;
		}
		networkView.RPC("SERVER_globalHitVerificator", RPCMode.Server, proOwner, meleeID, noobOwner);
	}
	
	/// <summary>
	/// Runs on every other peer, so the bolt's view ID is stored wherever the victim exists; the
	/// victim's PlayerData must exist on that peer.
	/// </summary>
	[RPC] void CLIENT_globalBolterRagdollAttach(NetworkViewID noobviewID, NetworkViewID boltID){
	PlayerScript_main noobScript = NETManagement_Script.GetPlayerData(noobviewID).playerScript;
		noobScript.deathBolt_ID = boltID;
	}
	
	/// <summary>
	/// Server-side bolt hit. Damage is the attacker's current weapon damage with no shield
	/// reduction. Team and friendly-fire rules match SERVER_globalHitVerificator, but a lethal hit
	/// always confirms the kill, in GUN mode too.
	/// </summary>
	[RPC] void SERVER_globalBoltHitVerificator(NetworkViewID attackerViewID, NetworkViewID boltID, NetworkViewID victimViewID){ //this is server side calculation only OfCOURSEonyumugotnojusticeearthling!!!
		NetworkView AttackerView = NetworkView.Find(attackerViewID);
		NetworkView playerView = NetworkView.Find(victimViewID);
		PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
		bool alertHealthScript = false;
		bool alertScoreSystem = false;
		bool considerFriendlyFire = false;
		
		if(AttackerView.tag != "SP_enemy"){			
			if(playerScript.playerHealth > 0){ //make chance of Death OR Stun effect! {human after only}
			// The attacker is looked up through playerList, not through its view, so it must be a
			// listed player.
			PlayerScript_main attackerScript = NETManagement_Script.GetPlayerData(attackerViewID).playerScript;
				if(hostedGameMode.teamGame){
					if(attackerScript.playerTeam == playerScript.playerTeam){
						if(GAMEManagement_Script.MATCH_FriendlyFire == "on"){alertHealthScript = true; considerFriendlyFire = true;}
							else return;
					}else{alertHealthScript = true; alertScoreSystem = true;
					if(!GAMEManagement_Script.GAME_isCOOP)attackerScript.SCRIPTplayerData.dat_totHITS += 1;} //UPDATE STATISTICS -> HITS
				}else{
					// In coop free-for-all no damage is dealt and the bolt does not attach.
					if(!GAMEManagement_Script.GAME_isCOOP)alertHealthScript = true;
					alertScoreSystem = true;
					if(!GAMEManagement_Script.GAME_isCOOP)attackerScript.SCRIPTplayerData.dat_totHITS += 1; //UPDATE STATISTICS -> HITS
				}
			
				if(alertHealthScript){
					playerScript.playerHealth -= WEAPONManagement_Script.weapArray[attackerScript.currentWeapon].weapDamage;
					if(alertScoreSystem){
						if(!considerFriendlyFire){
							doDamageToScoreAddition(attackerScript, playerScript.playerHealth, WEAPONManagement_Script.weapArray[attackerScript.currentWeapon].weapDamage); //only gives bonuses after we dealt damage
						}else{
							doDamageToScoreAddition(attackerScript, playerScript.playerHealth, -WEAPONManagement_Script.weapArray[attackerScript.currentWeapon].weapDamage); //gets bonuses, deducted by team kill points!
						}
					} //IF STARTED VALIDATION!
				} //DETERMINES 
				if(playerScript.playerHealth <= 0){ //IF THIS HIT WENT PAST THE SUCCESS; DO SHIT!
					if(considerFriendlyFire)processTeamKillPenalty(attackerScript);
					OnkillConfirmed_event(attackerViewID, attackerScript.currentWeapon, victimViewID);
				}
			} //IF VICTIM IS ALIVE!
			// The bolt attaches on any hit that passed the checks, lethal or not, and only if the
			// victim was alive before the hit.
			if(alertHealthScript){
				playerScript.deathBolt_ID = boltID; //BOLT STICKS THROUGH DEAD PLAYER!
				networkView.RPC("CLIENT_globalBolterRagdollAttach", RPCMode.Others, victimViewID, boltID);
			}
		}else{
		// Bot bolts skip team rules and scoring; they damage the victim, attach the bolt
		// everywhere and take a life.
		ai_ExtBoT attackerScript_enemy = AttackerView.GetComponent<ai_ExtBoT>(); //MULTIPLAYER_ASSASSINATION_MISSION
			playerScript.playerHealth -= WEAPONManagement_Script.weapArray[attackerScript_enemy.WEAPONScript.currentWeapon].weapDamage;
			playerScript.deathBolt_ID = boltID;
			networkView.RPC("CLIENT_globalBolterRagdollAttach", RPCMode.Others, victimViewID, boltID);
			SERVER_updateLivesGlobal(playerScript.networkView.viewID, -1); //NO SCORE UPDATE REQUIRED FOR SINGLEPLAYER SHIT!!!!	
		}
	}
	
	
	/// <summary>
	/// Routes a bolt hit to the server the same way client_requestHit does, with the bolt's view ID
	/// in place of an equipment ID.
	/// </summary>
	public void client_BoltrequestHit(NetworkViewID proOwner, NetworkViewID boltID, NetworkViewID noobOwner){ //IF CRYBABY IS SERVER-CRYBABY ELSE AN UNAMED CLIENT-CRYBARY
		if(Network.isServer){ 
			SERVER_globalBoltHitVerificator(proOwner, boltID, noobOwner);
			return;
		}
		networkView.RPC("SERVER_globalBoltHitVerificator", RPCMode.Server, proOwner, boltID, noobOwner);
	}
	
	/// <summary>
	/// Server-side damage whose amount comes from the caller; equipmentID is used only to credit
	/// the kill. On the server it can also be called as a plain public method.
	/// </summary>
	[RPC] public void SERVER_dealInstantDamage_player(NetworkViewID attackerViewID, NetworkViewID victimViewID, int equipmentID, float damageToDeal){ //this is server side calculation only!
		NetworkView AttackerView = NetworkView.Find(attackerViewID);
		NetworkView playerView = NetworkView.Find(victimViewID);
		PlayerScript_main victimScript = playerView.gameObject.GetComponent<PlayerScript_main>();
		
		// Vehicles take the same path as bots: damage and life loss only, with no team or score
		// rules.
		if(AttackerView.tag != "SP_enemy" && AttackerView.tag != "Vehicle"){ //HUMAN SNIPING ELECTROMAGS,CLAYMOS AND RIGGED EXPLOSIVES!
		bool alertHealthScript = false;
		bool alertScoreSystem = false;
		bool considerFriendlyFire = false;
		PlayerScript_main attackerScript = AttackerView.gameObject.GetComponent<PlayerScript_main>();
			if(victimScript.playerHealth > 0){ //validate datas, make sure it all fits together smoothly!
				if(hostedGameMode.teamGame){
					if(attackerScript.playerTeam == victimScript.playerTeam){
						// In team games, self-damage always applies, even with friendly fire off,
						// but it earns no score.
						if(GAMEManagement_Script.MATCH_FriendlyFire == "on"){alertHealthScript = true; considerFriendlyFire = true;}
						else if(attackerViewID == victimViewID){alertHealthScript = true;} //THINK YOU CAN SAVE YOU FROM MYSELF, HUH?!!?
						else return;
					}else{alertScoreSystem = true; alertHealthScript = true;}
				}else{
					// && binds tighter than ||, so damage applies to another player outside coop,
					// to a self-hit, or for any negative damage. Subtracting a negative
					// damageToDeal raises health.
					if(attackerViewID != victimViewID && !GAMEManagement_Script.GAME_isCOOP || attackerViewID == victimViewID || damageToDeal < 0){alertScoreSystem = true; alertHealthScript = true;}
				}
				
				if(alertHealthScript){
					// The health change and the bonus both use the shield-reduced amount, so the
					// bonus follows the damage actually taken.
					victimScript.playerHealth -= damageToDeal * victimScript.ShieldDamageREDUCTION;
					if(attackerScript != victimScript && alertScoreSystem){ //IF ATTACKING: 1) NOT FRIENDLY OR NOT YOUR TEAM THIS TIME.; 2) YOU'RE NOT COMMITING SUICIDE!
						if(!considerFriendlyFire){
							doDamageToScoreAddition(attackerScript, victimScript.playerHealth, damageToDeal * victimScript.ShieldDamageREDUCTION); //only gives bonuses after we dealt damage
						}else{
							doDamageToScoreAddition(attackerScript, victimScript.playerHealth, -(damageToDeal * victimScript.ShieldDamageREDUCTION)); //gets bonuses, deducted by team kill points!
						}
					}
				}
				if(victimScript.playerHealth <= 0){
					if(considerFriendlyFire)processTeamKillPenalty(attackerScript);
					// GUN mode never confirms kills on this path, though the victim's health is
					// still left at or below zero.
					if(hostedGameMode.Type != "GUN")OnkillConfirmed_event(attackerViewID, equipmentID, victimViewID);
				}
			}
		}else{ //THIS IS AN ENEMY/BOT, OR A VEHICLE THAT OWNS ITS DAMAGE!
			victimScript.playerHealth -= damageToDeal * victimScript.ShieldDamageREDUCTION;
			if(victimScript.playerHealth <= 0)SERVER_updateLivesGlobal(victimScript.networkView.viewID, -1);
		}
	}
	
	//VEHICLE STRAFE!!!!
	
	[RPC] void SERVER_vehicleHitVerificator(NetworkViewID attackerViewID, int equipmentID, NetworkViewID vehicleID){
		// Server-side vehicle damage. Non-melee hits use the attacker's current weapon, not
		// equipmentID; melee deals a third of the melee weapon's damage, so a weapDamage of 30
		// removes 10. No team check applies.
		NetworkView AttackerView = NetworkView.Find(attackerViewID);
		PlayerScript_main playerScript = AttackerView.gameObject.GetComponent<PlayerScript_main>();
		NetworkView vehicleView = NetworkView.Find(vehicleID);
		Vehicle vehicleScript = vehicleView.gameObject.GetComponent<Vehicle>();
		
		if(equipmentID != meleeID){
		vehicleScript.veh_Health -= WEAPONManagement_Script.weapArray[playerScript.currentWeapon].weapDamage;
		}else{
		vehicleScript.veh_Health -= WEAPONManagement_Script.weapArray[meleeID].weapDamage / 3f;
		}
	}
	
	/// <summary>
	/// Routes the vehicle hit like the other client requests: directly on the server, by RPC
	/// elsewhere.
	/// </summary>
	public void client_requestVehicleHit(NetworkViewID proOwner, int equipmentID, NetworkViewID vehicleID){ //IF CRYBABY IS SERVER-CRYBABY ELSE AN UNAMED CLIENT-CRYBARY
		if(Network.isServer){
			SERVER_vehicleHitVerificator(proOwner, equipmentID, vehicleID);
			return;
		}
		
		networkView.RPC("SERVER_vehicleHitVerificator", RPCMode.Server, proOwner, equipmentID, vehicleID);
	}
	
	//VEHICLE_ENTRANCE_EXIT_SEQUENCE
	[RPC] void client_HijackVehicleGlobal(NetworkViewID clientID, NetworkViewID vehicleID){
	// Runs on every peer to attach the hijacker to the vehicle. Seat value 5 is stored here
	// instead of seatID + 1. The player is snapped to and parented under the vehicle, ignores
	// collisions with its enabled box colliders, and becomes a kinematic rigidbody without gravity
	// or interpolation, so the vehicle carries it.
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(vehicleID);
	Vehicle vehicleScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
	
		playerScript.playerInVehicle_seat = 5;
		playerView.transform.position = vehicleView.gameObject.transform.position;
		playerView.transform.rotation = vehicleView.gameObject.transform.rotation;
		playerView.transform.parent = vehicleView.gameObject.transform;
		
		BoxCollider[] boxCheckerCOLLIDERS = vehicleView.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bccol in boxCheckerCOLLIDERS){
			if(bccol.enabled){
				Physics.IgnoreCollision(playerView.transform.collider, bccol, true);
			}
		}
		playerView.transform.rigidbody.useGravity = false;
		playerView.transform.rigidbody.isKinematic = true;
		playerView.transform.rigidbody.interpolation = RigidbodyInterpolation.None;
		NetworkRigidbody disableInterpolate = playerView.gameObject.GetComponent<NetworkRigidbody>();
		disableInterpolate.enabled = false;
		playerScript.interpolation_isEnabled = false; //THE VEHICLE CARRIES IT: NO POSITIONAL UPDATES UNTIL IT GETS OFF
		
		// Rewinding the clip to 0 makes the hijack animation play from the start every time.
		playerScript.anm_bikeJack.time = 0.0f;
		playerScript.AnimEnt.animation.Play(playerScript.anm_bikeJack.name);
		playerScript.currentLowerBody_AnimState = playerScript.anmStateFull_bikeHijack;
	}
	
	/// <summary>
	/// The server stores the vehicle as VehicleAmBoardingScript, applies the hijack itself and
	/// tells the other peers. Unlike boarding and exiting, this broadcast is not buffered.
	/// </summary>
	[RPC] void SERVER_globalVehicleHijackVerificator(NetworkViewID clientID, NetworkViewID vehicleID){
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(vehicleID);
		playerScript.VehicleAmBoardingScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
	
		if(Network.isServer){	
			client_HijackVehicleGlobal(clientID, vehicleID);
		}
		networkView.RPC("client_HijackVehicleGlobal", RPCMode.Others, clientID, vehicleID);
	}
	
	public void client_VehicleHijackRequest(NetworkViewID clientID, NetworkViewID vehicleID, int seatID){ //IF CRYBABY IS SERVER-CRYBABY ELSE AN UNAMED CLIENT-CRYBARY
		if(Network.isServer)SERVER_globalVehicleHijackVerificator(clientID, vehicleID);
		
		networkView.RPC("SERVER_globalVehicleHijackVerificator", RPCMode.Server, clientID, vehicleID);
	}
	
	/// <summary>
	/// Runs on every peer, including peers that join later, through the buffered RPC. Only seatID 0
	/// (driver) and 1 (passenger) are handled; any other value leaves trg null. The seat collider
	/// is turned off and removed from the player's interactable list, so an occupied seat no longer
	/// acts as an interaction trigger, and the player's script is stored in veh_PassengersScripts
	/// at that index.
	/// </summary>
	[RPC] void client_BoardVehicleGlobal(NetworkViewID clientID, NetworkViewID vehicleID, int seatID){
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(vehicleID);
	Vehicle vehicleScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
	
	// Taken before the player is snapped to the vehicle, so it still records the side the player
	// came from.
	Vector3 localPlayerPos = playerScript.gameObject.transform.position - vehicleView.gameObject.transform.position;
		// Stored as seatID + 1, so the driver is 1 and the passenger 2; exiting subtracts one.
		playerScript.playerInVehicle_seat = seatID + 1;
		playerView.transform.position = vehicleView.gameObject.transform.position;
		playerView.transform.rotation = vehicleView.gameObject.transform.rotation;
		playerView.transform.parent = vehicleView.gameObject.transform;
		
		BoxCollider[] boxCheckerCOLLIDERS = vehicleView.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bccol in boxCheckerCOLLIDERS){
			if(bccol.enabled){
				Physics.IgnoreCollision(playerView.transform.collider, bccol, true);
			}
		}
		playerView.transform.rigidbody.useGravity = false;
		playerView.transform.rigidbody.isKinematic = true;
		playerView.transform.rigidbody.interpolation = RigidbodyInterpolation.None;
		NetworkRigidbody disableInterpolate = playerView.gameObject.GetComponent<NetworkRigidbody>();
		disableInterpolate.enabled = false;
		playerScript.interpolation_isEnabled = false; //THE VEHICLE CARRIES IT: NO POSITIONAL UPDATES UNTIL IT GETS OFF
		
		Debug.Log(playerScript.PlayersName);
		
		Transform trg = null;
		if(seatID == 0){
			vehicleScript.vehicleDriver = playerView.gameObject;
			vehicleScript.hasDriver = true;
			if(vehicleScript.audio != null)vehicleScript.audio.enabled = true;
			vehicleScript.initializeNewPassenger(playerView.gameObject);
			trg = vehicleScript.transform.Find("DriverSeat");
			// A positive dot product along the vehicle's right axis means the player stood on its
			// right, and then the model is mirrored on x. Example: a player one unit to the right
			// gives a dot of 1, so the x scale changes sign.
			float dotRes = Vector3.Dot(vehicleView.gameObject.transform.right, localPlayerPos);
			if(dotRes >= 0){
				playerScript.gameObject.transform.localScale = new Vector3(playerView.gameObject.transform.localScale.x*-1f, playerView.gameObject.transform.localScale.y, playerView.gameObject.transform.localScale.z);
			}
			
			playerScript.anm_bikeDrive.time = 0.0f;
			playerScript.AnimEnt.animation.Play(playerScript.anm_bikeDrive.name);
			playerScript.currentLowerBody_AnimState = playerScript.anmStateFull_bikeDriveIn;
		}else if(seatID == 1){
			trg = vehicleScript.transform.Find("PassengerSeat");
			playerScript.anm_bikeRide.time = 0.0f;
			playerScript.AnimEnt.animation.Play(playerScript.anm_bikeRide.name);
			playerScript.currentLowerBody_AnimState = playerScript.anmStateFull_bikeRideIn;
		}
		// Disabling the seat collider also stops it acting as a trigger until exiting turns both
		// back on.
		trg.collider.enabled = false;
		trg.collider.isTrigger = false;
		playerScript.interactableObjects.Remove(trg.collider);
		// veh_PassengersScripts must have room for seatID.
		vehicleScript.veh_PassengersScripts[seatID] = playerScript;
	}
	
	/// <summary>
	/// Server-side seat claim. Buffered RPCs in the vehicle view's group are removed first, and
	/// boarding is then sent OthersBuffered, so peers that connect later still receive it. The
	/// boarding player becomes the vehicle's veh_VehicleDamageDealer.
	/// </summary>
	[RPC] void SERVER_globalVehicleEntranceVerificator(NetworkViewID clientID, NetworkViewID vehicleID, int seatID){
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(vehicleID);
	Vehicle vehicleScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
	
		Network.RemoveRPCsInGroup(vehicleView.gameObject.networkView.group);
		// availableSeats uses 1 for a taken seat and 0 for a free one; exiting sets it back to 0.
		if(vehicleScript.availableSeats[seatID] == 0)
		vehicleScript.availableSeats[seatID] = 1;
		vehicleScript.veh_VehicleDamageDealer = clientID;
	
		// The server applies boarding itself, because RPCMode.OthersBuffered does not include the
		// sender.
		if(Network.isServer){	
			client_BoardVehicleGlobal(clientID, vehicleID, seatID);
		}
		networkView.RPC("client_BoardVehicleGlobal", RPCMode.OthersBuffered, clientID, vehicleID, seatID);
	}
	
	public void client_VehicleEntranceRequest(NetworkViewID clientID, NetworkViewID vehicleID, int seatID){
		if(Network.isServer){	
			SERVER_globalVehicleEntranceVerificator(clientID, vehicleID, seatID);
			return;
		}
		networkView.RPC("SERVER_globalVehicleEntranceVerificator", RPCMode.Server, clientID, vehicleID, seatID);
	}
	
	/// <summary>
	/// Runs on every peer. The vehicle is found through the player's transform parent, so the
	/// player must still be parented under it, and the seat is playerInVehicle_seat minus one.
	/// </summary>
	[RPC] void client_ExitVehicleGlobal(NetworkViewID clientID, int playExitAnim){
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(playerView.transform.parent.networkView.viewID);
	Vehicle vehicleScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
	
	int seatID = playerScript.playerInVehicle_seat - 1;
	Transform trg = null;
		if(seatID == 0){
			vehicleScript.vehicleDriver = null; //should not refer the idle seat, it gets reported as not possible! SERVICE PATCH FOR UPDATE 4
			vehicleScript.hasDriver = false; //as this boolean will do
			if(vehicleScript.audio != null)vehicleScript.audio.enabled = false;
			trg = vehicleScript.transform.Find("DriverSeat");
			// playExitAnim 0 marks a sudden exit through veh_SuddenExit; any other value leaves
			// that flag unchanged.
			if(playExitAnim == 0)playerScript.veh_SuddenExit = true; //for non-exit sanity
			playerScript.currentLowerBody_AnimState = playerScript.anmStateFull_bikeDriveOut;
		}else if(seatID == 1){
			trg = vehicleScript.transform.Find("PassengerSeat");
			if(playExitAnim == 0)playerScript.veh_SuddenExit = true; //for non-exit sanity
			playerScript.currentLowerBody_AnimState = playerScript.anmStateFull_bikeRideOut;
		}
		// Turns the seat back into an enabled trigger so it can be interacted with again.
		trg.collider.enabled = true;
		trg.collider.isTrigger = true;
		vehicleScript.veh_PassengersScripts[seatID] = null;//set the seat vacant!
	}
	
	/// <summary>
	/// Server-side exit: clears the vehicle group's buffered RPCs, frees the seat, applies the exit
	/// locally, then buffers it for the other peers so that peers joining later also receive it.
	/// </summary>
	[RPC] void SERVER_VehicleExitVerificator(NetworkViewID clientID, int playExitAnim){
	NetworkView playerView = NetworkView.Find(clientID);
	PlayerScript_main playerScript = playerView.gameObject.GetComponent<PlayerScript_main>();
	NetworkView vehicleView = NetworkView.Find(playerView.transform.parent.networkView.viewID);
	Vehicle vehicleScript = vehicleView.gameObject.GetComponent(typeof(Vehicle)) as Vehicle;
		Network.RemoveRPCsInGroup(vehicleView.gameObject.networkView.group);
		// Must run before client_ExitVehicleGlobal, which also reads playerInVehicle_seat; the
		// seat index is the stored value minus one.
		vehicleScript.availableSeats[playerScript.playerInVehicle_seat -1] = 0;//set the seat vacant!
	
		client_ExitVehicleGlobal(clientID, playExitAnim);
		networkView.RPC("client_ExitVehicleGlobal", RPCMode.OthersBuffered, clientID, playExitAnim);
	}
	
	public void client_VehicleExitRequest(NetworkViewID clientID, int playExitAnim){ //IF CRYBABY IS SERVER-CRYBABY ELSE AN UNAMED CLIENT-CRYBARY
		if(Network.isServer){	
			SERVER_VehicleExitVerificator(clientID, playExitAnim);
			return;
		}
		networkView.RPC("SERVER_VehicleExitVerificator", RPCMode.Server, clientID, playExitAnim);
	}
	
	//#########/ERADICATION_MODE/########\\
	
	private void OnEradicationObjectiveDestroy(int teamID){
		// Server-only. When a team's eradication node falls, every member of that team loses all
		// lives at once, living members are healed to 100 and counted in
		// ERAD_TeamRemainingPlayers, and each player on the other team gets a 50 bonus. After
		// that, each death lowers the count through SERVER_updateLivesGlobal until the team is
		// out.
		if(Network.isClient)return;
		foreach(PlayerData entry in NETManagement_Script.playerList){
			if(teamID == entry.playerScript.playerTeam){
				entry.playerLives = 0;
				entry.playerScript.myNumOfLives = entry.playerLives;
				networkView.RPC("GLOBAL_livesUpdate", RPCMode.Others, entry.playerID, entry.playerLives, entry.playerDeaths);
				// Members who are already dead are not counted, so a team with no living members
				// when its node falls loses straight away in the check below.
				if(entry.playerScript.playerHealth > 0){
					entry.playerScript.playerHealth = 100f;
					ERAD_TeamRemainingPlayers[teamID]++;
				}
			}else{
				doScoreAddition(entry.playerScript, 50);
			}
		}
		ERAD_TeamNodeActive[teamID] = false;
		
		checkForGameOver_eradication();
	}
	
	/// <summary>
	/// A team loses only when its node is down and none of its counted members remain; team 0 is
	/// checked first, and the other team is placed as the winner.
	/// </summary>
	private void checkForGameOver_eradication(){
		if(ERAD_TeamRemainingPlayers[0] == 0 && !ERAD_TeamNodeActive[0]){
			GAMEManagement_Script.GAME_BroadcastTeamMATCHPLACEMENT(1); //RED IS VICTOR
			GAMEManagement_Script.GAME_svr_endMatch();
		}else if(ERAD_TeamRemainingPlayers[1] == 0 && !ERAD_TeamNodeActive[1]){
			GAMEManagement_Script.GAME_BroadcastTeamMATCHPLACEMENT(0); //BLUE IS VICTOR
			GAMEManagement_Script.GAME_svr_endMatch();
		}
	}
}
