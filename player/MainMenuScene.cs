// Scene 1 "MainMenu" and the assets it reaches: the _GlobalGameSetup prefab (all managers on one object) and the
// menu backdrop; what Unity's editor would have saved, with blank art.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// Where the game's outside services are: the account service stand-in and the direct-connect default.
	static readonly string AccountServer = Environment.GetEnvironmentVariable("ACCOUNT_SERVER") ?? "http://127.0.0.1:8087/";
	const string DirectConnectIP = "127.0.0.1";

	static GameObject globalSetup;
	internal static GameObject GlobalSetupPrefab => globalSetup ??= MakeGlobalSetup();

	static void MainMenu() {
		LayerMask.SetLayerName(21, "GUIonly");   // the preview avatar's layer (setLayer_all(21)), which the menu camera renders
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		// Fetched once by _globalGameSetup.Awake, so it is made once and then outlives every load (and GAME_gotoMAINMENU).
		if (GameObject.Find("SubSytemsManager") == null) SubSystems();
		var logo = new GameObject("BE_logo", typeof(MeshRenderer), typeof(BE_logo));
		logo.renderer.sharedMaterial = Mat();
		foreach (var n in new[] { "particles", "lensflare", "flare" }) Child(logo, n);
		Child(logo, "text").AddComponent<TextMesh>();
		new GameObject("_loadSingleInstance").AddComponent<_loadSingleInstance>().MasterGameObject = GlobalSetupPrefab;
	}

	// The music and screenshot keeper; its SurviveLoading carries it over from the start scene.
	static void SubSystems() =>
		Music(new GameObject("SubSytemsManager", typeof(AudioSource), typeof(MusicManagementScript), typeof(SurviveLoading), typeof(ScreenShot))).tag = "GameController";

	static GameObject MakeGlobalSetup() => Host.MakePrefab("_GlobalGameSetup", go => {
		go.tag = "GameController";
		go.AddComponent<NetworkView>(); go.AddComponent<AudioSource>();
		var g = go.AddComponent<_globalGameSetup>();
		var nm = go.AddComponent<_NetworkManagement>();
		var score = go.AddComponent<_Network_scoreList>();
		go.AddComponent<_Network_playerSpawn>().playerPrefab = PlayerPrefab;
		var msg = go.AddComponent<_NetworkMessagesScript>();
		go.AddComponent<dat_playerData>();
		var pickups = go.AddComponent<pickupsManager>();
		Pickups(pickups); Equipment(pickups); SupportObjects(pickups);
		go.AddComponent<gamemodes_manager>(); go.AddComponent<_NetworkServerEvents_Script>();
		// Inspector references no code assigns.
		g.WEAPONManagement_Script = go.AddComponent<weapons_manager>();
		g.ENCRYPTIONScript = go.AddComponent<MD5Encrypt>();
		g.VFXManagementScript = go.AddComponent<VFX_Manager>();
		g.OBJECTSManagerScript = go.AddComponent<GameObjectDatabase>();
		g.OBJECTSManagerScript.ArmorRagdolls = new[] { Ragdoll("ragdoll_armor"), Ragdoll("ragdoll_armor_t1") };
		g.VFXManagementScript.char_BloodSplash = Fx("bloodSplash");
		score.GAMEManagement_Script = g; score.NETManagement_Script = nm; score.netMsgsScript = msg;
		nm.chatScript = msg;
		g.weaponSystemPrefab = WeaponSystemPrefab;
		g.menuScenePREFAB = Host.MakePrefab("menuScene", m => Child(m, "sniperRifle"));   // the rifle the preview avatar holds
		// By ability (camo, aegis, flash, impulse), then the same for team 1 of team games.
		pickups.abilityArmors = new[] { "camo", "aegis", "flash", "impulse", "camo_t1", "aegis_t1", "flash_t1", "impulse_t1" }.Select(n => Armour("armor_" + n)).ToArray();
		g.GUIstyle_Main = new GUIStyle(); g.GUIstyle_Sub = new GUIStyle(); g.GUIstyle_Empty = new GUIStyle();
		msg.GUIstyle_gameMessages = new GUIStyle(); score.GUIstyle_scoreList = new GUIStyle();
		// Textures whose width/height the menus read (sizes are placeholders of a plausible shape).
		g.tex_infobg = new Texture2D(512, 256); g.tex_CharLogoPrev = new Texture2D(512, 256); g.bttnThumb_nxt = new Texture2D(64, 256);
		g.prompt_tex_bg = new Texture2D(1024, 512); g.tex_statsbg = new Texture2D(1024, 256); g.tex_CharOptBox = new Texture2D(512, 1024);
		g.tex_moduleBox = new Texture2D(256, 128); g.BANNERtip = new Texture2D(512, 64);
		g.BANNERbackground = new Texture2D(512, 128); Blank(g); Blank(msg); Blank(score); Blank(pickups);
		g.uiSfx_bttnOver = AudioClip.Create("uiSfx_bttnOver", 0.1f); g.uiSfx_bttnClick = AudioClip.Create("uiSfx_bttnClick", 0.1f);
		g.uiSfx_bttnOpen = AudioClip.Create("uiSfx_bttnOpen", 0.2f); g.uiSfx_bttnNotif = AudioClip.Create("uiSfx_bttnNotif", 0.5f);
		g.uiSfx_bttnError = AudioClip.Create("uiSfx_bttnError", 0.3f);
		// Team colours are pairs (primary, secondary) per team; players pick among 30 colours.
		g.GAME_teamColorArr = new[] { new Color(0.5f, 0, 0), Color.red, new Color(0, 0, 0.5f), Color.blue };
		for (int i = 0; i < g.GAME_playerColorArr.Length; i++) g.GAME_playerColorArr[i] = new Color(i % 3 / 2f, i / 3 % 3 / 2f, i / 9 % 4 / 3f);
		// The accessories by index: worn on the head, from the air tanks on (back mounts, wings) on spine3 (accessType 1).
		for (int i = 0; i < pickups.GAME_AccessoryNames.Length; i++) {
			int type = i < 22 ? 0 : 1;
			g.GAME_MDLplayerAccessoryArr[i] = Host.MakePrefab("acc_" + pickups.GAME_AccessoryNames[i], a => {
				var m = a.AddComponent<accessoryManager>(); m.helperGameObjects = new GameObject[0]; m.accessType = type;
				a.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Custom/Bump"));
			});
		}
		g.NET_DirectConnectIP = DirectConnectIP;
		// The account URLs point at the stand-in, each keeping its page name and query.
		foreach (var f in typeof(_NetworkManagement).GetFields())
			if (f.FieldType == typeof(string) && f.Name.EndsWith("URL")) { var url = (string)f.GetValue(nm); f.SetValue(nm, AccountServer.TrimEnd('/') + url.Substring(url.LastIndexOf('/'))); }
	});

	static Material Mat() => new Material(Shader.Find("Diffuse"));
}
