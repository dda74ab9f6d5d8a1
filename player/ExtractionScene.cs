// Scene "EXT_Fields" (co-op survival) and the assets its scripts reach: the wave manager with the bot prefabs,
// spawn spots, nodes, extractors, the checkpoint, the camera and aircraft paths; what Unity's editor would have saved,
// with blank placeholder art.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Casts see everything but Ignore Raycast (triggers sit there) and the shot layers 10 and 11.
	const int SolidLayers = ~((1 << 2) | (1 << 10) | (1 << 11));
	/// <summary>
	/// The bot prefab, built on first use and shared by every enemy type slot.
	/// </summary>
	static GameObject extBot;

	static void ExtFields() {
		var setup = GameObject.Find("_GlobalGameSetup");
		// Without an object named _GlobalGameSetup its managers are left as they are.
		if (setup != null) ExtAssets(setup);
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener), typeof(ExtCameraManager));
		cam.tag = "MainCamera"; cam.transform.position = new Vector3(0, 40, -60);
		MapSetup();
		Block("d_Terrain", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		for (int i = 0; i < 4; i++) {   // walls round the field
			float a = i * 90f;
			// Rotating (0, 5, 200) by 0, 90, 180 and 270 degrees puts a wall on each edge of the
			// 400-wide terrain: z = 200, x = 200, z = -200, x = -200. Each wall is turned by the
			// same angle, so its 400-long side runs along its edge.
			Block("c_wall", Quaternion.Euler(0, a, 0) * new Vector3(0, 5, 200), new Vector3(400, 10, 1)).transform.eulerAngles = new Vector3(0, a, 0);
		}
		// Player spots SpawnSpot0..3 at x = -10, -4, 2, 8.
		for (int i = 0; i < 4; i++) ExtMark("SpawnSpot" + i, new Vector3(-10 + i * 6, 1, -20));
		foreach (var p in new[] { new Vector3(-60, 1, 60), new Vector3(60, 1, 60), new Vector3(0, 1, 90) }) ExtMark("ai_SpawnSpot", p);
		// Six nodes at z 30, x from -50 to 50 in steps of 20.
		for (int i = 0; i < 6; i++) { var n = ExtMark("node", new Vector3(-50 + i * 20, 1, 30)); n.AddComponent<MeshRenderer>().sharedMaterial = Mat(); }
		// Two extractors that mine and eject canisters, and the aircraft's landing pad as checkpoint.
		ExtExtractor("Extractor_A", new Vector3(-30, 0, 10)); ExtExtractor("Extractor_B", new Vector3(30, 0, 10));
		var cp = new GameObject("Checkpoint", typeof(BoxCollider), typeof(ExtCheckPointScript));
		// Layer 2 is left out of SolidLayers, so the bots' casts pass through this trigger.
		cp.transform.position = new Vector3(0, 1, -40); cp.layer = 2;
		var cpCol = (BoxCollider)cp.collider; cpCol.isTrigger = true; cpCol.size = new Vector3(8, 4, 8);
		// Both fields point at the checkpoint's own transform.
		var cps = cp.GetComponent<ExtCheckPointScript>(); cps.myTrans = cps.triggerZone = cp.transform; cps.myGUIColor = Color.green;
		// Each path object is named "path_" plus the name, while pathName holds the bare name.
		ExtPath("intro_1", new Vector3(-80, 50, -60), new Vector3(-30, 30, 0), new Vector3(30, 30, 0));
		ExtPath("intro_2", new Vector3(40, 40, -20), new Vector3(0, 25, -40), new Vector3(0, 40, -60));
		ExtPath("takeOff", new Vector3(0, 6, -40), new Vector3(0, 12, -40));
		ExtPath("takeOff_2", new Vector3(0, 30, 20), new Vector3(0, 80, 300));
		var craft = new GameObject("ext_airCraft", typeof(MeshRenderer), typeof(ext_airCraft));
		craft.transform.position = new Vector3(0, 3, -40); craft.renderer.sharedMaterial = Mat();
		// The wave manager: ExtractionGameManager and ai_ManagementScript share one NetworkView.
		var mgr = new GameObject("_ExtractionManager", typeof(NetworkView), typeof(ExtractionGameManager), typeof(ai_ManagementScript));
		var ext = mgr.GetComponent<ExtractionGameManager>(); var ai = mgr.GetComponent<ai_ManagementScript>();
		ext.AI_ManagementScript = ai; ext.thisNetView = mgr.networkView; ext.HUDtex_scorePrevSolo = new Texture2D(256, 64);
		// Paths, sight and tracers all test against the same mask.
		ai.pathObstacles = ai.sightObstacles = ai.ai_tracerTargets = SolidLayers;
		// ??= builds the bot once; every slot gets the same prefab.
		for (int i = 0; i < ai.ai_enemyTypes.Length; i++) ai.ai_enemyTypes[i] = extBot ??= MakeExtBot();
	}

	// Values the survival scripts read from the managers of _GlobalGameSetup; ones already given are kept.
	static void ExtAssets(GameObject setup) {
		var wm = setup.GetComponent<weapons_manager>(); var pm = setup.GetComponent<pickupsManager>();
		var db = setup.GetComponent<GameObjectDatabase>(); var vfx = setup.GetComponent<VFX_Manager>(); var g = setup.GetComponent<_globalGameSetup>();
		g.tex_pixelWhite ??= new Texture2D(1, 1);
		wm.standardBulletPREF ??= ExtTracer("standardBullet"); wm.sniperBulletPREF ??= ExtTracer("sniperBullet"); wm.rifleBulletPREF ??= ExtTracer("rifleBullet");
		wm.MagnumModel ??= ExtWeapModel("MagnumModel"); wm.SmgModel ??= ExtWeapModel("SmgModel"); wm.ArifleModel ??= ExtWeapModel("ArifleModel");
		wm.SniperModel ??= ExtWeapModel("SniperModel"); wm.ShotgunModel ??= ExtWeapModel("ShotgunModel"); wm.CRModel ??= ExtWeapModel("CRModel");
		wm.ChemGunStreamObject ??= Host.MakePrefab("ChemGunStream", go => FlameStream(go));
		// The melee shot is a solid sphere with a kinematic body. Its collision script must be
		// added before ExtEffects, which looks it up to fill in the hit effects.
		wm.MeleeProjectile ??= Host.MakePrefab("MeleeShot", go => {
			go.AddComponent<SphereCollider>().isTrigger = false; go.AddComponent<Rigidbody>().isKinematic = true;
			go.AddComponent<MeleeShotScript>().bulletCollisionsScript = go.AddComponent<proj_bulletCollisionEffects>(); ExtEffects(go);
		});
		wm.ext_CanisterVisObj ??= Host.MakePrefab("canisterModel", go => go.AddComponent<MeshRenderer>().sharedMaterial = Mat());
		wm.MeleeShotSfx ??= AudioClip.Create("meleeShot", 0.3f);
		vfx.char_BloodSplash ??= Fx("bloodSplash");
		db.ext_ResourceCanister ??= Host.MakePrefab("ext_ResourceCanister", go => {
			go.AddComponent<NetworkView>(); go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 1);
			go.AddComponent<ext_CanisterScript>().myTrans = go.transform;
			// The pickup range is a trigger sphere of radius 3 on layer 2, out of the bots' casts.
			var grab = Child(go, "grabZone"); grab.layer = 2; var t = grab.AddComponent<SphereCollider>(); t.isTrigger = true; t.radius = 3;
		});
		db.ai_ObjectAvoidanceZone ??= Host.MakePrefab("ai_ObjectAvoidanceZone", go => { go.layer = 28; var s = go.AddComponent<SphereCollider>(); s.isTrigger = true; s.radius = 6; });
		// Only slot 1 is filled, and only when empty.
		if (db.ArmorRagdolls[1] == null) db.ArmorRagdolls[1] = Host.MakePrefab("ragdoll_bot", go => {
			go.AddComponent<ragdoll_Script>();
			Child(go, "Renderer").AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(), Mat(), Mat() };
			foreach (var n in new[] { "godFather", "spine1", "R_ankle", "L_ankle" }) { var b = Child(go, n); b.AddComponent<Rigidbody>(); b.AddComponent<SphereCollider>().radius = 0.3f; }
		});
		pm.pickupPrefab ??= Host.MakePrefab("weaponPickup", go => { go.AddComponent<NetworkView>(); go.AddComponent<BoxCollider>().isTrigger = true; go.AddComponent<WeaponPickupScript>(); });
		pm.healthPickup ??= ExtPickup("healthPickup"); pm.colorPickup ??= ExtPickup("colorPickup"); pm.emblemPickup ??= ExtPickup("emblemPickup"); pm.accessoryPickup ??= ExtPickup("accessoryPickup");
		// The equipment a bot throws (frag, acid stick, EMP): the table was built in Start, so its empty slots are filled.
		Type[] kinds = { typeof(FragShotScript), null, typeof(StickyScript), typeof(EmpScript) };
		for (int i = 0; i < kinds.Length; i++) {
			if (kinds[i] == null) continue;
			var k = kinds[i];
			// The name comes from the type: "FragShotScript" loses "Script" and then "Shot" to
			// give "Frag"; StickyScript gives "Sticky" and EmpScript "Emp".
			pm.equipmentPrefabs[i] ??= Host.MakePrefab(k.Name.Replace("Script", "").Replace("Shot", ""), go => {
				go.tag = "GameEquipment"; go.layer = Thrown; go.AddComponent<NetworkView>(); go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>().radius = 0.3f;
				// A mask of 1 covers layer 0 only.
				go.AddComponent<AudioSource>(); go.AddComponent<ParticleSystem>(); go.AddComponent<exp_ExplosionForce>().expObstacles = 1;
				// The component is added by Type, and whichever of the two effect fields the type
				// declares as a public instance field gets the explosion; a missing field is
				// skipped.
				var e = go.AddComponent(k); foreach (var f in new[] { "explosionVFXObj", "explosionEffect" }) k.GetField(f)?.SetValue(e, Fx("explosion"));
			});
			// Links the slot's equipmentObject to the prefab when the slot exists and has none.
			if (pm.equipmentArray[i] != null) pm.equipmentArray[i].equipmentObject ??= pm.equipmentPrefabs[i];
		}
	}

	// The infantry bot: physics body, brain, network view and the armature the scripts search by name.
	static GameObject MakeExtBot() => Host.MakePrefab("ai_ExtBoT", go => {
		go.tag = "SP_enemy";
		go.AddComponent<NetworkView>(); go.AddComponent<AudioSource>();
		go.AddComponent<Rigidbody>().useGravity = false;   // ai_BodyController.Start turns it on with the collider the drop-in hid
		var cap = go.AddComponent<CapsuleCollider>(); cap.height = 2; cap.radius = 0.5f;
		var bot = go.AddComponent<ai_ExtBoT>(); var brain = go.AddComponent<ai_BodyController>();
		// The brain starts disabled and checks the level with SolidLayers; bot and brain hold each
		// other through BOTScript and MOVEScript.
		brain.enabled = false; brain.BOTScript = bot; brain.levelOnlyCollisionMask = SolidLayers;
		bot.MOVEScript = brain;
		var body = Child(go, "AnimEnt"); body.AddComponent<AudioSource>();
		bot.AnimEnt = body; bot.AnimEventScript = body.AddComponent<AnimEventScript>();
		var anim = body.AddComponent<Animation>();
		// Every clip is added under its own name: endGame_jump lasts 1.2 s, SmlReload and
		// MedReload 1.5 s, the rest 0.8 s.
		foreach (var c in new[] { "SmlEquip", "MedEquip", "LrgEquip", "SwrdEquip", "BowEquip", "SmlShot", "MedShot", "ShotgunShot", "SniperShot",
			"SwrdMelee", "BowPull", "BowShot", "SmlMelee", "MedMelee", "TossItem", "discThrow", "SmlReload", "MedReload", "SmlSprint", "SpeedSlide",
			"gotHit", "endGame_jump", "Stand", "Jump", "Frun", "FRrun", "FLrun", "Strafe" })
			anim.AddClip(AnimationClip.Create(c, c == "endGame_jump" ? 1.2f : c.EndsWith("Reload") ? 1.5f : 0.8f), c);
		// Builds AnimEnt/FullBody_Ctrl/spine1/spine2 holding R_palm, L_hand, head and spine3, with
		// the ankles under FullBody_Ctrl.
		var ctrl = Child(body, "FullBody_Ctrl"); var spine1 = Child(ctrl, "spine1"); var spine2 = Child(spine1, "spine2");
		var rHand = Child(spine2, "R_palm"); rHand.transform.localPosition = new Vector3(0.4f, 0.3f, 0.4f);
		Child(spine2, "L_hand"); Child(spine2, "head"); Child(spine2, "spine3"); Child(ctrl, "R_ankle"); Child(ctrl, "L_ankle");
		Child(body, "BaseModel").AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(), Mat(), Mat() };
		// Both effect children are tagged VFX, with their lights off.
		foreach (var n in new[] { "flameBurn", "empElec" }) { var v = Child(body, n); v.tag = "VFX"; v.AddComponent<ParticleSystem>(); v.AddComponent<Light>().enabled = false; }
		bot.gameRadarBlip = Host.MakePrefab("ai_radarBlip", b => b.AddComponent<MeshRenderer>().sharedMaterial = Mat());
		var ps = PlayerPrefab.GetComponent<PlayerScript_main>();   // a support bot's suit abilities look as the player's
		bot.CharCAMOmat = ps.CharCAMOmat; bot.CharOUTLINEmat = ps.CharOUTLINEmat; bot.CharTRANSPARENCYmat = ps.CharTRANSPARENCYmat; bot.CharARMORmat = ps.CharARMORmat;
		bot.CharARMORVfx = ps.CharARMORVfx; bot.CharSPEEDVfx = ps.CharSPEEDVfx; bot.CharIMPULSEVfx = ps.CharIMPULSEVfx; Blank(bot);
		bot.plRight_Weapon = Host.MakePrefab("ai_rightWeapHolder", w => {
			w.AddComponent<NetworkView>(); w.AddComponent<AudioSource>(); w.AddComponent<ai_WeaponsController>().enabled = false;   // enabled once in the hand
		});
	});

	// A weapon model as ai_WeaponsController reaches it: visualObject, muzzpoint and the muzzle flash emitter.
	static GameObject ExtWeapModel(string name) => Host.MakePrefab(name, go => {
		go.AddComponent<BoxCollider>();
		Child(go, "visualObject").AddComponent<MeshRenderer>().sharedMaterial = Mat();
		Child(go, "muzzpoint").transform.localPosition = new Vector3(0, 0, 0.8f);
		var muz = Child(go, "muz_fireEffect"); var e = muz.AddComponent<CompoundParticleEmitter>();
		// The emitter's list and rate array each hold one entry, for the particle system on the
		// same child.
		e.ParticleSystemsList = new[] { muz.AddComponent<ParticleSystem>() }; e.ParticleEmissionRate = new[] { 3 };
	});

	// A tracer shot: the ray-shot script with its trail, renderer and hit effects.
	static GameObject ExtTracer(string name) => Host.MakePrefab(name, go => {
		var s = go.AddComponent<stndrd_tracerRayshotScript>();
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat();
		s.myTrans = go.transform; s.myRenderer = go.renderer;
		s.myTrail = Child(go, "trail").AddComponent<LineRenderer>(); s.myTrail.material = Mat();
		// The collision script is added before ExtEffects, which needs it.
		s.bulletCollisionsScript = go.AddComponent<proj_bulletCollisionEffects>(); ExtEffects(go);
	});

	static void ExtEffects(GameObject go) {
		// A caller must already have added proj_bulletCollisionEffects, because HitEffects is
		// handed what GetComponent finds.
		go.AddComponent<AudioSource>(); HitEffects(go.GetComponent<proj_bulletCollisionEffects>());
	}

	static GameObject ExtPickup(string name) => Host.MakePrefab(name, go => {
		go.AddComponent<NetworkView>(); go.AddComponent<MeshRenderer>().sharedMaterial = Mat();
		var t = go.AddComponent<SphereCollider>(); t.isTrigger = true; go.AddComponent<pckup_Script>();
	});

	static void ExtExtractor(string name, Vector3 pos) {
		var go = new GameObject(name, typeof(NetworkView), typeof(AudioSource), typeof(Animation), typeof(BoxCollider), typeof(ExtExtractorScript));
		// The collider is 4 deep, so its faces lie at z = ±2 and the eject slot at z = -4 sits 2
		// units behind the back face.
		go.transform.position = pos; ((BoxCollider)go.collider).size = new Vector3(4, 6, 4);
		var anim = go.animation;
		// The script waits for time to pass each clip's length, so the clips hold their last frame (ClampForever).
		foreach (var c in new[] { "Drop", "Raise", "Open", "Close" }) { anim.AddClip(AnimationClip.Create(c, 0.5f), c); anim[c].wrapMode = WrapMode.ClampForever; }
		var x = go.GetComponent<ExtExtractorScript>();
		// The extractor starts active, with myTrans set to its own transform.
		x.Node_isActive = true; x.myTrans = go.transform;
		x.dustVFX = Child(go, "dust").AddComponent<ParticleSystem>(); x.ejectDustVFX = Child(go, "ejectDust").AddComponent<ParticleSystem>();
		x.EjectSlot = Child(go, "EjectSlot").transform; x.EjectSlot.localPosition = new Vector3(0, 2, -4);
		x.groundHitSfx = AudioClip.Create("groundHit", 0.5f); x.ejectSfx = AudioClip.Create("eject", 1f);
	}

	/// <summary>
	/// A bare marker with only a transform, found by its name.
	/// </summary>
	static GameObject ExtMark(string name, Vector3 pos) { var go = new GameObject(name); go.transform.position = pos; return go; }

	static void ExtPath(string name, params Vector3[] nodes) {
		// The nodes are kept in the order given.
		var p = new GameObject("path_" + name).AddComponent<iTweenPath>(); p.pathName = name; p.nodes = nodes;
	}
}
