// The end of a hosted match (END GAME in the in-game menu): slow motion, the stats screen, the lobby's votes
// and countdown, and the next match started from the votes. The host takes the paid tag (the test sets it; guests may not vote).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LobbyTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	public LobbyTests() => Console.SetOut(log);
	public void Dispose() { Console.SetOut(console); Network.Disconnect(); }

	static void Click(DrawnItem d) { HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }
	static void Click(string text) => Click(HostInput.Drawn.Last(x => x.Text == text && x.Kind == "Button"));
	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text == text);

	[Fact]
	public void EndGameShowsTheStatsThenTheLobbyWhoseVotesMakeTheNextMatch() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		var g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin(); nm.playerTag = "member";
		nm.NET_ServerConnectionPort = World.FreePort();
		g.currentGameMode = 0; g.GAME_HostedMap = 0;   // deathmatch in the courtyard (saved options of other runs are read at start)
		World.Run(0.1f);
		Click("START MULTIPLAYER"); Click("Accept"); Click("LAUNCH"); World.Run(1.5f);
		Assert.Equal((1, "trainingGrounds_it1", 0), (g.GAMEcurrentState, Application.loadedLevelName, g.currentGameMode));
		HostInput.PressKey(KeyCode.Escape); World.Run(0.1f);
		Click("END GAME");
		Assert.Equal(4, g.GAMEcurrentState);   // the slow motion
		for (int i = 0; i < 100 && g.GAMEcurrentState == 4; i++) World.Run(0.1f);
		Assert.Equal((2, 1f), (g.GAMEcurrentState, Time.timeScale));
		Assert.True(Shows("MEDALS EARNED"));
		for (int i = 0; i < 100 && !Shows("Exp Gained:"); i++) World.Run(0.1f);
		Assert.True(Shows("0/500"));   // the summary page with the level bar
		Click("GO TO LOBBY");   // the match's results go to the account service first
		for (int i = 0; i < 100 && !Shows("LOBBY"); i++) World.Run(0.1f);
		Assert.True(Shows("LOBBY") && Shows("WEAPONS VOTING PHASE"));
		// A vote in each column: another mode (not the co-op one, which has its own map), a primary and a secondary weapon.
		var mode = g.voteList_gameModes.Skip(1).First(v => g.MODESManagementScript.gameModeArray[v.type].Type != "Co-oP").type;
		int pri = g.voteList_priWeap[4].type, sec = g.voteList_secWeap[1].type;
		Click(" " + g.MODESManagementScript.gameModeArray[mode].name);
		Click(" " + g.WEAPONManagement_Script.weapArray[pri].weapName); Click(" " + g.WEAPONManagement_Script.weapArray[sec].weapName);
		while (!Shows("MAP VOTING PHASE")) World.Run(1);
		var archive = HostInput.Drawn.ToList().FindIndex(d => d.Text == " Archive");
		Click(HostInput.Drawn.Skip(archive).First(d => d.Kind == "Button"));   // the map's picture under its name
		for (int i = 0; i < 40 && Application.loadedLevelName != "Archive"; i++) World.Run(1);
		Assert.Equal(("Archive", mode, pri, sec), (Application.loadedLevelName, g.currentGameMode, g.currentStartWeap, g.currentSecondaryWeap));
		World.Run(2);
		Assert.Equal(1, g.GAMEcurrentState);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// With two processes: the host (this process) ends the match; the joined player, a child player process logged in at a
	// child account service and driven by the start's commands, sees the stats and the lobby, and when the host's countdown
	// (the game's 60 s shortened to 5 here) runs out both load the next map and the joiner's player spawns there.
	[Fact]
	public void AtTheLobbysEndTheJoinedPlayerFollowsTheHostIntoTheNextMatch() {
		string dir = Directory.CreateTempSubdirectory("lobby").FullName, master = Environment.GetEnvironmentVariable("UNITY_MASTERSERVER_DIR");
		Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", Path.Combine(dir, "master"));
		Process acc = null; World.Peer peer = null;
		try {
			World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
			var g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); var nm = g.NETManagement_Script;
			nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin(); nm.NET_ServerConnectionPort = World.FreePort();
			string url = World.Accounts(dir, out acc);   // the host fetches the joiner's profile there
			World.Register(url, "kuser", "kpass1"); World.UseAccounts(nm, url);
			typeof(_globalGameSetup).GetField("GAME_defaultLobbyTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(g, 5f);
			g.currentGameMode = 0; g.GAME_HostedMap = 0; World.Run(0.1f);
			Click("START MULTIPLAYER"); Click("Accept"); Click("LAUNCH"); World.Run(1.5f);
			peer = new World.Peer(Path.Combine(dir, "peer"), url);
			peer.LogIn("kuser", "kpass1");
			peer.Say("click #" + peer.Find("Button", "\"JOIN\"", 20));
			Assert.True(World.Until(() => nm.playerList.Count == 2 && ((PlayerData)nm.playerList[1]).hasSpawned, 20));
			// The joiner's own near-win call comes from the kills the server sends him (Deathmatch to 15).
			for (int i = 0; i < 10; i++) g.SERVERManagement_Script.SERVER_updateKillsGlobal(((PlayerData)nm.playerList[1]).playerID, 1);
			peer.Find("", "5 kills to win", 20);
			HostInput.PressKey(KeyCode.Escape); World.Run(0.1f);
			Click("END GAME");
			Assert.True(World.Until(() => g.GAMEcurrentState == 2 && Shows("GO TO LOBBY"), 20));
			peer.Find("Button", "GO TO LOBBY", 20); peer.Say("click GO TO LOBBY"); peer.Find("", "Next Match starts in", 20);
			Click("GO TO LOBBY");
			Assert.True(World.Until(() => Shows("Next Match starts in"), 20));
			Assert.True(World.Until(() => g.GAMEcurrentState == 1, 10));
			Assert.True(World.Until(() => nm.playerList.Count == 2 && ((PlayerData)nm.playerList[1]).hasSpawned, 20));
			Assert.Equal("kuser", ((PlayerData)nm.playerList[1]).playerName);
			peer.Find("", "Health 100", 20);
			Assert.DoesNotContain("Exception", log.ToString());
		} finally {
			peer?.Dispose(); if (acc != null) { acc.Kill(); acc.WaitForExit(); }
			Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", master); Directory.Delete(dir, true);
		}
	}

	// Logged in at the account service with a paid tag (set here), the host finds a colour pack in each of two matches (put
	// into the server's record of him, as a pickup puts it); on the stats screen's items page SELL ITEMS adds the first's
	// value to his resources, and CLAIM ITEMS unlocks the second and marks the record processed (SERVER_updatePlayerData).
	[Fact]
	public void TheStatsScreenSellsTheItemsFoundThenClaimsTheNextOnes() {
		string dir = Directory.CreateTempSubdirectory("items").FullName; string url = World.Accounts(dir, out var acc);
		try {
			var g = World.LogIn(url, "finder", "START MULTIPLAYER"); var nm = g.NETManagement_Script; var dp = nm.DATAManagementScript;
			nm.playerTag = "member"; g.currentGameMode = 0; g.GAME_HostedMap = 0;
			Click("START MULTIPLAYER"); Click("Accept"); Click("LAUNCH"); World.Run(1.5f);
			PlayerData ItemsPage(int variant, int count) {   // the record is made anew each match, once the account service answered
				World.RunUntil(() => nm.playerList.Count > 0 && g.GAMEcurrentState == 1 && g.currentGameMenu == g.GameMenu_playing); World.Run(0.5f);
				var rec = nm.GetPlayerData(Network.player);
				rec.itemsGainedEntries.Add(new CS_ReceivedItem { itemType = 0, itemVariant = variant, itemCount = count });
				HostInput.PressKey(KeyCode.Escape); World.Run(0.1f); Click("END GAME");
				for (int i = 0; i < 300 && !Shows("ITEMS FOUND"); i++) if (Shows("NEXT >")) Click("NEXT >"); else World.Run(0.1f);
				World.Run(2);   // the page slides in
				return rec;
			}
			ItemsPage(7, 2);
			int res = dp.dat_RESOURCES, value = dp.ITEMS_Value;
			Assert.Equal(dp.colorCosts * 2 / 5, value);
			Click("SELL ITEMS"); World.RunUntil(() => dp.ITEMS_Processed);
			Assert.Equal((res + value, 0, false), (dp.dat_RESOURCES, dp.itemsGainedEntries.Count, dp.unlockedColors[7]));
			for (int i = 0; i < 900 && g.GAMEcurrentState != 1; i++) World.Run(0.1f);   // the lobby, then the next match
			World.Run(2);
			var rec = ItemsPage(9, 1);
			Assert.False(dp.unlockedColors[9]);
			Click("CLAIM ITEMS"); World.RunUntil(() => rec.itemsProcessed);
			Assert.Equal((true, true, true), (dp.unlockedColors[9], dp.ITEMS_Processed, rec.itemsProcessed));
			Assert.DoesNotContain("Error: ", log.ToString()); Assert.DoesNotContain("Exception", log.ToString());
		} finally { acc.Kill(); acc.WaitForExit(); Directory.Delete(dir, true); }
	}
}
