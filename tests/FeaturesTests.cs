using System.IO;
using System.Linq;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;

// Map features, music, effects and the loose scripts, through the player's scenes and the game's own scripts.
public class FeaturesTests
{
	// The menu, then the Courtyard map (with its features), as the player reaches them.
	static void ToMap() {
		World.Fresh();
		Host.LoadLevel("MainMenu");
		World.Run(0.5f);
		Host.LoadLevel("trainingGrounds_it1");
		World.Run(0.2f);
	}

	// A guest hosts the Courtyard in deathmatch on a free port (what PLAY AS GUEST and LAUNCH do) and is spawned there.
	static PlayerScript_main Hosted() {
		var me = World.Hosted();
		for (int i = 0; i < 10 && me.transform.position.y > 1000; i++) World.Run(0.5f);   // until spawned on the map
		Assert.True(me.transform.position.y < 1000);
		return me;
	}

	// A networked body moved by physics.
	static GameObject Body(string name, Vector3 pos) {
		var go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<NetworkView>().viewID = Network.AllocateViewID();
		return go;
	}

	[Fact]
	public void MusicSwitchesBetweenMenuMapMatchEndAndLobby() {
		World.Fresh();
		Host.LoadLevel(0);
		World.Run(1.5f);
		var music = GameObject.Find("SubSytemsManager").GetComponent<MusicManagementScript>();
		var g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		Assert.Same(music.mainMenuMusic, music.audio.clip);
		Assert.True(music.audio.isPlaying);
		Host.LoadLevel("trainingGrounds_it1");
		World.Run(0.1f);
		Assert.False(music.audio.isPlaying);   // a map is silent until the match's last minute
		g.GAMEcurrentState = g.GameState_Playing; g.startingMatchTime = 300; g.MATCH_MatchTime = 61;
		World.Run(2.1f);
		Assert.Same(music.InGameMusic, music.audio.clip);
		Assert.True(music.audio.isPlaying);
		music.startLobbyMusic();   // what initLobbyMenu does first at a match's end
		Assert.Same(music.LobbyMusic, music.audio.clip);
		Assert.True(music.audio.isPlaying);
		Host.LoadLevel("MainMenu");   // back in the menu (SubSytemsManager survived): its music loops
		World.Run(0.1f);
		Assert.Same(music.mainMenuMusic, music.audio.clip);
		Assert.True(music.audio.isPlaying && music.audio.loop);
	}

	[Fact]
	public void GravLiftIsPaidWithPointsThenDeploysAndLaunchesThePlayerAndThePortalSendsHimOn() {
		var me = Hosted();
		try {
			var lift = Object.FindObjectOfType(typeof(GravLiftScript)) as GravLiftScript;
			var data = me.GAMEManagement_Script.NETManagement_Script.GetPlayerData(me.networkView.viewID);
			data.playerPoints = 250;
			me.transform.position = lift.transform.position + new Vector3(0, 1, 0);
			World.Run(0.2f);
			Assert.Contains("Pay [100]", lift.myGuiText);
			HostInput.PressKey(PlayerConfiguration.KeyUSE);
			World.Run(0.2f);
			Assert.Equal(150, data.playerPoints);   // the host pays once (clientRequestActivation), not also in WaitForKeyPress
			me.transform.position += new Vector3(0, 0, 8);
			World.Run(6);
			Assert.True(lift.liftZone.activeSelf);
			me.transform.position = lift.transform.position + new Vector3(0, 1, 0);
			World.Run(0.2f);
			Assert.True(me.transform.position.y > 3);
			var portal = Object.FindObjectOfType(typeof(Portal)) as Portal;
			World.Run(3);
			me.transform.position = portal.transform.position + new Vector3(0, 1, 0);
			World.Run(0.1f);
			Vector3 d = portal.transform.Find("OUT").position - me.transform.position;
			Assert.True(new Vector2(d.x, d.z).magnitude < 1);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void GlassBreaksAndTheCrateAndBarrierGoWhenThePlayerRunsIntoThem() {
		var me = Hosted();
		try {
			var glass = GameObject.Find("i_glass");
			foreach (var target in new[] { glass, GameObject.Find("c_crate"), GameObject.Find("c_barrierPane") }) {
				me.transform.position = target.transform.position + new Vector3(0, 0, 3);
				HostInput.Hold(KeyCode.W, 0.6f); World.Run(0.8f);   // W walks -z
				if (target == glass) Assert.True(!glass.renderer.enabled && !glass.collider.enabled && glass.audio.isPlaying && glass.transform.Find("brk_glass").gameObject.activeSelf);
			}
			Assert.Null(GameObject.Find("c_crate"));
			Assert.Null(GameObject.Find("barrier"));
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void ATracerHittingTheMapLeavesABulletHoleAndItsEffectEndsItself() {
		ToMap();
		var crate = GameObject.Find("c_crate");
		var tracer = Body("tracer_standard(Clone)", crate.transform.position + new Vector3(0, 0, -2));
		Scenes.TracerHits(tracer);
		tracer.rigidbody.velocity = new Vector3(0, 0, 40);
		World.Run(0.2f);
		var decals = Object.FindObjectOfType(typeof(DS_Decals)) as DS_Decals;
		Assert.NotEmpty(decals.vertices);
		Assert.Contains(Host.AllGameObjects(), o => o.name == "dustKick(Clone)");
		World.Run(3);
		Assert.DoesNotContain(Host.AllGameObjects(), o => o.name == "dustKick(Clone)");
	}

	[Fact]
	public void EveryEffectEndsItselfAndTheExplosionBlastsTheSurfaceBelow() {
		ToMap();
		var cam = Camera.mainCamera.transform.position;
		var map = Host.AllGameObjects().ToList();   // the map's own copies (pickups, blips, decals) stay
		foreach (var name in Scenes.EffectNames)   // the explosion apart, so its ground ray meets the concrete
			Object.Instantiate(Scenes.Fx(name), name == "explosion" ? new Vector3(-20, 0, 16) : new Vector3(20, 0, -15), Quaternion.identity);
		World.Run(0.3f);
		Assert.Contains(Host.AllGameObjects(), o => o.name == "surfaceBlast_concrete(Clone)");
		// What their owners do: a rocket stops its trail's emission (VFX_Manager), a trail's renderer is switched off.
		foreach (var o in Host.AllGameObjects().ToList()) {
			if (o.name == "particles(Clone)") GameObject.Find("_GlobalGameSetup").GetComponent<VFX_Manager>().CompoundEmit(o.particleSystem, false);
			if (o.name == "trail(Clone)") o.renderer.enabled = false;
		}
		Assert.NotEqual(cam, Camera.mainCamera.transform.position);   // shaken
		World.Run(8);
		var left = Host.AllGameObjects().Where(o => o.name.EndsWith("(Clone)") && !map.Contains(o)).Select(o => o.name).ToList();
		Assert.Empty(left);
	}

	[Fact]
	public void LoadASceneLoadsItsSceneAndGenerateMapSavesItsImage() {
		World.Fresh();
		Host.LoadLevel("MainMenu");
		World.Run(0.2f);
		var loader = new GameObject("loader").AddComponent<LoadAScene>();
		loader.sceneToLoad = "Archive";
		loader.gameObject.AddComponent<SecuredWebApp>();   // outside a web player it returns at once
		World.Run(0.1f);
		Assert.Equal("Archive", Application.loadedLevelName);
		string dir = Directory.GetCurrentDirectory(), tmp = Directory.CreateTempSubdirectory().FullName;
		Directory.SetCurrentDirectory(tmp);
		try {
			new GameObject("mapCam").AddComponent<generateMap>();
			World.Run(0.1f);
			Assert.True(File.Exists(Path.Combine(tmp, "Screenshot.png")));
		} finally { Directory.SetCurrentDirectory(dir); Directory.Delete(tmp, true); }
	}
}
