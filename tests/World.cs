using UnityEngine;

// Starts each test from an empty world with the player's scenes, and runs frames of 1/50 s.
static class World
{
	static bool registered;

	public static void Fresh() {
		Host.Reset();
		Random.seed = 1;   // the engine seeds it from the clock: each test draws the same numbers, whatever ran before
		if(!registered) { Scenes.Register(); registered = true; }
	}

	public static void Run(float seconds) {
		for(float t = 0; t < seconds; t += 0.02f) Host.Step(0.02f);
	}
}
