/*
 * Draws the immediate-mode GUI for the graphics and audio option panels, the character-screen
 * category tabs and the modal prompts of the partial _globalGameSetup class. Each options row is
 * placed by a shared vertical cursor, men_bttnOffsetY, which every row advances by 0.05 of screen
 * height, so an open resolution list pushes the later rows down. Clicking a row cycles its
 * setting, applies it to Unity's QualitySettings, Screen or audio, and saves the options through
 * DATAManagementScript straight away. The prompt creators only fill shared prompt fields;
 * QuestionPrompt_Display, run on each GUI pass, reads promptScriptType to choose its buttons and,
 * on accept, calls a method of this component by name.
 */
using UnityEngine;
using System.Collections;

public partial class _globalGameSetup : MonoBehaviour
{
	void displayGraphicsOptsSubMenu()
	{
		// The cursor is reset on every GUI pass because each row adds to it; without the reset the
		// rows would drift down the screen frame after frame.
		men_bttnOffsetY = 0.1F;

		//toggle resolution
		if(GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Resolution", "Increasing this value increases image quality at the cost of performance"), GUIstyle_Sub))
		{
			uiSnd_bttnOpen();
			// Opening the list is saved too, although only the picked resolution changes anything.
			gfxSelctMen_toggleResSelect();DATAManagementScript.saveGameOptions();
		}
			// Shows the live Screen size rather than a stored option, so the label reflects what
			// Unity actually applied.
			GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), Screen.width.ToString()+"x"+Screen.height.ToString(), GUIstyle_Empty);

			// The list is drawn inline here, before the cursor moves on, so that every resolution
			// entry takes a row and the rows below shift down by that many steps.
			if (gfxSelctMen_resSelect)
			{
				show_gfxSelctMen_resSelect();
			}

		men_bttnOffsetY += 0.05F;


		//toggle win mode
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Screen mode", "Toggle between fullscreen and windowed mode"), GUIstyle_Sub))
		{
			// The state string is switched before the save so the saved options include the new
			// mode.
			cycleWinMode();
			uiSnd_bttnClick();
			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), gfxOptStr_WinModeState, GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle camera
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Game camera", "Toggle between third person and top down cameras"), GUIstyle_Sub))
		{
			// Switching the camera also flips the local player's weapon system when one exists;
			// see cycleCamMode.
			cycleCamMode();
			uiSnd_bttnClick();
			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), gfxOptStr_CamModeState, GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle vsync
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Vsync", "Enable to reduce possible screen tearing"), GUIstyle_Sub))
		{
			cycleVsync();
			uiSnd_bttnClick();
			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), gfxOptStr_VsyncState, GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle shadow quality
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Shadow quality", "Overall quality of dynamic shadows"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			// Cycles 0, 1, 2, 3 and back to 0; processShadowSettings turns the stored level into
			// actual shadow settings.
			gfxOpt_Shadow+= 1.0f;
			if (gfxOpt_Shadow > 3.0f)
			{
				gfxOpt_Shadow = 0.0f;
			}
			processShadowSettings();
			DATAManagementScript.saveGameOptions();
		}
			// The float level is cast to an int index for qualityLabel.
			GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), ((int)gfxOpt_Shadow).qualityLabel(), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle anti aliasing
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Anti Aliasing", "Enable to reduce aliasing (Jagged edges) at the cost of performance"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			// Steps through 0, 2, 4 and 8 samples: from 4 the add gives 6, which is bumped to 8,
			// and from 8 the add gives 10, which wraps to 0.
			gfxOpt_Aliasing += 2.0f;
			if (gfxOpt_Aliasing == 6.0f)
			{
				gfxOpt_Aliasing += 2.0f;
			}
			if (gfxOpt_Aliasing > 8.0f)
			{
				gfxOpt_Aliasing = 0.0f;
			}
			QualitySettings.antiAliasing = (int)gfxOpt_Aliasing;
			DATAManagementScript.saveGameOptions();
		}
		// Maps the sample count to a label index: 0→0, 2→1, 4→2, and 8 gives 4, which the clamp
		// lowers to 3.
		float aaFix = Mathf.Clamp(gfxOpt_Aliasing / 2, 0, 3);
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), ((int)aaFix).qualityLabel(), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle Anisotropic Filtering
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Anisotropic Textures", "tweak Anisotropic Filtering"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();

			// 0, 1 and 2 map in that order to Disable, Enable and ForceEnable; any value out of
			// that range is first wrapped to 0.
			gfxOpt_Anisotropy += 1;
			if (gfxOpt_Anisotropy > 2)
			{
				gfxOpt_Anisotropy = 0;
			}
			if (gfxOpt_Anisotropy == 0)
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			}
			else if (gfxOpt_Anisotropy == 1)
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			}
			else if (gfxOpt_Anisotropy == 2)
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			}

			DATAManagementScript.saveGameOptions();
		}
		// The label index is the level plus one, so Disable shows as index 1, not 0.
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(((int)gfxOpt_Anisotropy + 1).qualityLabel(), string.Empty), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle Texture Quality /1 Half,2 Quarter
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Texture Quality", "tweak overall texture quality"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			// Counts down because masterTextureLimit drops mip levels: 0 is full size, 1 half and
			// 2 quarter, so each click lowers quality until it wraps from full (0) back to quarter
			// (2).
			gfxOpt_texQuality-= 1;

			if (gfxOpt_texQuality < 0.0f)
			{
				gfxOpt_texQuality = 2.0f;
			}

			QualitySettings.masterTextureLimit = (int)gfxOpt_texQuality;

			DATAManagementScript.saveGameOptions();
		}
		// Flips the limit into a rising index for the label: limit 0 gives 3, limit 2 gives 1.
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent((3-(int)gfxOpt_texQuality).qualityLabel(), string.Empty), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle model Detail
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Model Detail", "tweak overall model quality"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			gfxOpt_modelDetail += 1.0f;

			if (gfxOpt_modelDetail > 2.0f)
			{
				gfxOpt_modelDetail = 0.0f;
			}

			// Each level sets pixel lights, skin bone weights and LOD bias together;
			// maximumLODLevel stays 0 at every level, so only the bias changes LOD choice.
			if (gfxOpt_modelDetail == 0.0f)
			{
				QualitySettings.pixelLightCount = 1;
				QualitySettings.blendWeights = BlendWeights.OneBone;
				QualitySettings.lodBias = 0.5f;
				QualitySettings.maximumLODLevel = 0;
			}
			else if (gfxOpt_modelDetail == 1.0f)
			{
				QualitySettings.pixelLightCount = 2;
				QualitySettings.blendWeights = BlendWeights.TwoBones;
				QualitySettings.lodBias = 1.0f;
				QualitySettings.maximumLODLevel = 0;
			}
			else if (gfxOpt_modelDetail == 2.0f)
			{
				QualitySettings.pixelLightCount = 4;
				QualitySettings.blendWeights = BlendWeights.FourBones;
				QualitySettings.lodBias = 3.0f;
				QualitySettings.maximumLODLevel = 0;
			}
			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(((int)gfxOpt_modelDetail+1).qualityLabel(), string.Empty), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle vfx Detail
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" Effects Detail", "Quality of visual effects and particles"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			// Only the stored level changes here and is saved; no engine setting is applied in
			// this method.
			gfxOpt_vfxDetail += 1.0f;

			if (gfxOpt_vfxDetail > 2.0f)
			{
				gfxOpt_vfxDetail = 0.0f;
			}
			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(((int)gfxOpt_vfxDetail+1).qualityLabel(), string.Empty), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		//toggle World Detail
		if (GUI.Button(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(" World Detail", "Affects the overall detail of levels"), GUIstyle_Sub))
		{
			uiSnd_bttnClick();
			// Like effects detail, the world level is only stored and saved here.
			gfxOpt_worldDetail += 1.0f;

			if (gfxOpt_worldDetail > 2.0f)
			{
				gfxOpt_worldDetail = 0.0f;
			}

			DATAManagementScript.saveGameOptions();
		}
		GUI.Label(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(((int)gfxOpt_worldDetail+1).qualityLabel(), string.Empty), GUIstyle_Empty);
		men_bttnOffsetY += 0.05F;

		// The background height is taken from subVerticalPos, which this method does not set, so
		// it keeps whatever value was last assigned.
		listBackgroundYplacement = defSubBttnHeight * (float)(subVerticalPos) + 1;

	}

	/// <summary>
	/// Flips whether the resolution list is shown under the Resolution row.
	/// </summary>
	void gfxSelctMen_toggleResSelect()
	{
		if (gfxSelctMen_resSelect)
		{
			gfxSelctMen_resSelect = false;
		}
		else
		{
			gfxSelctMen_resSelect = true;
		}
	}

	/// <summary>
	/// Each entry advances the shared cursor before drawing, so with 5 resolutions the rows below
	/// the Resolution row move down by 5 × 0.05 of screen height.
	/// </summary>
	void show_gfxSelctMen_resSelect()
	{
		Resolution[] POSSresolution = possibleScreenResolutions;
		foreach (Resolution resolutionItem in POSSresolution)
		{
			men_bttnOffsetY += 0.05F;
			if (GUI.Button(new Rect(ScreenWidth * 0.52F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), new GUIContent(resolutionItem.width.ToString() + "x" + resolutionItem.height.ToString(), " "), GUIstyle_Empty))
			{
				// Stores the pick as the preferred size and hands it to
				// processSelectedPreferenceOpts; the list then closes, so on the next pass the
				// rows return to their places.
				gfxOpt_ScreenWidth = resolutionItem.width; gfxOpt_ScreenHeight = resolutionItem.height;
				processSelectedPreferenceOpts();
				gfxSelctMen_resSelect = false;
				uiSnd_bttnClick();
			}
		}
	}

	/// <summary>
	/// The string is the only state tested: any value other than "Fullscreen", empty included,
	/// leads to switching into fullscreen.
	/// </summary>
	void cycleWinMode()
	{
		if (gfxOptStr_WinModeState == "Fullscreen")
		{
			Screen.fullScreen  = false; gfxOptStr_WinModeState = "Window";
		}
		else
		{
			Screen.fullScreen  = true; gfxOptStr_WinModeState = "Fullscreen";
		}
		// Set to true on every call, whichever way the mode went.
		gfxOptTmp_WinModeChanged = true;

	}
	/// <summary>
	/// Toggles on the displayed string; any value other than "Top down", empty included, switches
	/// to top down.
	/// </summary>
	void cycleCamMode()
	{
		if(gfxOptStr_CamModeState == "Top down")
		{
			gfxOptStr_CamModeState = "Third person";
			// The null check lets the camera be changed from menus when no local player exists;
			// then only the string changes and the weapon script is left alone.
			if(NETManagement_Script.localPlayerDataEntry != null)
				NETManagement_Script.localPlayerDataEntry.playerScript.weaponSysScript.doFPS = true;

		}else{
			gfxOptStr_CamModeState = "Top down";
			if(NETManagement_Script.localPlayerDataEntry != null)
				NETManagement_Script.localPlayerDataEntry.playerScript.weaponSysScript.doFPS = false;
		}
	}
	/// <summary>
	/// Enabling sets vSyncCount to 2, so frames wait for every second vertical blank; disabling
	/// sets 0.
	/// </summary>
	void cycleVsync()
	{
		if (gfxOptStr_VsyncState == "Enabled")
		{
			QualitySettings.vSyncCount  = 0; gfxOptStr_VsyncState = "Disabled";
		}
		else
		{
			QualitySettings.vSyncCount  = 2; gfxOptStr_VsyncState = "Enabled";
		}
	}

	/// <summary>
	/// Draws two volume sliders whose changes are applied and saved at once, detected by comparing
	/// against the last values recorded in the TMP fields.
	/// </summary>
	void displayAudioOptsSubMenu()
	{


		men_bttnOffsetY = 0.1F;
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		subVerticalPos = 1.5F;
		// With Time.time in seconds the value swings between 1.4 and 1.6, and the background
		// placement computed below follows it.
		subVerticalPos += Mathf.Sin(Time.time) * 0.1F;//move scroll bar up and down

		GUI.Label(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), "  Sounds volume", GUIstyle_Empty);
		audOpt_SfxVol = GUI.HorizontalSlider(new Rect(ScreenWidth * 0.42F, ScreenHeight * men_bttnOffsetY, 0.4F * ScreenHeight, 0.05F * ScreenHeight), audOpt_SfxVol, 0f, 1);

		// Runs only when the slider value differs from the last recorded one, so the click sound
		// and the save happen on each change rather than every frame; dragging changes the value
		// over many frames and so saves many times.
		if (TMPaudOpt_SfxVol != audOpt_SfxVol)
		{
			AudioListener.volume = audOpt_SfxVol;
			TMPaudOpt_SfxVol = audOpt_SfxVol;
			uiSnd_bttnClick();
			DATAManagementScript.saveGameOptions();
		}

		men_bttnOffsetY += 0.05F;
		GUI.Label(new Rect(ScreenWidth * 0.32F, ScreenHeight * men_bttnOffsetY, 0.5F * ScreenHeight, 0.05F * ScreenHeight), "  Music volume", GUIstyle_Empty);
		audOpt_MusicVol = GUI.HorizontalSlider(new Rect(ScreenWidth * 0.42F, ScreenHeight * men_bttnOffsetY, 0.4F * ScreenHeight, 0.05F * ScreenHeight), audOpt_MusicVol, 0, 1);

		// Same change check as the sound slider, but the value goes to the music component's
		// AudioSource instead of the global listener.
		if (TMPaudOpt_MusicVol != audOpt_MusicVol)
		{
			MUSICProcessingScript.audio.volume = audOpt_MusicVol;
			TMPaudOpt_MusicVol = audOpt_MusicVol;
			uiSnd_bttnClick();
			DATAManagementScript.saveGameOptions();
		}

		men_bttnOffsetY += 0.05F;

		listBackgroundYplacement = defSubBttnHeight * (float)(subVerticalPos) + 1;

	}


	/// <summary>
	/// Draws the PRIMARY and SECONDARY tabs side by side, highlights the one matching
	/// characterSelectdMenuOpt and sets it when clicked.
	/// </summary>
	void show_charSelctMen_colorOpts(float catx,float catWidth)
	{
		System.Collections.ArrayList arrColorOPT = new System.Collections.ArrayList();


		// The shared menuListEntry field is replaced with a new object for each tab, so the list
		// holds distinct entries rather than one object twice.
		menuListEntry = new CS_menuListEntry();
		menuListEntry.index = 0;
		menuListEntry.label = "PRIMARY";
		arrColorOPT.Add(menuListEntry);
		menuListEntry = new CS_menuListEntry();
		menuListEntry.index = 1;
		menuListEntry.label = "SECONDARY";
		arrColorOPT.Add(menuListEntry);

		// The style is changed only while the tabs draw and restored after the loop, since
		// GUIstyle_Empty is also used by the options rows and prompts.
		GUIstyle_Empty.normal.background = tex_BttnOvr_fade;
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;


		foreach (CS_menuListEntry item in arrColorOPT)
		{

			GUI.color = Color.white;
			// The selected tab is tinted light green; the others are drawn nearly black at 0.3
			// alpha.
			if (characterSelectdMenuOpt == item.index)
			{
				GUI.color = new Color(0.7f, 1f, 0.7f, 1f);
			}
			else
			{
				GUI.color = new Color(0f,0f,0f,0.3f);
			}
			
			// Tabs sit 0.17 of screen height apart by index: on a 1000-pixel-high screen tab 1
			// starts 170 pixels right of tab 0.
			Rect rectMenuButton = new Rect(catx + catWidth * 0.11F + 0.17F * ScreenHeight * item.index, ScreenHeight * 0.10F, 0.17F * ScreenHeight, 0.06F * ScreenHeight);

			if (GUI.Button(rectMenuButton, new GUIContent(item.label, string.Empty), GUIstyle_Empty))
			{
				characterSelectdMenuOpt = item.index;
				uiSnd_bttnClick();
			}
		}
		// Resets background, alignment, enabled state and color so the controls drawn after this
		// method are unaffected.
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUI.enabled = true;
		GUI.color = Color.white;
	}

	/// <summary>
	/// Same tab layout as the color tabs but with a single TYPE tab, bound to
	/// accessorySelectdMenuOpt.
	/// </summary>
	void show_charSelctMen_accessoryOpts(float catx,float catWidth)
	{
		System.Collections.ArrayList arrColorOPT = new System.Collections.ArrayList();


		menuListEntry = new CS_menuListEntry();
		menuListEntry.index = 0;
		menuListEntry.label = "TYPE";
		arrColorOPT.Add(menuListEntry);
		
		
		GUIstyle_Empty.normal.background = tex_BttnOvr_fade;
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;


		foreach (CS_menuListEntry item in arrColorOPT)
		{

			GUI.color = Color.white;
			if (accessorySelectdMenuOpt == item.index)
			{
				GUI.color = new Color(0.7f, 1f, 0.7f, 1f);
			}
			else
			{
				GUI.color = new Color(0f, 0f, 0f, 0.3f);
			}

			Rect rectMenuButton = new Rect(catx + catWidth * 0.11F + 0.17F * ScreenHeight * item.index, ScreenHeight * 0.10F, 0.17F * ScreenHeight, 0.06F * ScreenHeight);

			if (GUI.Button(rectMenuButton, new GUIContent(item.label, string.Empty), GUIstyle_Empty))
			{
				accessorySelectdMenuOpt = item.index;
				uiSnd_bttnClick();
			}
		}
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUI.enabled = true;
		GUI.color = Color.white;
	}


	/// <summary>
	/// Draws BACKGROUND and FOREGROUND tabs in the same layout as the color tabs.
	/// </summary>
	void show_charSelctMen_iconOpts(float catx, float catWidth)
	{
		System.Collections.ArrayList arrColorOPT = new System.Collections.ArrayList();


		menuListEntry = new CS_menuListEntry();
		menuListEntry.index = 0;
		menuListEntry.label = "BACKGROUND";
		arrColorOPT.Add(menuListEntry);
		menuListEntry = new CS_menuListEntry();
		menuListEntry.index = 1;
		menuListEntry.label = "FOREGROUND";
		arrColorOPT.Add(menuListEntry);

		GUIstyle_Empty.normal.background = tex_BttnOvr_fade;
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;


		foreach (CS_menuListEntry item in arrColorOPT)
		{

			GUI.color = Color.white;
			// Reads and writes characterSelectdMenuOpt, the same field the color tabs use, so a
			// pick made under one carries over to the other.
			if (characterSelectdMenuOpt == item.index)
			{
				GUI.color = new Color(0.7f, 1f, 0.7f, 1f);
			}
			else
			{
				GUI.color = new Color(0f, 0f, 0f, 0.3f);
			}

			Rect rectMenuButton = new Rect(catx + catWidth * 0.11F + 0.17F * ScreenHeight * item.index, ScreenHeight * 0.10F, 0.17F * ScreenHeight, 0.06F * ScreenHeight);

			if (GUI.Button(rectMenuButton, new GUIContent(item.label, string.Empty), GUIstyle_Empty))
			{
				characterSelectdMenuOpt = item.index;
				uiSnd_bttnClick();
			}
		}
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUI.enabled = true;
		GUI.color = Color.white;
	}

	/// <summary>
	/// Remembers the current menu in men_PreviousMenu before switching to the character menu, picks
	/// the list variant, scrolls back to the top and clears the crafting flag.
	/// </summary>
	void initCharacterMenu(int menu)
	{
		men_PreviousMenu = currentGameMenu;
		currentGameMenu = GameMenu_Character;
		TOGGLEmenuListVariant(menu);
		charScrn_scrollPosition = Vector2.zero;
		uiSnd_bttnOpen();
		isCRAFTING = false;
	}

	/// <summary>
	/// Leaves promptScriptType empty, which QuestionPrompt_Display treats as a question with Accept
	/// and Cancel; Script names the method to call on Accept.
	/// </summary>
	void QuestionPrompt_Create(string Script, string title, string msg)//sets up a yes or no question
	{
		promptScriptType = string.Empty;
		promptScriptToCallOnAccept = Script;
		promptMessage = msg;
		promptTitle = title;
		promptActive = true;
		uiSnd_bttnNotif();
	}

	/// <summary>
	/// The three alert overloads differ only in title and callback; each also clears menuLoading so
	/// the alert is not hidden behind a loading state.
	/// </summary>
	public void AlertPrompt_Create(string msg)//sets up an alert question
	{
		menuLoading = false;
		promptScriptType = "prmpt_notif";
		promptScriptToCallOnAccept = string.Empty;
		promptTitle = "BrokenEarth";
		promptMessage = msg;
		promptActive = true;
		uiSnd_bttnNotif();
	}
	public void AlertPrompt_Create(string title, string msg)//sets up an alert question
	{
		menuLoading = false;
		promptScriptType = "prmpt_notif";
		promptScriptToCallOnAccept = string.Empty;
		promptMessage = msg;
		promptTitle = title;
		promptActive = true;
		uiSnd_bttnNotif();
	}
	public void AlertPrompt_Create(string Script, string title, string msg)//sets up an alert question
	{
		menuLoading = false;
		promptScriptType = "prmpt_notif";
		promptScriptToCallOnAccept = Script;
		promptMessage = msg;
		promptTitle = title;
		promptActive = true;
		uiSnd_bttnNotif();
	}
	/// <summary>
	/// Sets the "prmpt_key" type, for which QuestionPrompt_Display draws no buttons, so this method
	/// gives no way to close it.
	/// </summary>
	public void AnyKeyPrompt_Create(string msg)//sets up an any key alert
	{
		menuLoading = false;
		promptScriptType = "prmpt_key";
		promptScriptToCallOnAccept = string.Empty;
		promptTitle = "BrokenEarth";
		promptMessage = msg;
		promptActive = true;
		uiSnd_bttnNotif();
	}
	/// <summary>
	/// PROMPT_string is emptied first so a previous answer does not show in the field; func is the
	/// name of the method that reads PROMPT_string on Accept, and isPass masks the input.
	/// </summary>
	public void stringPrompt_Create(string title, string msg, bool isPass, string func)//sets up a prompt for text values
	{

		PROMPT_string = string.Empty;//clear last value
		promptScriptType = "prmpt_string";
		// Accept for a string prompt invokes promptStringToSetOnAccept.
		promptScriptToCallOnAccept = string.Empty;
		promptStringToSetOnAccept = func;
		promptMessage = msg;
		promptTitle = title;
		promptActive = true;
		prmpt_string_password = isPass;
		uiSnd_bttnNotif();
	}
	/// <summary>
	/// Clears the type, callback and texts but not PROMPT_string, so a callback started on Accept
	/// can still read the typed value.
	/// </summary>
	void QuestionPrompt_Close()//closes prompt
	{
		promptActive = false;
		promptScriptType = string.Empty;
		promptScriptToCallOnAccept = string.Empty;
		promptMessage = string.Empty;
		promptTitle = string.Empty;
		uiSnd_bttnNotif();
	}




	/// <summary>
	/// Must be called on every GUI pass while a prompt is up; it dims the whole screen, draws the
	/// panel and handles the buttons of the type set by the creators.
	/// </summary>
	void QuestionPrompt_Display()//displays prompt menu, variables are set based on promptType
	{
		// Returns before drawing, so nothing of the prompt is drawn once promptActive is false.
		if (!promptActive) { return; }

		GUI.enabled = true;
		

		// Full-screen black overlay at 0.8 alpha behind the panel.
		ScriptExtensions.belnetecGuiBox(new Rect(0,0,ScreenWidth,ScreenHeight), tex_pixelWhite, new Color(0f,0f,0f,0.8f));


		// The panel is 0.4 of screen height tall and keeps the texture's aspect ratio: with a
		// 1080-pixel screen and a 2:1 texture it is 432 high and 864 wide, centred on screen.
		float promptWidth = ScreenHeight * 0.4F * ((float)prompt_tex_bg.width / (float)prompt_tex_bg.height);
		Rect promptRect = new Rect(ScreenWidth * 0.5F - promptWidth / 2, ScreenHeight * 0.5F - ScreenHeight * 0.2F, promptWidth, ScreenHeight * 0.4F);
		GUI.DrawTexture(promptRect, prompt_tex_bg, ScaleMode.StretchToFill, true, 1F);
		
		GUIstyle_Empty.alignment = TextAnchor.MiddleLeft;
		GUIstyle_Empty.fontSize = (int)Mathf.Floor(ScreenHeight * 0.033F);
		GUI.color = new Color(1, 1, 1, 0.7f);
		GUI.Label(new Rect(promptRect.x + ScreenHeight * 0.01F, promptRect.y, promptRect.width, promptRect.height * 0.2F), promptTitle, GUIstyle_Empty);
		GUI.color = Color.white;
		GUIstyle_Empty.fontSize = (int)Mathf.Floor(ScreenHeight * 0.025F);
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(promptRect.x + ScreenHeight * 0.05F, promptRect.y + ScreenHeight * 0.11F, promptRect.width * 0.9F, promptRect.height), promptMessage, GUIstyle_Empty);
		GUIstyle_Main.fontSize = (int)Mathf.Floor(ScreenHeight * 0.04F);
		GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
		GUIstyle_Main.normal.background = null;

		// "prmpt_notif" has a single centred Accept button; its callback is optional, so an empty
		// name is skipped.
		if (promptScriptType == "prmpt_notif")
		{
			Rect buttonRect = new Rect(ScreenWidth * 0.5F - promptWidth * 0.2F, promptRect.y + promptRect.height * 0.85F, promptWidth * 0.4F, ScreenHeight * 0.04F);
			if (GUI.Button(buttonRect, "Accept", GUIstyle_Main)){
				uiSnd_bttnClick();
				if (promptScriptToCallOnAccept != string.Empty)
				{
					// MonoBehaviour.Invoke with delay 0 schedules the named method of this
					// component instead of running it here, so QuestionPrompt_Close below runs
					// first.
					Invoke(promptScriptToCallOnAccept, 0);
				}
				QuestionPrompt_Close();
			}
		}
		else if (promptScriptType == "prmpt_key")
		{
		}
		else if (promptScriptType == "prmpt_string")
		{
			Rect textFieldRect = new Rect(promptRect.x + ScreenHeight * 0.05F, promptRect.y + ScreenHeight * 0.21F, promptRect.width * 0.5F, ScreenHeight * 0.05F);
			ScriptExtensions.belnetecGuiBox(textFieldRect, tex_pixelWhite, new Color(0, 0, 0, 0.2f));

			// The name set here is what FocusControl targets below.
			GUI.SetNextControlName("textField");

			GUIstyle_Empty.fontSize = (int)Mathf.Floor(ScreenHeight * 0.028F);

			if (prmpt_string_password)
			{
				PROMPT_string = GUI.PasswordField(textFieldRect, PROMPT_string, '*', GUIstyle_Empty);
			}
			else
			{
				PROMPT_string = GUI.TextField(textFieldRect, PROMPT_string, GUIstyle_Empty);
			}

			// Focus is forced on every pass, so the player can type at once and the field keeps
			// focus while the prompt is shown.
			GUI.FocusControl("textField");

			Rect buttonRect = new Rect(promptRect.x + promptRect.width * 0.13F, promptRect.y + promptRect.height * 0.85F, promptWidth * 0.2F, ScreenHeight * 0.04F);
			if (GUI.Button(buttonRect, "Accept", GUIstyle_Main))
			{
				// The callback is scheduled before the close; it reads PROMPT_string, which the
				// close does not clear.
				Invoke(promptStringToSetOnAccept, 0);
				uiSnd_bttnClick();
				QuestionPrompt_Close();
			}

			buttonRect = new Rect(promptRect.x + promptRect.width * 0.63F, promptRect.y + promptRect.height * 0.85F, promptWidth * 0.2F, ScreenHeight * 0.04F);
			if (GUI.Button(buttonRect, "Cancel", GUIstyle_Main))
			{
				QuestionPrompt_Close();
			}
		}
		else//question -> yes no
		{
			// The default branch covers an empty or unknown type, which is what
			// QuestionPrompt_Create sets.
			Rect buttonRect = new Rect(promptRect.x + promptRect.width * 0.13F, promptRect.y + promptRect.height * 0.85F, promptWidth * 0.2F, ScreenHeight * 0.04F);
			if (GUI.Button(buttonRect, "Accept", GUIstyle_Main))
			{
				uiSnd_bttnClick();
				Invoke(promptScriptToCallOnAccept, 0);
				QuestionPrompt_Close();
			}

			buttonRect = new Rect(promptRect.x + promptRect.width * 0.63F, promptRect.y + promptRect.height * 0.85F, promptWidth * 0.2F, ScreenHeight * 0.04F);
			if (GUI.Button(buttonRect, "Cancel", GUIstyle_Main))
			{
				QuestionPrompt_Close();
			}
		}

		//slide
		if (promptActive)
		{
			// Moves the slide value up toward 0 at 2000 units per second and holds it at 0.
			if (promptSlidePosition < 0)
			{
				promptSlidePosition += 2000 * Time.deltaTime;
			}
			else
			{
				promptSlidePosition = 0;
			}
		}
		else if (promptSlidePosition > -prompt_tex_bg.height)
		{
			// Because the method returns early when the prompt is inactive, this branch runs only
			// on the pass where a button has just closed the prompt.
			promptSlidePosition -= 2000 * Time.deltaTime;
		}
		GUI.enabled = true;
	}
	/// <summary>
	/// Meant as a string-prompt callback: it takes the typed text as the password and starts a
	/// connection to the server held by NETManagement_Script.
	/// </summary>
	void PROMPT_connectToIP()
	{
		doMenuLoading("Trying to Connect");
		NET_ClientPassword = PROMPT_string;
		// Connects through Unity's Network API with the selected server and the entered password.
		Network.Connect(NETManagement_Script.selectedServer, NET_ClientPassword);
		// Records a moment 10 seconds after now in connectingTime.
		NETManagement_Script.connectingTime = Time.time + 10.0f;
	}
/// <summary>
/// Replaces the accessory preview on the character screen with an instance of accessory slot type
/// and remembers that slot as the last previewed.
/// </summary>
void charScrn_createAccessoryPreview(int type)
{
	LastPreviewedSTAMP = type;

	//destroy previous preview
	if (charScrn_AvatarPrevACCESS != null)
	{
		// The old preview is destroyed first, so at most one accessory instance exists for the
		// preview at a time.
		Destroy(charScrn_AvatarPrevACCESS);
	}

	// An empty slot logs a warning and returns after the old preview is already gone, so the
	// preview stays empty while LastPreviewedSTAMP still holds the new type.
	if (GAME_MDLplayerAccessoryArr[type] == null) {Debug.LogWarning("No accessory object assigned");return;}

	// Spawned at the preview model's position with no rotation.
	charScrn_AvatarPrevACCESS = Instantiate(GAME_MDLplayerAccessoryArr[type], charScrn_AvatarPrevMDL.position, Quaternion.identity) as GameObject;
	var accessoryManagerArray = charScrn_AvatarPrevACCESS.GetComponentsInChildren<accessoryManager> ();
	// Every accessoryManager in the new object, nested children included, gets init with the
	// preview avatar.
	foreach (var f in accessoryManagerArray) 
	{
		f.init(charScrn_AvatarPrevGO);
	}

}
}
