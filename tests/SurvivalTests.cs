using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Co-op survival on EXT_Fields: what START SURVIVAL calls, with a guest login as PLAY AS GUEST does, and through the menus after a free login.
public class SurvivalTests
{
	static _globalGameSetup g;

	static PlayerScript_main StartSurvival() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		nm.NET_ServerConnectionPort = World.FreePort();
		nm.NET_startExtraction();
		World.Run(1f);
		g.EXTScript.CAMmanager.StopIntroduction();   // what the jump key does during the intro
		World.Run(1f);
		return g.SERVERManagement_Script.myPlayerScript;
	}
	static ai_ExtBoT[] Bots() => Object.FindObjectsOfType(typeof(ai_ExtBoT)).Cast<ai_ExtBoT>().ToArray();

	[Fact]
	public void AWaveOfBotsHuntsThePlayerAndDiesIntoLoot() {
		var me = StartSurvival();
		try {
			Assert.Equal("EXT_Fields", Application.loadedLevelName);
			World.Run(12);   // the 10 s intermission
			var ext = g.EXTScript;
			Assert.Equal(1, ext.ext_CurrentWave);
			Assert.Equal(2, Bots().Length);   // the alive cap of the first wave
			HostInput.Hold(PlayerConfiguration.KeyPRI, 0.5f); World.Run(0.6f);   // shots into the field leave bullet holes (_MapSetup)
			Assert.NotEmpty(((DS_Decals)Object.FindObjectOfType(typeof(DS_Decals))).vertices);
			Vector3 start = Bots()[0].transform.position; var bot = Bots()[0];
			float hp = me.playerHealth;
			for (int i = 0; i < 40 && me.playerHealth == hp; i++) World.Run(0.5f);
			Assert.True(Vector3.Distance(start, bot.transform.position) > 5);   // walked in
			Assert.True(me.playerHealth < hp);   // and shot the player
			int left = ext.ext_crrntWave_remainingAI;
			while (bot != null && bot.playerHealth > 0) { bot.ai_client_request_Hit(me.networkView.viewID, -1); World.Run(0.1f); }
			World.Run(0.1f);
			Assert.True(bot == null);
			Assert.Equal(left - 1, ext.ext_crrntWave_remainingAI);
			Assert.NotEmpty(Object.FindObjectsOfType(typeof(WeaponPickupScript)));   // its rifle dropped
			for (int i = 0; i < 20 && Bots().Any(b => !b.collider.enabled); i++) World.Run(0.25f);   // its replacement is up
			foreach (var b in Bots()) while (b.playerHealth > 0) b.ai_client_request_Hit(me.networkView.viewID, -1);   // every bot alive, with more of the wave to come
			World.Run(0.5f);
			Assert.Equal((1, 0), (ext.ext_CurrentWave, ext.ext_intermission_time));   // the wave goes on: no intermission yet
			Assert.Contains(Bots(), b => b.playerHealth > 0);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void AnExtractorEjectsACanisterThatScoresAtTheCheckpoint() {
		var me = StartSurvival();
		try {
			var x = (ExtExtractorScript)Object.FindObjectOfType(typeof(ExtExtractorScript));
			x.Node_resourcesMined = 69;   // the last of its 70 mining cycles
			for (int i = 0; i < 50 && Object.FindObjectOfType(typeof(ext_CanisterScript)) == null; i++) World.Run(0.2f);
			var can = (ext_CanisterScript)Object.FindObjectOfType(typeof(ext_CanisterScript));
			Assert.NotNull(can);
			can.attemptPickup(me.networkView.viewID);
			World.Run(0.2f);
			Assert.True(me.playerHasCanister);
			int pts = g.NETManagement_Script.playerList.Cast<PlayerData>().First().playerPoints;
			me.transform.position = GameObject.Find("Checkpoint").transform.position; me.rigidbody.position = me.transform.position;
			World.Run(0.3f);
			Assert.False(me.playerHasCanister);
			Assert.Equal(pts + 50, g.NETManagement_Script.playerList.Cast<PlayerData>().First().playerPoints);
		} finally { Network.Disconnect(); }
	}

	// A registered account is free (the service refuses every serial): it logs in, clicks START SURVIVAL and lets the waves pass.
	[Fact]
	public void AFreeAccountStopsAfterTheFourthOfGrowingWaves() {
		string dir = Directory.CreateTempSubdirectory("survival").FullName; var console = Console.Out;
		string url = World.Accounts(dir, out var service);
		try {
			g = World.LogIn(url, "survivor", "START SURVIVAL");
			Assert.Equal("free", g.NETManagement_Script.playerTag);
			Click("START SURVIVAL"); Click("Accept");   // the firewall notice, then the match
			World.Run(1f);
			HostInput.PressKey(PlayerConfiguration.KeyJUMP); World.Run(1f);   // skips the intro
			Assert.Equal("EXT_Fields", Application.loadedLevelName);
			var ext = g.EXTScript; var total = new Dictionary<int, int>(); var me = g.SERVERManagement_Script.myPlayerScript;
			// The player shoots down one hunting bot at a time through the game's hit path; each wave's size is noted every frame.
			// Frames and physics steps of 0.06 s: the same two minutes of play with a third of the stand-in's collision work.
			Time.fixedDeltaTime = 0.06f;
			var log = new StringWriter(); Console.SetOut(log);
			for (int i = 0; i < 2000 && ext != null; i++) {
				Host.Step(0.06f);
				if (ext != null && ext.ext_CurrentWave > 0) total[ext.ext_CurrentWave] = ext.ext_crrntWave_totalAI;
				var b = i % 5 == 0 ? Bots().FirstOrDefault(x => x.collider.enabled && x.MOVEScript.currentTarget != null && x.playerHealth > 0) : null;   // its brain started
				while (b != null && b.playerHealth > 0) b.ai_client_request_Hit(me.networkView.viewID, -1);
			}
			Console.SetOut(console);
			Assert.DoesNotContain("Exception", log.ToString());   // nothing threw on the way, the bots' brains included
			Assert.True(ext == null);   // the match ended and its objects were cleared for the lobby
			Assert.Equal(new[] { 1, 2, 3, 4 }, total.Keys.OrderBy(k => k));   // no fifth wave
			Assert.True(total[2] > total[1]);
			Assert.Equal(g.GameMenu_EndGame, g.currentGameMenu);
			Assert.Contains(HostInput.Drawn, d => d.Text.StartsWith("Support the creators"));
		} finally { Console.SetOut(console); Network.Disconnect(); service.Kill(); service.WaitForExit(); Directory.Delete(dir, true); }
	}
	// A second player process logs in, joins from JOIN A GAME and skips its intro with [Space]; the first bot it lists is
	// where the host has that bot, and moves with it.
	[Fact]
	public void AJoinedPlayerSeesTheHostsBotsMove() {
		string dir = Directory.CreateTempSubdirectory("survival").FullName, master = Environment.GetEnvironmentVariable("UNITY_MASTERSERVER_DIR");
		Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", Path.Combine(dir, "master"));
		string url = World.Accounts(dir, out var service); World.Peer peer = null;
		Vector3 At(string l) { var v = l.Split(" = ")[1].Trim('(', ')').Split(", ").Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
		try {
			World.Register(url, "kuser", "kpass1");
			g = World.LogIn(url, "survhost", "START SURVIVAL");
			Click("START SURVIVAL"); Click("Accept");
			World.Run(1f); HostInput.PressKey(PlayerConfiguration.KeyJUMP); World.Run(1f);
			peer = new World.Peer(Path.Combine(dir, "peer"), url);
			peer.LogIn("kuser", "kpass1");
			peer.Find("", " ms\"", 30); peer.Say("click JOIN");
			peer.Find("", "[Space] to skip", 30); peer.Say("key Space");
			Assert.True(World.Until(() => g.NETManagement_Script.playerList.Count == 2, 20));
			// The first bot the peer lists comes to where the host has that bot, and follows it as it walks.
			Vector3 seen = default;
			bool Near() => peer.Ask("show ai_ExtBoT(Clone) NetworkView viewID", 2, "ai_ExtBoT") is string id && Bots().FirstOrDefault(b => id.EndsWith(" = " + b.networkView.viewID)) is ai_ExtBoT bot
				&& peer.Ask("show ai_ExtBoT(Clone) Transform position", 2, "position = ") is string at && Vector3.Distance(seen = At(at), bot.transform.position) < 3;
			Assert.True(World.Until(Near, 30));
			var first = seen; World.Until(() => false, 2);
			Assert.True(World.Until(Near, 10));
			Assert.True(Vector3.Distance(first, seen) > 1);
			Assert.DoesNotContain(peer.All, l => l.Contains("Exception"));
		} finally {
			Network.Disconnect(); peer?.Dispose();
			service.Kill(); service.WaitForExit(); Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", master); Directory.Delete(dir, true);
		}
	}
	// The player stands at arm's length of a hunting bot (its rule: under 4 units and in sight), then 14 units off:
	// the bot strikes with its melee, then throws its equipment at him, which goes off and hurts him.
	[Fact]
	public void ABotMeleesAPlayerAtArmsLengthAndThrowsItsEquipmentAtHim() {
		var me = StartSurvival();
		try {
			World.Run(12);
			var bot = Bots().First(b => b.char_EQUIPMENTType != 3);   // a frag or an acid stick (an EMP hurts nobody)
			for (int i = 0; i < 100 && bot.MOVEScript.currentTarget == null; i++) World.Run(0.1f);
			float melee = 0, blast = 0; equipmentObject thrown = null;
			for (int f = 0; f < 4000 && (thrown == null || thrown); f++) {   // the player is healed each frame; what one frame takes is noted
				var p = bot.transform.position + bot.transform.forward * (melee == 0 ? 2.5f : 14f); me.transform.position = p; me.rigidbody.position = p;
				me.playerHealth = 100; bool striking = Object.FindObjectOfType(typeof(MeleeShotScript)) != null, live = thrown;
				Host.Step(0.02f);
				float hurt = 100 - me.playerHealth;
				if (striking || Object.FindObjectOfType(typeof(MeleeShotScript)) != null) { if (melee == 0 && hurt > 12) melee = hurt; }
				else if (live) blast = Mathf.Max(blast, hurt);
				thrown ??= Object.FindObjectsOfType(typeof(equipmentObject)).Cast<equipmentObject>().FirstOrDefault(e => e.equipmentOwner == bot.gameObject);
			}
			Assert.Equal(g.WEAPONManagement_Script.weapArray[15].weapDamage, melee);   // the bot's melee strike (equipment 15) landed
			Assert.True(thrown is not null && !thrown);   // it threw its item, which went off
			Assert.True(blast > 24, "blast " + blast);   // more than two of its rifle shots (12): the blast reached the player
		} finally { Network.Disconnect(); }
	}
	static void Click(string text) => World.Click(text);
}
