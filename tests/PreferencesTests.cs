// PREFERENCES through the menus' own OnGUI: controls, graphics, audio, RESET DATA, and a restart reading back what was saved.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test moves the working directory to its own new temporary folder and drops the cached
/// prefs, so what one test saves is never what another reads.
/// </summary>
public class PreferencesTests : IDisposable
{
	/// <summary>
	/// Both fields are set before the constructor runs, so home keeps the directory the run started
	/// in.
	/// </summary>
	readonly string home = Environment.CurrentDirectory, dir = Directory.CreateTempSubdirectory("prefs").FullName;
	/// <summary>
	/// Set only by Start, so every test calls Start before touching g.
	/// </summary>
	_globalGameSetup g;

	public PreferencesTests() { Environment.CurrentDirectory = dir; ReloadPrefs(); }
	/// <summary>
	/// The directory is restored before the cache is dropped, so later reads use the original
	/// folder. Screen is static and the tests change its size (1024x768, 800x600), so it is set
	/// back to 1280x720 here.
	/// </summary>
	public void Dispose() { Environment.CurrentDirectory = home; ReloadPrefs(); Screen.SetResolution(1280, 720, false); Directory.Delete(dir, true); }

	// PlayerPrefs keeps what it read from PlayerPrefs.txt; dropping it makes the next use read the file again, as a new process does.
	static void ReloadPrefs() => typeof(PlayerPrefs).GetField("map", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

	// A start up to the main menu as a login reply leads there (doLogin), then PREFERENCES.
	void Start() {
		// The 1.5 s run lets level 0 start before the setup object is looked up.
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		// The short run lets the menu switch happen before PREFERENCES is looked for in the draw
		// list.
		g.doLogin(); World.Run(0.1f);
		Click("PREFERENCES");
	}
	/// <summary>
	/// Takes the last matching button in the draw list and clicks its centre; Last throws if no
	/// such button was drawn.
	/// </summary>
	static void Click(string text) { var d = HostInput.Drawn.Last(x => x.Text == text && x.Kind == "Button"); Click(d.Rect.center.x, d.Rect.center.y); }
	/// <summary>
	/// Every click or key press advances the world 0.1 s, so OnGUI draws again and HostInput.Drawn
	/// shows the new state.
	/// </summary>
	static void Click(float x, float y) { HostInput.Click(x, y); World.Run(0.1f); }
	static void Press(KeyCode key) { HostInput.PressKey(key); World.Run(0.1f); }
	// The value label drawn right after an option's button.
	static string Shown(string button) { var d = HostInput.Drawn; return d[d.ToList().FindLastIndex(x => x.Text == button) + 1].Text; }
	/// <summary>
	/// n counts sliders in draw order, and at is a fraction of the width from the left edge: a
	/// slider at x=100 with width 200 and at=0.25 is clicked at x=150.
	/// </summary>
	static void Slide(int n, float at) { var s = HostInput.Drawn.Where(d => d.Kind == "Slider").ElementAt(n).Rect; Click(s.x + s.width * at, s.center.y); }

	[Fact]
	public void ControlsTakeTheNextKeyOrMouseButtonAndEscapeLeaves() {
		Start(); Click("CONTROLS");
		// Clicking the option only arms it; the next key press is what gets bound.
		Click(" Reload "); Press(KeyCode.K);
		Assert.Equal("K", Shown(" Reload "));
		Assert.Equal(KeyCode.K, PlayerConfiguration.KeyRELOAD);
		// The pointer goes to the bottom-right corner so the Mouse1 press lands away from the
		// menu's controls.
		Click(" Melee"); HostInput.MoveMouse(Screen.width - 2, Screen.height - 2); Press(KeyCode.Mouse1);
		Assert.Equal("Mouse1", Shown(" Melee"));
		Assert.Equal(KeyCode.Mouse1, PlayerConfiguration.KeyMELEE);
		var saved = PlayerPrefsX.GetStringArray("PlayerConfiguration");
		// In the saved string array, index 7 holds the reload key and index 10 the melee key.
		Assert.Equal(("K", "Mouse1"), (saved[7], saved[10]));
		Press(KeyCode.Escape);
		Assert.Equal(g.GameMenu_MainMenu, g.currentGameMenu);
	}

	[Fact]
	public void InAMatchEscapeLeavesOptionsForThePauseMenuSavingAndThenResumes() {
		Start(); Click("BACK");
		// The test sets these fields directly to stand in a match without starting one.
		g.GAMEcurrentState = g.GameState_Playing; g.currentGameMenu = g.GameMenu_playing;
		Press(KeyCode.Escape); Click("OPTIONS"); Click("GRAPHICS"); Click(" Resolution"); Click("800x600");
		Press(KeyCode.Escape);
		Assert.Equal(g.GameMenu_Ingame, g.currentGameMenu);
		// Index 10 of the saved floats is the chosen width, written when Escape leaves the
		// options.
		Assert.Equal(800f, PlayerPrefsX.GetFloatArray("saveGameOpts_flts")[10]);
		Press(KeyCode.Escape);
		Assert.Equal(g.GameMenu_playing, g.currentGameMenu);
	}

	[Fact]
	public void GraphicsOptionsSetScreenAndQualityAndBackSavesTheResolution() {
		Start(); Click("GRAPHICS");
		Click(" Resolution"); Click("1024x768");
		Assert.Equal((1024, 768), (Screen.width, Screen.height));
		bool full = Screen.fullScreen;
		Click(" Screen mode"); Click(" Game camera"); Click(" Vsync"); Click(" Anti Aliasing");
		// Anisotropic Textures is clicked twice, so ForceEnable is checked after two steps.
		Click(" Anisotropic Textures"); Click(" Anisotropic Textures"); Click(" Texture Quality"); Click(" Model Detail");
		Assert.Equal(!full, Screen.fullScreen);
		Assert.Equal("Third person", Shown(" Game camera"));
		Assert.Equal((2, 2, AnisotropicFiltering.ForceEnable, 2, 2), (QualitySettings.vSyncCount, QualitySettings.antiAliasing,
			QualitySettings.anisotropicFiltering, QualitySettings.masterTextureLimit, QualitySettings.pixelLightCount));
		Click("BACK");
		Assert.Equal(g.GameMenu_MainMenu, g.currentGameMenu);
		// Indices 10 and 11 hold width and height; 12 and 13 are checked as they come out.
		Assert.Equal(new[] { 1024f, 768f, 0, 2 }, PlayerPrefsX.GetFloatArray("saveGameOpts_flts").Skip(10).Take(4));
	}

	[Fact]
	public void AudioSlidersSetTheListenerAndMusicVolumes() {
		Start(); Click("AUDIO");
		Slide(0, 0.25f); Slide(1, 0.75f);
		// The value is checked to two decimals because it comes from a pixel position on the
		// slider.
		Assert.Equal(0.25f, AudioListener.volume, 2);
		Assert.Equal(0.75f, g.MUSICProcessingScript.audio.volume, 2);
		var saved = PlayerPrefsX.GetFloatArray("saveGameOpts_flts");
		Assert.Equal(0.25f, saved[19], 2);
		Assert.Equal(0.75f, saved[20], 2);
	}

	[Fact]
	public void ResetDataClearsTheSavedProgressionOnlyWhenAccepted() {
		Start();
		var dp = g.GetComponent<dat_playerData>();
		dp.dat_EXPERIENCE = 500; dp.unlockedColors[3] = true; dp.save_PlayerData();
		Click("RESET DATA"); Click("Cancel");
		Assert.Equal(500f, PlayerPrefsX.GetFloatArray("savePlayerData_flts")[0]);
		// One more step runs after Accept before the results are read.
		Click("RESET DATA"); Click("Accept"); World.Run(0.1f);
		Assert.Equal(0, dp.dat_EXPERIENCE);
		Assert.Equal(0f, PlayerPrefsX.GetFloatArray("savePlayerData_flts")[0]);
		Assert.False(PlayerPrefsX.GetBoolArray("unlockedColors")[3]);
		Assert.Contains(HostInput.Drawn, d => d.Text == "Data reset");
	}

	[Fact]
	public void ARestartReadsBackTheSavedKeysGraphicsAndAudio() {
		Start();
		Click("CONTROLS"); Click(" Jump"); Press(KeyCode.J);
		Click("GRAPHICS"); Click(" Resolution"); Click("800x600"); Click(" Anti Aliasing"); Click(" Vsync");
		Click("AUDIO"); Slide(0, 0.5f);
		Click("BACK");
		// What a new process starts with, before the game reads PlayerPrefs.txt again.
		PlayerConfiguration.loadDefaultKeys(); PlayerConfiguration.setKeyCodes();
		// Each setting is moved away from the value chosen above, so the checks pass only if the
		// saved file is read back.
		Screen.SetResolution(1280, 720, false); QualitySettings.antiAliasing = 0; QualitySettings.vSyncCount = 1; AudioListener.volume = 1;
		ReloadPrefs();
		Start(); Click("GRAPHICS");
		Assert.Equal(KeyCode.J, PlayerConfiguration.KeyJUMP);
		Assert.Equal((800, 600, 2, 2), (Screen.width, Screen.height, QualitySettings.antiAliasing, QualitySettings.vSyncCount));
		Assert.Equal("Low", Shown(" Anti Aliasing"));
		Assert.Equal(0.5f, AudioListener.volume, 2);
	}
}
