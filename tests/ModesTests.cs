// The game modes, each through the game's own code on the player's maps: a host (a paid account; the test sets
// the tag, as free accounts only get the game's alert) picks the mode in the host menu, launches and plays it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests : IDisposable
{
	_globalGameSetup g;
	_NetworkManagement nm;
	public void Dispose() => Network.Disconnect();

	static void Click(DrawnItem d) { HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }
	static void Click(string text) => Click(HostInput.Drawn.Last(x => x.Text == text && x.Kind == "Button"));
	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text.Contains(text));
	// Runs frames until the text is drawn (queued announcements wait their turn), at most `seconds`.
	static bool Seen(string text, float seconds = 10) { for (float t = 0; t < seconds; t += 0.1f) { if (Shows(text)) return true; World.Run(0.1f); } return false; }

	// Logs in as a guest, takes the paid tag, picks the mode (and variant) in START MULTIPLAYER and launches; in team modes joins `team`.
	PlayerScript_main Launch(string tag, int team, params string[] mode) {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin(); nm.playerTag = tag;
		nm.NET_ServerConnectionPort = World.FreePort();
		World.Run(0.1f);
		Click("START MULTIPLAYER"); Click("Accept");
		foreach (var m in mode) Click(m);
		Click("LAUNCH"); World.Run(1.5f);
		if (Shows("TEAM SELECT")) { Click(HostInput.Drawn.Where(d => d.Kind == "Button" && d.Text == "").ElementAt(team)); World.Run(0.5f); }
		var me = g.SERVERManagement_Script.myPlayerScript;
		for (int i = 0; i < 20 && me.transform.position.y > 1000; i++) World.Run(0.5f);
		return me;
	}
	static GameObjectiveScript Objective(int id) => UnityEngine.Object.FindObjectsOfType(typeof(GameObjectiveScript)).Cast<GameObjectiveScript>().Single(o => o.gameObjectID == id);
	// Moves the player to a clear spot, then onto the place (as walking there would: out of one trigger, then into the next);
	// `settle` runs the frames after each move (0.2 s of game time, or real time when his moves must reach another process).
	static void Put(PlayerScript_main me, Vector3 at, Action settle = null) {
		foreach (var p in new[] { new Vector3(0, 1, -26), at + Vector3.up }) { me.transform.position = p; me.rigidbody.velocity = Vector3.zero; (settle ?? (() => World.Run(0.2f)))(); }
	}

	static void Use() { HostInput.PressKey(PlayerConfiguration.KeyUSE); World.Run(0.3f); }
	int[] Teams => g.SCOREManagement_Script.GAME_teamsScore;

	// Double flags: team 1 grabs team 0's flag and brings it to its own base, where its own flag is at home; 3 captures win.
	[Fact]
	public void CaptureTheFlagScoresAFlagBroughtHomeAndEndsAtTheLimit() {
		var me = Launch("member", 1, "CAPTURE THE FLAG");
		Assert.Equal(("double", 1, 3), (g.MATCH_NumOfFlags, me.playerTeam, g.MATCH_pointsLimit));
		var enemyFlag = Objective(0); var home = GameObject.Find("ObjectiveCapZone") != null;
		for (int i = 1; i <= 3; i++) {
			Put(me, enemyFlag.transform.position); Use();
			Assert.True(me.playerHasObjective);
			Put(me, Objective(1).transform.position);
			Assert.Equal(i, Teams[1]);
			Assert.False(me.playerHasObjective);
			if (i == 2) Assert.True(Seen("team 1point to win"));
			World.Run(0.5f);
		}
		Assert.Equal(4, g.GAMEcurrentState);   // GameState_MatchEnding: the slow motion
		Assert.Equal("Match Won", g.lastMatchStatus);
	}

	// This process joins a child player process serving Capture the Flag as a dedicated server (-dSV), captures
	// the enemy flag, and its copy of the flag goes home with the server's, where he grabs it again. About 20 s.
	[Fact]
	public void AJoinedPlayerCapturesTheFlagAndGrabsItAgainAtItsBase() {
		string dir = Directory.CreateTempSubdirectory("ctf").FullName;
		string master = Path.Combine(dir, "master");
		Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", master);
		Process acc = null; World.Peer host = null;
		try {
			string url = World.Accounts(Directory.CreateDirectory(Path.Combine(dir, "accounts")).FullName, out acc);
			host = new World.Peer(Path.Combine(dir, "host"), url, "-dSV");
			host.Find("Button", "START DEDICATED SERVER", 30);
			host.Say("click Deathmatch"); host.Say("click Team Deathmatch"); host.Say("click START DEDICATED SERVER");   // Capture the Flag
			g = World.LogIn(url, "flagger", "JOIN A GAME"); nm = g.NETManagement_Script;
			World.RunUntil(() => Directory.Exists(master) && Directory.EnumerateFiles(master, "*.host").Any(), 30);   // the server is listed
			World.Click("JOIN A GAME");
			World.RunUntil(() => HostInput.Drawn.Any(d => d.Text == "JOIN" && d.Kind == "Button"), 20);
			World.Click("JOIN");
			PlayerScript_main me = null;   // a team asked for before the server has his profile is dropped: ask again
			Assert.True(World.Until(() => {
				if (Shows("TEAM SELECT")) Click(HostInput.Drawn.First(d => d.Kind == "Button" && d.Text == ""));
				me = g.SERVERManagement_Script.myPlayerScript;
				return me != null && me.playerHealth > 0 && me.transform.position.y < 1000;
			}, 30));
			var enemyFlag = Objective(1 - me.playerTeam); Vector3 flagHome = enemyFlag.transform.position;
			void Go(Vector3 at) => Put(me, at, () => World.Until(() => false, 0.6f));   // his moves reach the server
			for (int i = 1; i <= 2; i++) {
				Go(flagHome); Use();
				Assert.True(World.Until(() => me.playerHasObjective, 5));
				Go(Objective(me.playerTeam).transform.position);
				Assert.True(World.Until(() => Teams[me.playerTeam] == i, 5));
				Assert.True(World.Until(() => !enemyFlag.object_ISTaken && Vector3.Distance(flagHome, enemyFlag.transform.position) < 1, 5));
			}
		} finally {
			Network.Disconnect();
			host?.Dispose(); if (acc != null) { acc.Kill(); acc.WaitForExit(); }
			Directory.Delete(dir, true);
		}
	}

	PlayerData Me => nm.localPlayerDataEntry;
	// Runs frames until the match ends (the slow motion starts) or `seconds` pass.
	void UntilEnd(float seconds) { for (float t = 0; t < seconds && g.GAMEcurrentState != 4; t += 1) World.Run(1); }

	// King of the Hill: a point a second in the hill, to the player (solo) or also to his team (team); the limit ends it.
	[Fact]
	public void KingOfTheHillScoresEachSecondInTheHillSoloAndTeam() {
		foreach (var team in new[] { false, true }) {
			var me = team ? Launch("member", 0, "KING OF THE HILL", "Team King of Hill") : Launch("member", 0, "KING OF THE HILL");
			Assert.Equal(("KOTH", team, 150), (g.MODESManagementScript.gameModeArray[g.currentGameMode].Type, g.MODESManagementScript.gameModeArray[g.currentGameMode].teamGame, g.MATCH_pointsLimit));
			Put(me, Objective(-1).transform.position);
			World.Run(10);
			Assert.InRange(Me.playerPoints, 9, 11);
			UntilEnd(150);
			Assert.Equal((4, "Match Won", 150, team ? 150 : 0), (g.GAMEcurrentState, g.lastMatchStatus, team ? Teams[0] : Me.playerPoints, Teams[0]));
			Network.Disconnect();
		}
	}

	// Beacon: grabbed with the use key, a point a second while carried (and to the team in Team Beacon); the limit ends it.
	[Fact]
	public void BeaconScoresEachSecondItIsCarriedSoloAndTeam() {
		foreach (var team in new[] { false, true }) {
			var me = team ? Launch("member", 1, "BEACON", "Team Beacon") : Launch("member", 1, "BEACON");
			Put(me, Objective(-1).transform.position); Use();
			Assert.True(me.playerHasObjective);
			World.Run(10);
			Assert.InRange(Me.playerPoints, 9, 11);
			Assert.Equal(team ? Me.playerPoints : 0, Teams[1]);
			UntilEnd(150);
			Assert.Equal((4, "Match Won", 150), (g.GAMEcurrentState, g.lastMatchStatus, team ? Teams[1] : Me.playerPoints));
			Network.Disconnect();
		}
	}

	// Conquest: a lone player in a point moves its weight a step a second; at 9 his team owns it and scores a point a second.
	[Fact]
	public void ConquestCapturesAPointThenScoresEachSecondToTheLimit() {
		var me = Launch("member", 0, "CONQUEST");
		var b = Objective(0);
		Assert.Equal(new[] { "A", "B", "C" }, new[] { -1, 0, 1 }.Select(i => Objective(i).typeOfGameObject));
		Assert.Equal(GameObject.Find("controlPoint_GameModeB").transform.position, b.transform.position);
		Put(me, b.transform.position);
		World.Run(5);
		Assert.InRange(b.teamControl_Weight, -6, -4);
		Assert.Equal(0, Teams[0]);
		World.Run(10);
		Assert.Equal(-9, b.teamControl_Weight);
		Assert.InRange(Teams[0], 4, 7);
		UntilEnd(160);
		Assert.Equal((4, "Match Won", 150), (g.GAMEcurrentState, g.lastMatchStatus, Teams[0]));
	}

	// Eradication: team 1's player arms team 0's node (use key held near it); the armed node burns down and explodes,
	// team 0 has no one left to spawn, and team 1 wins.
	[Fact]
	public void EradicationArmsTheEnemyNodeWhichBurnsDownAndEndsTheMatch() {
		var me = Launch("member", 1, "ERADICATION");
		var node = Objective(0);
		Assert.Null(GameObject.Find("GameMode_Objective"));   // the shared one has no role here
		Put(me, node.transform.position);
		HostInput.PressKey(PlayerConfiguration.KeyUSE); World.Run(0.1f);
		HostInput.Hold(PlayerConfiguration.KeyUSE, 3.5f); World.Run(3.5f);
		Assert.True(node.Armed);
		World.Run(10);
		Assert.InRange(Teams[0], 38, 42);   // the node's health is the team's score
		UntilEnd(50);
		Assert.Null(GameObject.Find("GameMode_Objective_team0"));
		Assert.Equal((4, "Match Won"), (g.GAMEcurrentState, g.lastMatchStatus));
	}
}
