using System.Net;
using System.Net.Sockets;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;

// Issues 8 and 14: the flamethrower's stream burns through OnParticleCollision; tracers leave bullet holes on the map's walls.
public class WeaponEffectsTests
{
	static _globalGameSetup g;
	static _NetworkServerEvents_Script server;

	static PlayerScript_main Launch(int startWeapon) { var me = World.Hosted(0, startWeapon); g = World.Game; server = g.SERVERManagement_Script; return me; }
	static void Put(PlayerScript_main p, Vector3 at) { p.transform.position = at; p.rigidbody.velocity = Vector3.zero; }

	// Holds the cursor on a point of the world (the camera settling) and then the trigger for the given time.
	static void FireAt(Vector3 target, float seconds) {
		for (float t = 0; t < 0.5f + seconds; t += 0.02f) {
			Vector3 s = Camera.main.WorldToScreenPoint(target);
			PlayerConfiguration.GAME_CursorPositionX = s.x; PlayerConfiguration.GAME_CursorPositionY = s.y;
			if (t >= 0.5f) HostInput.Hold(KeyCode.Mouse0, 0.04f);
			World.Run(0.02f);
		}
	}

	[Fact]
	public void TheFlamethrowerSetsTheOtherPlayerOnFireAndHurtsHim() {
		var me = Launch(6);
		try {
			// A guest who joined (player 1), announced to the server as a joining guest does.
			var go = (GameObject)Network.Instantiate(g.GetComponent<_Network_playerSpawn>().playerPrefab, Vector3.zero, Quaternion.identity, 0);
			var id = new NetworkViewID(1, 900); Network.Register(go.networkView, id);
			server.myPlayerScript = me;
			g.NETManagement_Script.sendInitialClientDataToServer(id, "Bob", "lazy", "");
			var bob = go.GetComponent<PlayerScript_main>();
			World.Run(1);
			Put(me, new Vector3(20, 1, 5)); Put(bob, new Vector3(20, 1, 25)); World.Run(0.5f);
			int clip = me.weaponSysScript.weapArray[6].inclipAmmo;
			FireAt(bob.transform.position, 0.5f);
			Assert.True(me.weaponSysScript.weapArray[6].inclipAmmo < clip);
			Assert.Equal(100, bob.playerHealth);   // 20 m off: out of the flames' reach
			Put(bob, new Vector3(20, 1, 11)); World.Run(0.1f);
			FireAt(bob.transform.position, 0.5f);
			Assert.True(bob.fireBurnTime > 0 && bob.playerHealth < 100);
			Assert.Equal(100, me.playerHealth);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void AShotAtAWallLeavesABulletHole() {
		var me = Launch(2);
		try {
			var decals = (DS_Decals)Object.FindObjectOfType(typeof(DS_Decals));
			Assert.Empty(decals.vertices);
			Put(me, new Vector3(0, 1, -25)); World.Run(0.5f);
			FireAt(new Vector3(-30, 2, -25), 0.1f);
			World.Run(0.3f);
			Assert.NotEmpty(decals.vertices);
			Assert.Contains(Host.AllGameObjects(), o => o.name == "dustKick(Clone)");
		} finally { Network.Disconnect(); }
	}
}
