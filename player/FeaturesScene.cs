// The map features (grav lift, portal, breakable glass, Destroy*On*, radar blips, name plates, waypoint), the music clips and the
// effect prefabs the game's scripts instantiate; what Unity's editor would have saved, with blank art.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Places the features of a multiplayer map in the scene being built, around `at` (each map calls this at the end of its build).
	internal static void MapFeatures(Vector3 at = default) {
		// In the lanes between the Archive's shelves and clear of the Courtyard's cover and spawn spots.
		var lift = GravLift(at + new Vector3(6, 0, 20));
		var portal = Portal(at + new Vector3(18, 0, 0), at + new Vector3(-18, 0, -20));
		foreach (var go in new[] { lift, portal }) {
			// Each shows on the radar (worldRadarBlip: a blip below the map the radar camera sees) and has a name plate
			// that faces the camera (_3dGUIController) above it.
			FeatRenderer(FeatChild(go, "radarBlip", Vector3.zero, Vector3.zero, false)).AddComponent<worldRadarBlip>().blipTexture = new Texture2D(32, 32);
			var plate = FeatChild(go, "namePlate", new Vector3(0, 4, 0), Vector3.zero, false);
			plate.AddComponent<TextMesh>().text = go.name; plate.AddComponent<_3dGUIController>(); plate.AddComponent<_3dTextController>();
		}
		// The portal's halo keeps its own rotation (freezeChildRotation); a waypoint pointer turns toward the grav lift once
		// the local player is in (radarPointerScript, shown on OnMyPlayerInitialized).
		FeatRenderer(FeatChild(portal, "halo", new Vector3(0, 3.2f, 0), Vector3.zero, false)).AddComponent<freezeChildRotation>();
		var pointer = FeatRenderer(FeatBox("wayPoint_gravLift", at + new Vector3(0, 6, 0), Vector3.zero, false));
		var rp = pointer.AddComponent<radarPointerScript>(); rp.target = lift.transform; rp.color = new Color(0, 1, 1);
		FeatRenderer(FeatChild(pointer, "icon", Vector3.zero, Vector3.zero, false));
		// A waterfall on the far wall whose two materials scroll (fallFlow).
		var fall = FeatBox("waterfall", at + new Vector3(-6, 3, 29), Vector3.zero, false);
		fall.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(), Mat() };
		fall.AddComponent<fallFlow>();
		Glass(at + new Vector3(-6, 1.5f, -10), "__pl");   // players are named "__pl_[tag]name Avatar"
		// A crate that goes when a player walks through its sensor, and a barrier that goes when a body hits it.
		var crate = FeatBox("c_crate", at + new Vector3(-18, 0.5f, 10), Vector3.one, false);
		FeatChild(crate, "sensor", Vector3.zero, new Vector3(2, 2, 2), true).AddComponent<DestroyParentOnTrigger>().objName = "__pl";
		var barrier = new GameObject("barrier"); barrier.transform.position = at + new Vector3(6, 1, -20);
		FeatChild(barrier, "c_barrierPane", Vector3.zero, new Vector3(3, 2, 0.2f), false).AddComponent<DestroyParentOnCollision>().objName = "__pl";
	}

	// A box (with a mesh, so decals can land on it); a trigger when `trigger`.
	static GameObject FeatBox(string name, Vector3 pos, Vector3 size, bool trigger) {
		var go = new GameObject(name);
		go.transform.position = pos;
		if (size != Vector3.zero) {
			var b = go.AddComponent<BoxCollider>(); b.size = size; b.isTrigger = trigger;
			if (!trigger) { go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) }; go.AddComponent<MeshRenderer>().sharedMaterial = Mat(); }
		}
		return go;
	}
	static GameObject FeatChild(GameObject parent, string name, Vector3 local, Vector3 size, bool trigger) {
		var go = FeatBox(name, parent.transform.position + local, size, trigger);
		go.transform.parent = parent.transform;
		return go;
	}

	// GravLiftScript: a pad with four folding parts, paid with 100 points at its trigger; its liftZone (GravLiftSensor) pushes along its forward, up.
	internal static GameObject GravLift(Vector3 pos) {
		var go = FeatBox("GravLift", pos, new Vector3(4, 3, 4), true);
		go.AddComponent<NetworkView>();
		var lift = go.AddComponent<GravLiftScript>();
		lift.isActive = false;
		lift.myTrans = go.transform;
		var emp = FeatChild(go, "empVFX", Vector3.zero, Vector3.zero, false);
		emp.AddComponent<Light>().enabled = false;
		lift.empVFX = emp.AddComponent<ParticleSystem>();
		for (int i = 0; i < 4; i++) lift.liftPartTransforms[i] = FeatChild(go, "liftPart" + i, new Vector3(i % 2 * 2 - 1, 0.2f, i / 2 * 2 - 1), Vector3.zero, false).transform;
		lift.liftZone = FeatChild(go, "liftZone", new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3), true);
		lift.liftZone.transform.rotation = Quaternion.Euler(-90, 0, 0);
		lift.liftZone.AddComponent<GravLiftSensor>();
		return go;
	}

	// Portal: the trigger child (ChildOnTrigger) hands what enters to the portal, which sends it to the child "OUT" on the server.
	internal static GameObject Portal(Vector3 pos, Vector3 exit) {
		var go = new GameObject("Portal");
		go.transform.position = pos;
		go.AddComponent<Portal>();
		FeatChild(go, "portalZone", new Vector3(0, 1.5f, 0), new Vector3(2, 3, 2), true).AddComponent<ChildOnTrigger>();
		FeatChild(go, "OUT", exit - pos, Vector3.zero, false);
		return go;
	}

	// Glass that breaks (hidden, with a sound and its inactive shards "brk_glass" shown) when an object named objName… hits it.
	internal static GameObject Glass(Vector3 pos, string objName) {
		var go = FeatBox("i_glass", pos, new Vector3(4, 3, 0.2f), false);
		go.AddComponent<AudioSource>().clip = AudioClip.Create("sfx_glassBreak", 1.2f);
		go.AddComponent<DestroyGlassOnCollision>().objName = objName;
		var shards = FeatChild(go, "brk_glass", Vector3.zero, Vector3.zero, false);
		FeatChild(shards, "shard", Vector3.zero, Vector3.zero, false);
		shards.SetActive(false);
		return go;
	}

	// The music of SubSytemsManager: MusicManagementScript plays these in the menu, the lobby and at a match's end.
	static GameObject Music(GameObject go) {
		var m = go.GetComponent<MusicManagementScript>();
		m.mainMenuMusic = AudioClip.Create("music_mainMenu", 180); m.LobbyMusic = AudioClip.Create("music_lobby", 120);
		m.InGameMusic = AudioClip.Create("music_inGame", 150); m.dramaticStopSound = AudioClip.Create("sfx_dramaticStop", 3);
		return go;
	}

	// The effect prefabs, made once by name. Each runs its own script and ends itself.
	public static readonly string[] EffectNames = { "explosion", "sparkBurst", "bloodSplash", "spentShell", "dustKick", "tracerImpact", "bulletHit",
		"lightFlash", "shockwave", "particles", "trail", "dissolveTrail", "empBurst", "smokePuff", "sparkSwarm" };
	static readonly Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();
	public static GameObject Fx(string name) {
		if (effects.TryGetValue(name, out var p)) return p;
		return effects[name] = Host.MakePrefab(name, go => {
			switch (name) {
			case "explosion":   // explosionGenerationScript: sound, surface blast by the ground's name, camera shake, gone after its particles
				go.AddComponent<ParticleSystem>().duration = 2;
				var e = go.AddComponent<explosionGenerationScript>();
				e.possibleCollisions = Level; e.sfxClip = AudioClip.Create("sfx_explosion", 2.5f); e.volume = 1; e.distance = 200;
				e.concSurf_vfxGO = Fx("surfaceBlast_concrete"); e.dirtSurf_vfxGO = Fx("surfaceBlast_dirt");
				FeatLight(FeatChild(go, "flash", Vector3.zero, Vector3.zero, false));
				break;
			case "surfaceBlast_concrete":
				FeatRenderer(go).AddComponent<dissolveFadeSurfaceBlastScript>();
				FeatRenderer(FeatChild(go, "bright", Vector3.zero, Vector3.zero, false)).AddComponent<SurfaceBlastBrightFade>().scaleSpd = 60;
				go.transform.GetChild(0).renderer.sharedMaterial.SetColor("_TintColor", new Color(1, 0.8f, 0.5f, 1));
				break;
			case "surfaceBlast_dirt": FeatRenderer(go).AddComponent<dissolveFadeScript>(); break;
			case "sparkBurst":
				FeatRenderer(go).AddComponent<Light>();
				var s = go.AddComponent<sparkBurstScript>(); s.lightFadeSpd = 8;
				for (int i = 0; i < 3; i++) s.sparkFrames[i] = new Texture2D(64, 64) { name = "spark" + i };
				break;
			case "bloodSplash":
				FeatRenderer(go).AddComponent<AudioSource>();
				var b = go.AddComponent<bloodSlpashScript>();
				b.deathSfx = new[] { AudioClip.Create("sfx_death1", 1), AudioClip.Create("sfx_death2", 1.2f) };
				break;
			case "spentShell":
				go.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.12f);
				go.AddComponent<Rigidbody>().mass = 0.02f;
				go.AddComponent<AudioSource>().clip = AudioClip.Create("sfx_shellClick", 0.2f);
				go.AddComponent<spentshell_script>();
				break;
			case "dustKick": FeatRenderer(go).AddComponent<dustKickScript>(); break;
			case "tracerImpact": FeatRenderer(go).AddComponent<tracerImpactScript>(); break;
			case "bulletHit": go.AddComponent<p_stndrdBullt_hitScript>().p_blltHit_metal_hard = Fx("sparkBurst"); break;
			case "lightFlash": FeatLight(go); break;
			case "shockwave": go.AddComponent<cam_ShakeScript>(); go.AddComponent<timedDestruction>().time = 1.5f; break;
			case "particles": go.AddComponent<ParticleSystem>().startLifetime = 1; go.AddComponent<ParticleDestroyAfterEmit>(); break;   // ends once its rocket stops its emission
			case "trail": go.AddComponent<TrailRenderer>(); go.AddComponent<TrailDestroyAfterEmit>(); break;   // ends once its renderer is switched off
			case "dissolveTrail": go.AddComponent<TrailRenderer>(); go.AddComponent<dissolveFade_trail>(); break;
			case "empBurst":
				FeatRenderer(go).AddComponent<Light>().intensity = 4;
				go.AddComponent<ParticleEmitter>(); go.AddComponent<EMPVFX_Script>().iSpeed = 2;
				break;
			case "sparkSwarm":   // createSwarm: a few spark bursts around it, gone once they all are
				var w = go.AddComponent<createSwarm>(); w.Prefab = Fx("sparkBurst"); w.Count = 4; w.Radius = 1;
				break;
			case "smokePuff":
				var a = FeatRenderer(go).AddComponent<vfx_animateSpriteScript>();
				a.TilesX = 4; a.TilesY = 4; a.AnimationCyclesPerSecond = 1; a.faceCamera = true;
				break;
			}
		});
	}
	static GameObject FeatRenderer(GameObject go) {
		var m = Mat(); m.SetColor("_TintColor", Color.white);
		go.AddComponent<MeshRenderer>().sharedMaterial = m;
		return go;
	}
	static void FeatLight(GameObject go) {
		go.AddComponent<Light>().intensity = 3;
		var l = go.AddComponent<light_animationScript>(); l.lifeTime = 0.6f; l.addYposition = 1;
	}

	// What a tracer needs for its hits on the map (proj_globalPro: effect by surface, bullet hole through _MapSetup): a body
	// that collides where the shot stops, without gravity.
	public static void TracerHits(GameObject tracer) {
		if (tracer.GetComponent<Collider>() == null) tracer.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 1);
		if (tracer.rigidbody == null) tracer.AddComponent<Rigidbody>().useGravity = false;
		var p = tracer.AddComponent<proj_globalPro>();
		p.projectileHitEffect = Fx("sparkBurst"); p.bloodHitEffect = Fx("bloodSplash");
		p.concreteHitEffect = Fx("dustKick"); p.dirtHitEffect = Fx("dustKick");
	}

	// The hit effects of a bullet's proj_bulletCollisionEffects (tracers, bolts, melee and sword shots).
	internal static void HitEffects(proj_bulletCollisionEffects c) {
		c.projectileHitEffect = Fx("sparkBurst"); c.concreteHitEffect = Fx("dustKick"); c.dirtHitEffect = Fx("dustKick");
		c.bloodHitEffect = Fx("bloodSplash"); c.shieldHitEffect = Fx("tracerImpact");
		c.bloodHitSound = AudioClip.Create("sfx_hitBlood", 0.3f); c.shieldHitSound = AudioClip.Create("sfx_hitShield", 0.3f);
		c.concreteHitSound = AudioClip.Create("sfx_hitConcrete", 0.3f); c.dirtHitSound = AudioClip.Create("sfx_hitDirt", 0.3f);
		c.snowHitSound = AudioClip.Create("sfx_hitSnow", 0.3f); c.ironHitSound = AudioClip.Create("sfx_hitIron", 0.3f);
	}
}
