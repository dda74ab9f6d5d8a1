// The vehicles a map holds: a bike (Script_veh_bike) and a tank (Script_veh_tank) with the wheels, seats and children
// their scripts and _NetworkServerEvents_Script look up; what Unity's editor would have saved, with blank art.
using UnityEngine;

public static partial class Scenes
{
	// Places both vehicles in the scene being built, beside `at` (a map calls this at the end of its build).
	internal static void MapVehicles(Vector3 at = default) {
		Bike("veh_Bike", at + new Vector3(10, 1, 0));
		Tank("veh_Tank", at + new Vector3(-12, 1.5f, 0));
	}

	internal static GameObject Bike(string name, Vector3 pos) {
		var go = Body(name, pos, new Vector3(0.8f, 1, 3.2f), 500);   // as long as its wheels reach
		var bike = go.AddComponent<Script_veh_bike>();
		bike.frontWheelTransfrom = Wheel(go, "frontWheel", new Vector3(0, -0.6f, 1.1f));
		bike.backWheelTransform = Wheel(go, "backWheel", new Vector3(0, -0.6f, -1.1f));
		return go;
	}

	internal static GameObject Tank(string name, Vector3 pos) {
		var go = Body(name, pos, new Vector3(3.5f, 2, 5), 20000);
		go.rigidbody.drag = 2; go.rigidbody.angularDrag = 5;
		go.AddComponent<Script_veh_tank>();
		return go;
	}

	// The networked, tagged body with its collider, mesh, engine sound and the two seats (trigger boxes the rider enters).
	static GameObject Body(string name, Vector3 pos, Vector3 size, float mass) {
		var go = new GameObject(name);
		go.tag = "Vehicle"; go.layer = 12;   // PlayerScript_main's vehiclesLayer mask 4096
		go.transform.position = pos;
		go.AddComponent<NetworkView>();
		go.AddComponent<Rigidbody>().mass = mass;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat();
		var snd = go.AddComponent<AudioSource>(); snd.clip = AudioClip.Create(name + "_engine", 1); snd.loop = true; snd.enabled = false;
		go.AddComponent<NetworkRigidbody>();
		foreach (var (seat, z) in new[] { ("DriverSeat", 0.2f), ("PassengerSeat", -0.8f) }) {
			var s = Child(go, seat); s.transform.localPosition = new Vector3(0, 0.5f, z);
			var c = s.AddComponent<BoxCollider>(); c.size = new Vector3(size.x + 1, 1.5f, 1); c.isTrigger = true;
		}
		return go;
	}

	static Transform Wheel(GameObject body, string name, Vector3 local) {
		var w = Child(body, name); w.transform.localPosition = local;
		w.AddComponent<WheelCollider>().radius = 0.5f;
		w.AddComponent<MeshRenderer>().sharedMaterial = Mat();
		return w.transform;
	}
}
