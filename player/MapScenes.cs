// The match maps of gamemodes_manager (trainingGrounds_it1 "Courtyard" and Archive): ground and walls with colliders
// (named by surface: c_ concrete, d_ dirt, i_ iron), the spawn spots, the camera, _MapSetup with its bullet decals,
// and the map features, vehicles and weapons (FeaturesScene.cs, VehiclePrefabs.cs, MapPickups.cs).
using Edelweiss.DecalSystem;
using UnityEngine;

public static partial class Scenes
{
	// Courtyard: a concrete yard with a dirt patch and cover blocks; a spawn spot in each corner.
	static void TrainingGrounds() {
		Map(60, "c_courtyard");
		Block("d_patch", new Vector3(0, 0.05f, 0), new Vector3(16, 0.1f, 16));
		Block("c_cover", new Vector3(-12, 1.5f, 6), new Vector3(6, 3, 2));
		Block("c_cover", new Vector3(12, 1.5f, -6), new Vector3(6, 3, 2));
		Spawns(new Vector3(-22, 1, -22), new Vector3(22, 1, 22), new Vector3(-22, 1, 22), new Vector3(22, 1, -22));
		MapFeatures(); MapVehicles();
		ModeObjects(new Vector3(0, 0.6f, 0), new Vector3(-24, 0.6f, 0), new Vector3(24, 0.6f, 0), new Vector3(-12, 0.5f, -14), new Vector3(0, 0.5f, 12), new Vector3(12, 0.5f, 14));
		MapWeapons((3, new Vector3(-6, 0.5f, 16)), (5, new Vector3(14, 0.5f, -14)));
	}

	// Archive: a long iron-floored hall with rows of shelves; spawn spots at both ends.
	static void Archive() {
		Map(80, "i_archive");
		for (int row = -2; row <= 2; row++) Block("i_shelf", new Vector3(row * 12, 2, 0), new Vector3(2, 4, 40));
		Spawns(new Vector3(-6, 1, -34), new Vector3(6, 1, 34), new Vector3(6, 1, -34), new Vector3(-6, 1, 34));
		MapFeatures(); MapVehicles(new Vector3(0, 0, -26));
		ModeObjects(new Vector3(-6, 0.6f, 0), new Vector3(0, 0.6f, -36), new Vector3(0, 0.6f, 36), new Vector3(-30, 0.5f, 0), new Vector3(6, 0.5f, 8), new Vector3(30, 0.5f, 0));
		MapWeapons((3, new Vector3(-18, 0.5f, -30)), (5, new Vector3(18, 0.5f, 30)));
	}

	static GameObject decals;
	// What every map has: the main camera, a light, a floor with four walls around a square of the given size, and _MapSetup.
	static void Map(float size, string floor) {
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
		cam.tag = "MainCamera"; cam.transform.position = new Vector3(0, 30, 0);
		new GameObject("_SunlightPlusWind", typeof(Light));
		Block(floor, new Vector3(0, -0.5f, 0), new Vector3(size * 4, 1, size * 4));   // the ground runs on beyond the walls
		float h = size / 2 + 0.5f;
		foreach (int s in new[] { 1, -1 }) {
			Block("c_wall", new Vector3(0, 3, s * h), new Vector3(size + 2, 6, 1));
			Block("c_wall", new Vector3(s * h, 3, 0), new Vector3(1, 6, size + 2));
		}
		MapSetup();
	}
	// _MapSetup with its bullet decals (proj_globalPro finds it on each hit of a tracer), in the maps, boot camp and survival.
	static void MapSetup() {
		decals ??= Host.MakePrefab("decalsRepository", d => d.AddComponent<DS_Decals>().uvRectangles = new Rect[16]);
		new GameObject("_MapSetup").AddComponent<Global_BulletDecalManagement>().decalsPrefab = decals;
	}

	static GameObject Block(string name, Vector3 center, Vector3 size) {
		var go = new GameObject(name, typeof(MeshRenderer));
		go.transform.position = center; go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) };   // for bullet decals
		return go;
	}

	// The spawn spots by team: SpawnSpot0 and 1, then 2 and 3, which SpawnerManager renames to 0 and 1 in two-team games.
	static void Spawns(params Vector3[] spots) {
		for (int i = 0; i < spots.Length; i++) {
			var go = new GameObject("SpawnSpot" + i, typeof(MeshRenderer), typeof(SpawnerManager));
			go.transform.position = spots[i];
		}
	}
}
