// The objectives of the game modes placed in a map: three GameMode_* objects (GameObjectiveScript; the shared one -1 and the
// two team ones 0 and 1), each keeping the role the hosted mode gives it (flag and base, hill, node, control point, beacon)
// and destroying itself otherwise, and the controlPoint_GameMode markers the conquest points A/B/C move to; blank art.
using UnityEngine;

public static partial class Scenes
{
	// Each map calls this at the end of its build: the shared objective, the two team bases, the three control points.
	internal static void ModeObjects(Vector3 shared, Vector3 base0, Vector3 base1, Vector3 a, Vector3 b, Vector3 c) {
		Objective(-1, shared); Objective(0, base0); Objective(1, base1);
		foreach (var (n, p) in new[] { ("A", a), ("B", b), ("C", c) }) new GameObject("controlPoint_GameMode" + n).transform.position = p;
	}

	// One objective: a body on the ground with its "triggerArea" (what players enter to interact), the "visualRep" model
	// shown until the mode's own model replaces it, the waypoint arrow and the models and effects of every mode.
	internal static GameObjectiveScript Objective(int id, Vector3 pos) {
		var go = new GameObject("GameMode_Objective" + (id < 0 ? "" : "_team" + id), typeof(NetworkView), typeof(Rigidbody), typeof(screen_wayPointArrow));
		go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1, 0.6f);
		Child(go, "visualRep", typeof(MeshRenderer));
		var area = Child(go, "triggerArea", typeof(SphereCollider));
		var s = area.GetComponent<SphereCollider>(); s.isTrigger = true; s.radius = 2.5f;
		go.transform.position = pos;
		var o = go.AddComponent<GameObjectiveScript>();
		o.gameObjectID = id;
		o.objectiveBlipPREF = blip ??= Host.MakePrefab("objectiveBlip", p => p.AddComponent<MeshRenderer>().sharedMaterial = Mat());
		o.GameObject_FlagObj = flag ??= Host.MakePrefab("mdl_Flag", p => {
			// Its box only gives the carried objective its size (a trigger, so it doesn't push the objective's body away).
			p.AddComponent<MeshRenderer>(); var box = p.AddComponent<BoxCollider>(); box.size = new Vector3(0.4f, 2, 0.4f); box.isTrigger = true;
			Child(p, "Cloth", typeof(MeshRenderer)).renderer.sharedMaterial = Mat();
		});
		// The base a flag is brought to: a trigger that carries its team (ObjectiveScoreZone_Script).
		o.GameObject_FlagCapZoneObj = capZone ??= Host.MakePrefab("flagCapZone", p => {
			p.tag = "GamePickup"; p.AddComponent<ObjectiveScoreZone_Script>(); p.AddComponent<MeshRenderer>();
			var z = p.AddComponent<BoxCollider>(); z.isTrigger = true; z.size = new Vector3(4, 3, 4);
		});
		// The hill is its own trigger: its model becomes the objective's child, whose own trigger area KOTH removes.
		o.GameObject_HillObj = hill ??= Host.MakePrefab("mdl_Hill", p => {
			p.AddComponent<MeshRenderer>();
			var z = p.AddComponent<BoxCollider>(); z.isTrigger = true; z.size = new Vector3(8, 4, 8);
		});
		// The eradication node: fans, hot and cool effects, the "Harm" clip its heat scrubs, the alarm it plays while armed.
		o.GameObject_NodeObj = node ??= Host.MakePrefab("mdl_eradNode", p => {
			p.AddComponent<MeshRenderer>(); p.AddComponent<AudioSource>().clip = AudioClip.Create("sfx_nodeAlarm", 2);
			p.AddComponent<Animation>().AddClip(AnimationClip.Create("Harm", 1), "Harm");
			p.AddComponent<eradNodeObject>();
			foreach (var n in new[] { "erad_fan1", "erad_fan2", "erad_hot", "erad_cool" }) Child(p, n, typeof(MeshRenderer));
			p.transform.Find("erad_hot").gameObject.SetActive(false);
		});
		o.GameObject_SmokeObj = smoke ??= Host.MakePrefab("mdl_Beacon", p => { p.AddComponent<MeshRenderer>(); p.AddComponent<ParticleSystem>(); });
		o.explosionVFXObj = Fx("explosion");
		Blank(o); Blank(go.GetComponent<screen_wayPointArrow>());
		return o;
	}
	static GameObject blip, flag, capZone, hill, node, smoke;
}
