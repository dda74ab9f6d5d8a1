// The kill modes (Deathmatch, Team Deathmatch), limited lives and the time limit, with the kill feed, a medal and
// the near-win announcements on the way: a host (a paid account; the test sets the tag, free accounts only get the game's
// alert) picks the mode in the host menu and launches; the others join in-process and die through the server's hit check.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class KillModesTests : IDisposable
{
	_globalGameSetup g;
	_NetworkManagement nm;
	_NetworkServerEvents_Script server;
	public void Dispose() => Network.Disconnect();

	static void Click(string text) => World.Click(text);
	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text.Contains(text));
	static bool Seen(string text, float seconds = 10) { for (float t = 0; t < seconds; t += 0.1f) { if (Shows(text)) return true; World.Run(0.1f); } return false; }

	void Menu(string tag) {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin(); nm.playerTag = tag;
		nm.NET_ServerConnectionPort = World.FreePort();
		World.Run(0.1f);
		Click("START MULTIPLAYER"); Click("Accept");
	}
	// Picks the mode (and variant) and any other menu choice, launches; in team modes joins team 0.
	PlayerScript_main Launch(params string[] choices) {
		Menu("member");
		foreach (var c in choices) Click(c);
		Click("LAUNCH"); World.Run(1.5f);
		if (Shows("TEAM SELECT")) { var d = HostInput.Drawn.Where(x => x.Kind == "Button" && x.Text == "").ElementAt(0); HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.5f); }
		server = g.SERVERManagement_Script;
		var me = server.myPlayerScript;
		for (int i = 0; i < 20 && me.transform.position.y > 1000; i++) World.Run(0.5f);
		return me;
	}
	// A guest who joined (his player object owned by another peer), announced to the server as a joining guest does.
	PlayerScript_main Other(string name, int peer, int team = -1) {
		var me = server.myPlayerScript;
		var go = (GameObject)Network.Instantiate(g.GetComponent<_Network_playerSpawn>().playerPrefab, new Vector3(4 * peer, 1, -26), Quaternion.identity, 0);
		var id = new NetworkViewID(peer, 900); Network.Register(go.networkView, id);
		server.myPlayerScript = me;
		nm.sendInitialClientDataToServer(id, name, "lazy", "");
		if (team >= 0) nm.CLIENT_RequestTeamChange(id, team);   // what his team select sends
		World.Run(1);
		return go.GetComponent<PlayerScript_main>();
	}
	// Melee hits (what the melee hit box asks the server for) until the victim falls.
	void Kill(PlayerScript_main a, PlayerScript_main v) {
		for (int i = 0; i < 5 && v.playerHealth > 0; i++) server.client_requestMeleeHit(a.networkView.viewID, v.networkView.viewID);
		World.Run(0.1f);
	}
	// The respawn key (the host's own, the joined players' RPC to the server), then the respawn delay.
	void Respawn(params PlayerScript_main[] ps) {
		foreach (var p in ps) if (p == server.myPlayerScript) { HostInput.PressKey(PlayerConfiguration.KeyJUMP); World.Run(0.1f); } else p.global_getRespawnKeyPress();
		World.Run(g.MATCH_RespawnTime + 0.5f);
		Assert.All(ps, p => Assert.Equal(100, p.playerHealth));
	}
	PlayerData Data(PlayerScript_main p) => nm.GetPlayerData(p.networkView.viewID);
	int[] Teams => g.SCOREManagement_Script.GAME_teamsScore;

	[Fact]
	public void AFreeAccountGetsTheAlertInsteadOfAMode() {
		Menu("free");
		int mode = g.currentGameMode;
		Click("DEATHMATCH");
		Assert.True(Shows("Free players cannot set game modes."));
		Assert.Equal(mode, g.currentGameMode);
	}

	// Deathmatch: a kill is a kill and a point to the killer; the feed shows it, 3 in a life is a killing spree medal,
	// 5 and 1 kills short the announcer calls it, and the 15th (the first limit) ends the match with the killer as winner.
	[Fact]
	public void DeathmatchKillsScoreAndTheKillLimitEndsItWithTheKiller() {
		var me = Launch("DEATHMATCH");
		Assert.Equal(("DM", false, 15), (server.hostedGameMode.Type, server.hostedGameMode.teamGame, g.MATCH_pointsLimit));
		var bob = Other("Bob", 1); var ann = Other("Ann", 2);
		for (int k = 1; k <= 15; k++) {
			Kill(me, k % 2 == 1 ? bob : ann);
			Assert.Equal((k, k), (Data(me).playerKills, Data(me).playerPoints));
			if (k == 1) Assert.True(Shows(me.PlayersName + "  killed  " + bob.PlayersName));
			if (k == 3) { Assert.True(Shows(me.PlayersName + " KILLING SPREE")); Assert.Contains(Data(me).medalsAwardedEntries.Cast<CS_ReceivedMedal>(), m => m.awardType == 6); }
			if (k == 10) Assert.True(Seen("5 kills to win"));
			if (k == 14) Assert.True(Seen("1kill to win"));
			if (k % 2 == 0) Respawn(bob, ann);
		}
		Assert.Equal((4, "Match Won"), (g.GAMEcurrentState, g.lastMatchStatus));
	}

	// Team Deathmatch: a kill on the enemy is a point to the killer's team (Bob's kill on Ann scores for team 1); the host
	// and Ann share team 0's kills on Bob and Cid (8 and 7, each short of the limit), team 0's 15th ends it, and team 0 wins.
	[Fact]
	public void TeamDeathmatchKillsScoreForTheTeamAndTheTeamLimitEndsIt() {
		var me = Launch("DEATHMATCH", "Team Deathmatch");
		Assert.Equal(("DM", true, 15), (server.hostedGameMode.Type, server.hostedGameMode.teamGame, g.MATCH_pointsLimit));
		var bob = Other("Bob", 1, 1); var cid = Other("Cid", 3, 1); var ann = Other("Ann", 2, 0);
		Assert.Equal((0, 1, 1, 0), (me.playerTeam, bob.playerTeam, cid.playerTeam, ann.playerTeam));
		Kill(bob, ann);
		Assert.Equal((0, 1), (Teams[0], Teams[1]));
		Respawn(ann);
		for (int k = 1; k <= 15; k++) {
			Kill(k % 2 == 1 ? me : ann, k % 2 == 1 ? bob : cid);
			Assert.Equal(k, Teams[0]);
			if (k == 10) Assert.True(Seen("5 kills to win"));
			if (k == 14) Assert.True(Seen("1kill to win"));
			if (k % 2 == 0) Respawn(bob, cid);
		}
		Assert.Equal((8, 7), (Data(me).playerPoints, Data(ann).playerPoints));
		Assert.Equal((4, "Match Won", 1), (g.GAMEcurrentState, g.lastMatchStatus, Teams[1]));
	}

	// A dedicated server (-dSV) has no player of its own, who would hear the near-win calls: Team Deathmatch between two
	// joined teams still scores each kill for the killer's team and ends at the team limit.
	[Fact]
	public void OnADedicatedServerTeamKillsScoreAndTheTeamLimitEndsTheMatch() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); nm = g.NETManagement_Script; server = g.SERVERManagement_Script;
		g.GAME_isDEDICATED = true;   // what the -dSV argument sets
		nm.NET_ServerConnectionPort = World.FreePort(); g.currentGameMode = 0;   // a saved choice of another run is read at start
		World.Run(0.1f);
		Click("Deathmatch");   // the dedicated menu's starting mode: on to Team Deathmatch
		Click("START DEDICATED SERVER"); World.Run(1.5f);
		var ann = Other("Ann", 2, 0); var bob = Other("Bob", 1, 1); var cid = Other("Cid", 3, 1);   // the teams take turns
		for (int k = 1; k <= g.MATCH_pointsLimit; k++) {   // Bob and Cid share the kills, each short of the limit
			Kill(k % 2 == 1 ? bob : cid, ann);
			Assert.Equal(k, Teams[1]);
			if (g.GAMEcurrentState == g.GameState_Playing) Respawn(ann);
		}
		Assert.Equal(4, g.GAMEcurrentState);
	}

	// Limited lives: with one life each, the dead don't respawn; the match runs while two live and ends at the last survivor,
	// who wins. (No host menu sets lives and each match start clears them, _globalGameSetup.MatchFlowAndVoting.cs:284, so the test sets the
	// server's option, which joining players take their lives from, _NetworkManagement.cs:651.)
	[Fact]
	public void LimitedLivesEndTheMatchAtTheLastSurvivor() {
		var me = Launch("DEATHMATCH");
		g.MATCH_NumOfLives = 1;
		var bob = Other("Bob", 1); var ann = Other("Ann", 2);
		Kill(me, bob);
		Assert.Equal(0, Data(bob).playerLives);
		bob.global_getRespawnKeyPress(); World.Run(g.MATCH_RespawnTime + 1);
		Assert.True(bob.playerHealth <= 0);   // no life left: no respawn
		Assert.Equal(g.GameState_Playing, g.GAMEcurrentState);   // two still live
		Kill(me, ann);
		Assert.Equal((4, "Match Won"), (g.GAMEcurrentState, g.lastMatchStatus));
	}

	// The time limit (10 minutes, the shortest the menu offers; the clock is then moved on to its last 65 s): the minute
	// left is announced, and at zero the match ends by score: Bob, with 2 kills to the host's 1, wins.
	[Fact]
	public void TheTimeLimitEndsTheMatchByScore() {
		var me = Launch("DEATHMATCH", " Match time", "  10 minutes");
		Assert.InRange(g.MATCH_MatchTime, 595, 600);
		var bob = Other("Bob", 1);
		Kill(bob, me); Respawn(me); Kill(bob, me); Respawn(me); Kill(me, bob);
		g.MATCH_MatchTime = 65;
		World.Run(5);
		Assert.True(Seen("1 minute left"));
		for (int t = 0; t < 70 && g.GAMEcurrentState != 4; t++) World.Run(1);
		Assert.Equal((4, "Match Lost", 2, 1), (g.GAMEcurrentState, g.lastMatchStatus, Data(bob).playerPoints, Data(me).playerPoints));
	}
}
