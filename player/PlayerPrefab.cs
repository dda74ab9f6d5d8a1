// The prefabs a match instantiates: the player (PlayerScript_main on a rigidbody, its avatar armours), the weapon
// system's models, projectiles and effects; what Unity's editor would have saved, with blank placeholder art.
using System;
using UnityEngine;

public static partial class Scenes
{
	// The project's layers (PlayerScript_main's layer constants): bullets 10/11, players 8/9, crosshair colliders 16.
	const int Level = 1 << 0, Players = 1 << 8 | 1 << 9, Crosshairs = 1 << 16;
	static GameObject player;
	internal static GameObject PlayerPrefab => player ??= Host.MakePrefab("playerPrefab", go => {
		go.tag = "Player"; go.layer = 9;   // the others' players (one's own turns to 8 in Start)
		go.AddComponent<NetworkView>(); go.AddComponent<AudioSource>(); go.AddComponent<MeshRenderer>();
		go.AddComponent<Rigidbody>().mass = 100; go.AddComponent<CapsuleCollider>();   // the mass scales the air control's forces
		go.AddComponent<NetworkRigidbody>();   // what boarding a vehicle switches off
		go.AddComponent<AbilityCore>();
		var ps = go.AddComponent<PlayerScript_main>();
		ps.AUDIOManagement_Script = go.AddComponent<char_aux_audio>();   // the player's audio part, which a dedicated server destroys (Awake)
		ps.levelOnlyCollisionMask = Level; ps.CrosshairsOnlyCollisionMask = Level | Crosshairs;
		ps.plRight_Weapon = WeaponSystemPrefab;
		ps.RADARObject = Host.MakePrefab("playerRadar", r => Child(r, "radarCamera", typeof(Camera), typeof(radarCameraScript)));
		ps.gameRadarBlip = Host.MakePrefab("radarBlip", b => b.AddComponent<MeshRenderer>());
		ps.targetDir = Host.MakePrefab("TargetDir", t => { t.layer = 2; t.AddComponent<MeshRenderer>(); t.AddComponent<SphereCollider>().isTrigger = true; });
		ps.targetPos = Host.MakePrefab("targetPos", null);
		ps.GUIstyle_playerHud = new GUIStyle();
		// The suit abilities' looks: camo, aegis armour, flash boosters and the impulse shockwave.
		ps.CharCAMOmat = Mat(); ps.CharOUTLINEmat = Mat(); ps.CharTRANSPARENCYmat = Mat(); ps.CharARMORmat = Mat();
		ps.CharARMORVfx = Host.MakePrefab("vfx_armor", v => v.AddComponent<ParticleSystem>());
		ps.CharSPEEDVfx = Host.MakePrefab("vfx_speed", v => v.AddComponent<ParticleSystem>());
		ps.CharIMPULSEVfx = Host.MakePrefab("vfx_impulse", v => {
			v.AddComponent<MeshRenderer>();
			var i = v.AddComponent<ImpulseShieldScript>(); i.possibleCollisions = Level; i.impulseObstacles = Level;
			i.concSurf_vfxGO = Fx("surfaceBlast_concrete"); i.dirtSurf_vfxGO = Fx("surfaceBlast_dirt");
		});
		Blank(ps);
	});

	// An ability armour: the avatar the player wears (and the menu's preview): legacy animation clips by the names the
	// player script plays, the bones it looks up, a BaseModel with three materials and the burn and EMP effects.
	static readonly (string name, float length)[] ArmourClips = {
		("SmlEquip", 1), ("MedEquip", 1), ("LrgEquip", 1), ("SwrdEquip", 1), ("BowEquip", 1), ("FlagEquip", 1),
		("SmlShot", 0.5f), ("MedShot", 0.5f), ("ShotgunShot", 0.6f), ("SniperShot", 0.8f), ("SwrdMelee", 0.6f), ("BowPull", 1), ("BowShot", 1),
		("SmlMelee", 0.5f), ("MedMelee", 0.6f), ("FlagMelee", 0.6f), ("SmlReload", 1.2f), ("MedReload", 1.5f), ("SmlSprint", 0.8f), ("GlblSprint", 0.8f),
		("gotHit", 0.4f), ("Stand", 2), ("Jump", 0.8f), ("Frun", 0.8f), ("FRrun", 0.8f), ("FLrun", 0.8f), ("Strafe", 0.8f), ("SpeedSlide", 0.6f),
		("bikeDrive", 1), ("bikeRide", 1), ("bikeJack", 1), ("TossItem", 1), ("discThrow", 1.2f), ("endGame_jump", 1), ("endGame_idle", 2) };
	static GameObject Armour(string name) => Host.MakePrefab(name, go => {
		var anim = go.AddComponent<Animation>();
		foreach (var (n, len) in ArmourClips) anim.AddClip(AnimationClip.Create(n, len), n);
		anim["endGame_idle"].wrapMode = WrapMode.Loop;
		anim.clip = anim["endGame_jump"].clip;
		Blank(go.AddComponent<AnimEventScript>());
		var body = Child(go, "BaseModel");
		body.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(), Mat(), Mat() };
		// The bones, placed in the body (the player's pivot is mid-body), so a ragdoll's joints take their places apart.
		var hips = Bone(Child(go, "FullBody_Ctrl"), "Hip_Control", 0, -0.1f, 0);
		var spine = Bone(Bone(hips, "spine1", 0, 0.2f, 0), "spine2", 0, 0.2f, 0);
		Bone(spine, "spine3", 0, 0.2f, 0);
		// Armour plates: renderers tagged "accessory", which the player colours and the camo and aegis re-materialise.
		foreach (var plate in new[] { "plate_chest", "plate_back" }) {
			var p = Child(spine, plate, typeof(MeshRenderer)); p.tag = "accessory";
			p.renderer.sharedMaterials = new[] { Mat(), Mat(), Mat() };
		}
		Bone(Bone(spine, "head", 0, 0.4f, 0), "objectiveHoldPoint", 0, 0.3f, 0);
		Bone(spine, "R_palm", 0.4f, 0, 0.3f); Bone(spine, "L_hand", -0.4f, 0, 0.3f);
		Bone(hips, "R_ankle", 0.2f, -0.8f, 0); Bone(hips, "L_ankle", -0.2f, -0.8f, 0);
		foreach (var fx in new[] { "flameBurn", "empElec" }) Child(spine, fx, typeof(ParticleSystem), typeof(Light));
	});

	// A death ragdoll: the coloured "Renderer" and a rigidbody joint for each bone of the armour it matches, the hips
	// being "godFather", which the spectator camera follows.
	static GameObject Ragdoll(string name) => Host.MakePrefab(name, go => {
		go.AddComponent<ragdoll_Script>();
		Child(go, "Renderer").AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(), Mat(), Mat() };
		foreach (var bone in new[] { "godFather", "spine1", "spine2", "spine3", "head", "R_palm", "L_hand", "R_ankle", "L_ankle" }) {
			var joint = Child(go, bone, typeof(Rigidbody), typeof(BoxCollider));
			joint.layer = 13; joint.GetComponent<BoxCollider>().size = Vector3.one * 0.15f;
		}
	});

	static GameObject Child(GameObject parent, string name, params Type[] components) {
		var go = new GameObject(name, components); go.transform.parent = parent.transform; return go;
	}
	static GameObject Bone(GameObject parent, string name, float x, float y, float z) {
		var go = Child(parent, name); go.transform.localPosition = new Vector3(x, y, z); return go;
	}
	// Blank art for every texture and sound field a script leaves empty.
	static T Blank<T>(T script) where T : Component {
		foreach (var f in script.GetType().GetFields()) {
			if (f.GetValue(script) != null && !(f.GetValue(script) is Array a && a.Length > 0 && a.GetValue(0) == null)) continue;
			var e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Func<UnityEngine.Object> make = e == typeof(Texture2D) ? () => new Texture2D(64, 64) { name = f.Name }
				: e == typeof(AudioClip) ? () => AudioClip.Create(f.Name, 0.5f) : null;
			if (make == null) continue;
			if (!f.FieldType.IsArray) { f.SetValue(script, make()); continue; }
			var arr = (Array)f.GetValue(script);
			for (int i = 0; i < arr.Length; i++) arr.SetValue(make(), i);
		}
		return script;
	}
}
