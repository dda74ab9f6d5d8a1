/*
 * Checks that loading scene 0 stays on Startup for 0.9 s of frames, then switches to MainMenu.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void StartupScriptLoadsMainMenuAfterItsDelay() {
		World.Fresh();
		Host.LoadLevel(0);
		World.Run(0.9f);
		Assert.Equal("Startup", Application.loadedLevelName);
		// At 1.2 s in all, the switch must have come between 0.9 and 1.2 s.
		World.Run(0.3f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("_GlobalGameSetup"));
	}
}
