using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Co-op survival (issue 12) on EXT_Fields: what START SURVIVAL calls, with a guest login as PLAY AS GUEST does.
public class SurvivalTests
{
	static _globalGameSetup g;

	static PlayerScript_main StartSurvival() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); nm.NET_ServerConnectionPort = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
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
}
