// Hosting and joining through the menus. This process hosts; the second peer is a child player process that
// logs in at a child account service and is driven by the start's own commands, as a user at its terminal would.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("network").FullName;
	Process service; World.Peer peer;
	_globalGameSetup g;
	_NetworkManagement nm;

	public NetworkTests() => Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", Path.Combine(dir, "master"));
	public void Dispose() {
		Network.Disconnect();
		peer?.Dispose(); service?.Kill(); service?.WaitForExit();
		Directory.Delete(dir, true);
	}

	static DrawnItem Item(string text) => HostInput.Drawn.Last(d => d.Text == text && d.Kind == "Button");
	static void Click(DrawnItem d) { HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }
	static void Click(string text) => Click(Item(text));
	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text.Contains(text));
	// Starts the game, logs in as a guest (PLAY AS GUEST), and hosts through START MULTIPLAYER with the mode and password given.
	void Host(string mode, string password) {
		World.Fresh(); UnityEngine.Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>(); nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		nm.NET_ServerConnectionPort = World.FreePort();   // the inspector value; 25001 may be taken on this machine
		World.Run(0.1f);
		Click("START MULTIPLAYER"); Click("Accept"); Click(mode);
		Click("SERVER OPTIONS");
		HostInput.Type(HostInput.Drawn.ToList().FindIndex(d => d.Kind == "TextField"), "KTest");
		HostInput.Type(HostInput.Drawn.ToList().FindIndex(d => d.Kind == "PasswordField"), password);
		World.Run(0.1f);
		Click("LAUNCH");
		World.Run(1.5f);
	}

	// The joiner: an account registered at a child account service, which the host's account URLs point at too (it
	// fetches the joiner's profile), then a player process that logs in and opens JOIN A GAME.
	World.Peer Joiner() {
		string url = World.Accounts(Directory.CreateDirectory(Path.Combine(dir, "accounts")).FullName, out service);
		World.Register(url, "kuser", "kpass1"); World.UseAccounts(nm, url);
		peer = new World.Peer(Path.Combine(dir, "peer"), url);
		peer.LogIn("kuser", "kpass1");
		return peer;
	}

	[Fact]
	public void AJoinerListsTheLockedHostIsRefusedAWrongPasswordJoinsATeamMovesChatsAndIsVotedOut() {
		Host("Team Deathmatch", "secret");
		Assert.True(Network.isServer);
		Assert.Equal("trainingGrounds_it1", Application.loadedLevelName);
		Click(HostInput.Drawn.First(d => d.Kind == "Button" && d.Text == ""));   // TEAM SELECT: the first team
		var peer = Joiner();
		// The server list row: name, map, mode, players and ping.
		int row = peer.Find("Label", " ms");
		foreach (var (n, text) in new[] { (4, "KTest"), (3, "Courtyard"), (2, "team DM"), (1, "1/10") }) Assert.Contains(peer.Out, l => l.StartsWith($"#{row - n} Label \"{text}\""));
		peer.Say("type #" + peer.Find("TextField", "\"10\""));   // the most players box cleared: no upper bound, the row stays
		peer.Find("Label", "KTest");
		peer.Say("click JOIN");
		peer.Say("type #" + peer.Find("PasswordField", "") + " wrong"); peer.Say("click Accept");
		peer.Find("Label", "InvalidPassword");
		peer.Say("click Accept"); peer.Say("click JOIN");
		peer.Say("type #" + peer.Find("PasswordField", "") + " secret"); peer.Say("click Accept");
		// The host lists the joiner once the account service sent his profile; a team asked for before that is dropped (open).
		Assert.True(World.Until(() => nm.playerList.Count == 2, 20));
		peer.Say("click #" + (peer.Find("Label", "TEAM SELECT", 20) + 2));   // the second team
		var joined = peer.All.ToList();
		Assert.True(World.Until(() => ((PlayerData)nm.playerList[1]).hasSpawned, 20));
		peer.Find("Label", "Health 100"); int spawned = peer.All.Count;   // the joiner shows its own spawn
		var joiner = (PlayerData)nm.playerList[1];
		Assert.Equal(("kuser", 1), (joiner.playerName, joiner.playerTeam));
		peer.Say("hold Tab 4"); peer.Find("Button", "[lazy]Guest7"); peer.Find("Button", "kuser");
		// A move of the joiner reaches the host.
		Vector3 at = joiner.playerObject.transform.position;
		peer.Say("hold W 1");
		Assert.True(World.Until(() => Vector3.Distance(at, joiner.playerObject.transform.position) > 3, 5));
		// Team chat stays in the other team; chat reaches everyone, both ways.
		peer.Say("key T"); peer.Say("type #" + peer.Find("TextField", "") + " team only"); peer.Say("key Return");
		peer.Find("Label", "kuser : team only");
		// Releasing Return opened the chat again.
		peer.Say("type #" + peer.Find("TextField", "") + " hello host"); peer.Say("key Return");
		Assert.True(World.Until(() => Shows("kuser : hello host"), 5));
		Assert.False(Shows("team only"));
		HostInput.PressKey(KeyCode.Return); World.Run(0.1f);
		HostInput.Type(HostInput.Drawn.ToList().FindIndex(d => d.Kind == "TextField"), "hello kuser"); World.Run(0.1f);
		HostInput.PressKey(KeyCode.Return); World.Run(0.1f);
		peer.Find("Label", "Guest7 : hello kuser");
		// The joiner asks to vote itself out; the host's own F2 doesn't close the vote the server holds for everyone,
		// its F1 then passes the vote, and no "Vote Failed" follows it.
		peer.Say("key Escape"); peer.Say("click VOTE KICK"); peer.Say("click #" + peer.Find("Button", "kuser"));
		Assert.True(World.Until(() => Shows("Kick kuser from game?"), 5));
		HostInput.PressKey(KeyCode.F2); World.Run(0.1f);
		Assert.True(nm.VOTE_VotePeriod > 0 && Shows("Kick kuser from game?"));
		HostInput.PressKey(KeyCode.F1);
		Assert.True(World.Until(() => nm.playerList.Count == 1 && Shows("kuser has been KICKED"), 5));
		peer.Find("Label", "Disconnected from server!");
		Assert.False(World.Until(() => Shows("Vote Failed"), 16));
		// Nothing threw on the joiner, but for the frames in which its first spawn may run before its own entry is bound (open).
		Assert.DoesNotContain(joined.Concat(peer.All.Skip(spawned)), l => l.Contains("Exception"));
	}

	[Fact]
	public void TeamSelectThenTheHostMovesItsOwnPlayerToTheOtherTeam() {
		Host("Team Deathmatch", "");
		Assert.True(Shows("TEAM SELECT"));
		Click(HostInput.Drawn.First(d => d.Kind == "Button" && d.Text == ""));
		World.Run(1);
		var me = nm.localPlayerDataEntry;
		Assert.Equal((0, 0), (me.playerTeam, me.playerScript.playerTeam));
		HostInput.PressKey(KeyCode.Escape); World.Run(0.1f);
		Click("CHANGE PLAYERS TEAM"); Click("[lazy]Guest7");
		Click(HostInput.Drawn.Last(d => d.Kind == "Button" && d.Text == ""));
		Click("RETURN TO GAME");
		World.Run(5.5f);
		Assert.True(Shows("press [Space] to respawn"));
		var log = new StringWriter(); var console = Console.Out; Console.SetOut(log);
		HostInput.PressKey(KeyCode.Space); World.Run(1);
		Console.SetOut(console);
		Assert.Equal((1, 1, 100f), (me.playerTeam, me.playerScript.playerTeam, me.playerScript.playerHealth));
		Assert.Equal(new[] { 0, 1 }, g.SCOREManagement_Script.GAME_teamsNumPlayers.Take(2));
		// The new armour replaced the old one, with one weapon system and one camera, and nothing threw.
		Assert.Equal((1, 1), (me.playerObject.GetComponentsInChildren<weaponCore>().Length, UnityEngine.Host.AllGameObjects().Count(o => o.name == "CameraHelper")));
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
