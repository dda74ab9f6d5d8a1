// The scenes and prefabs of the game, built in code from the game's own components with blank
// placeholder art: what Unity's editor would have saved. Index = order of registration.
using UnityEngine;

public static partial class Scenes
{
	public static void Register() {
		Host.MissingLevel = name => Debug.Log("Level '" + name + "' was asked for; it is not built yet.");
		Host.RegisterScene("Startup", Startup);
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("trainingGrounds_it1", TrainingGrounds);
		Host.RegisterScene("Archive", Archive);
		Host.RegisterScene("EXT_Fields", ExtFields);
		Host.RegisterScene("bootcamp", Bootcamp);
	}

	// Scene 0: a camera with the game's StartupScript, which loads MainMenu.
	static void Startup() {
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<StartupScript>();
		SubSystems();
	}
}
