using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Issue 13: the bike and tank of a hosted map, driven through the game's own player and server scripts.
public class VehicleTests
{
	static PlayerScript_main me;
	static _NetworkServerEvents_Script server;

	// Logs in as a guest and hosts on a free port as LAUNCH does (NET_startServer); waits for the map and the host's player.
	static void Host_Match() {
		World.Fresh();
		Host.LoadLevel(0);
		World.Run(1.5f);
		var g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); nm.NET_ServerConnectionPort = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		g.currentGameMode = 0; g.GAME_HostedMap = 0;   // deathmatch on Courtyard, whatever options other runs saved
		nm.NET_startServer();
		World.Run(1.5f);
		server = g.SERVERManagement_Script;
		me = server.myPlayerScript;
		Assert.NotNull(me);
	}

	// Another player, instantiated as the spawn does for a newcomer (owned by the host here: one engine per process).
	static PlayerScript_main Other(Vector3 pos) {
		var spawn = GameObject.Find("_GlobalGameSetup").GetComponent<_Network_playerSpawn>();
		var go = (GameObject)Network.Instantiate(spawn.playerPrefab, pos, Quaternion.identity, 0);
		World.Run(0.5f);
		return go.GetComponent<PlayerScript_main>();
	}

	static T Vehicle<T>(string name) where T : Vehicle => GameObject.Find(name).GetComponent<T>();

	static void Press(KeyCode key) { HostInput.PressKey(key); World.Run(0.1f); }

	[Fact]
	public void PlayerBoardsTheBikeDrivesItWithTheMovementKeysAndExits() {
		Host_Match();
		try {
		var bike = Vehicle<Script_veh_bike>("veh_Bike");
		me.transform.position = bike.transform.Find("DriverSeat").position + bike.transform.right;   // beside the bike, in its seat's trigger
		World.Run(0.2f);
		Press(PlayerConfiguration.KeyUSE);
		Assert.Equal(1, me.playerInVehicle_seat);
		Assert.True(bike.hasDriver);
		Assert.Same(me, bike.veh_PassengersScripts[0]);
		Vector3 start = bike.transform.position;
		HostInput.Hold(KeyCode.W, 1.5f); HostInput.Hold(KeyCode.D, 1.2f);
		World.Run(1.1f);
		Assert.True(Vector3.Distance(start, bike.transform.position) > 3);
		Assert.Equal(20f, bike.frontWheelTransfrom.GetComponent<WheelCollider>().steerAngle);
		Assert.InRange(bike.transform.eulerAngles.y, 5, 90);   // steered to the right
		World.Run(1);
		Press(PlayerConfiguration.KeyUSE);
		Assert.False(bike.hasDriver);
		World.Run(1.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.Null(me.transform.parent);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void HitsDestroyTheTankWhichEjectsItsRiderAndRespawns() {
		Host_Match();
		try {
		var tank = Vehicle<Script_veh_tank>("veh_Tank");
		server.client_VehicleEntranceRequest(me.networkView.viewID, tank.networkView.viewID, 0);
		World.Run(0.2f);
		Assert.Equal(1, me.playerInVehicle_seat);
		float before = tank.veh_Health;
		server.client_requestVehicleHit(me.networkView.viewID, 0, tank.networkView.viewID);
		World.Run(0.1f);
		Assert.True(tank.veh_Health < before);
		while (tank.veh_Health >= 0) server.client_requestVehicleHit(me.networkView.viewID, 0, tank.networkView.viewID);
		World.Run(0.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.False(tank.renderer.enabled);
		World.Run(11);
		Assert.Equal(1000f, tank.veh_Health);
		Assert.True(tank.renderer.enabled);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void AnotherPlayerHijacksTheTankAndKicksItsDriverOut() {
		Host_Match();
		try {
		var tank = Vehicle<Script_veh_tank>("veh_Tank");
		server.client_VehicleEntranceRequest(me.networkView.viewID, tank.networkView.viewID, 0);
		var other = Other(tank.transform.position + new Vector3(3, 0, 0));
		server.client_VehicleHijackRequest(other.networkView.viewID, tank.networkView.viewID, 0);
		World.Run(0.1f);
		Assert.Equal(5, other.playerInVehicle_seat);
		World.Run(1.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.Null(tank.veh_PassengersScripts[0]);
		World.Run(0.5f);
		Assert.Equal(0, other.playerInVehicle_seat);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void TheBikeRunsAPlayerOverAndHurtsHim() {
		Host_Match();
		try {
		var bike = Vehicle<Script_veh_bike>("veh_Bike");
		server.client_VehicleEntranceRequest(me.networkView.viewID, bike.networkView.viewID, 0);
		var other = Other(bike.transform.position + new Vector3(0, 0, 12));
		other.transform.position = bike.transform.position + new Vector3(0, 0, 12);   // the spawn put him on a spawn spot
		float health = other.playerHealth;
		HostInput.Hold(KeyCode.W, 2); World.Run(2);   // he walks too (his keys are the host's here), into the bike
		Assert.True(other.playerHealth < health);
		} finally { Network.Disconnect(); }
	}
}
