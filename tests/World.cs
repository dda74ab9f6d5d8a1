using System.Net;
using System.Net.Sockets;
using UnityEngine;

// Starts each test from an empty world with the player's scenes, and runs frames of 1/50 s.
static class World
{
	static bool registered;

	public static void Fresh() {
		Host.Reset();
		Random.seed = 1;   // the engine seeds it from the clock: each test draws the same numbers, whatever ran before
		if(!registered) { Scenes.Register(); registered = true; }
	}

	public static void Run(float seconds) {
		for(float t = 0; t < seconds; t += 0.02f) Host.Step(0.02f);
	}

	public static _globalGameSetup Game;

	// A free loopback port for a server of the test's own.
	public static int FreePort() {
		var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		return port;
	}

	// Logs in as a guest (what PLAY AS GUEST does), hosts on a free port (what LAUNCH calls) with the host menu's
	// choices (saved options of other runs are read at start, so each is set) and waits for the spawn.
	public static PlayerScript_main Hosted(int mode = 0, int startWeapon = 2, int map = 0) {
		Fresh();
		Host.LoadLevel(0);
		Run(1.5f);
		Game = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = Game.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; Game.doLogin();
		nm.NET_ServerConnectionPort = FreePort();
		Game.currentGameMode = mode; Game.currentStartWeap = startWeapon; Game.currentSecondaryWeap = 0; Game.GAME_HostedMap = map;
		nm.NET_startServer();
		Run(1.5f);
		return Game.SERVERManagement_Script.myPlayerScript;
	}

	// A guest who joined: his player object, owned by another peer (player 1), announced to the server as a joining guest does.
	public static PlayerScript_main Joined(Vector3 pos) {
		var server = Game.SERVERManagement_Script;
		var me = server.myPlayerScript;
		var go = (GameObject)Network.Instantiate(Game.GetComponent<_Network_playerSpawn>().playerPrefab, pos, Quaternion.identity, 0);
		var id = new NetworkViewID(1, 900); Network.Register(go.networkView, id);
		server.myPlayerScript = me;
		Game.NETManagement_Script.sendInitialClientDataToServer(id, "Bob", "lazy", "");
		Run(1);
		return go.GetComponent<PlayerScript_main>();
	}
}
