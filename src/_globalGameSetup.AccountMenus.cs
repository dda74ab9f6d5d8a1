/*
 * Draws the account-related IMGUI screens of the partial _globalGameSetup class: changing a
 * password, requesting forgotten login data by email, and entering a serial key with a game tag.
 * It also draws the shared hover-help panel and a panel of external link buttons, and holds the
 * steps that move into or out of the main menu. Each form recomputes its layout from Screen.width
 * and ScreenHeight on every GUI pass, tints and flags fields that fail validation, and on Accept
 * passes the entered values to DATAManagementScript or raises an alert. The forms share the reg_
 * fields, the GUIstyle_ objects and men_bttnOffsetY, so each method sets the font sizes and
 * alignments it needs and resets the row cursor first. Each form calls handleHelpInfoDisplay last,
 * so the help box is drawn on top of its controls.
 */
using UnityEngine;
using System;
using System.Linq;

public partial class _globalGameSetup : MonoBehaviour {

	/// <summary>
	/// Lays out rows down a vertical cursor: men_bttnOffsetY starts at 0.41 and is advanced in
	/// fractions of ScreenHeight. With ScreenHeight 1000 and Screen.width 1600, labels start at x
	/// 525 and fields at 675. The rows fall at y 410 (heading), 460 (user name), 490 (old
	/// password), 520 (new password) and 570 (buttons), inside the backing box from 390 to 590.
	/// infoIsOkay starts true and any short field clears it, so Accept sends the request only when
	/// all three length checks pass.
	/// </summary>
	void displayResendChangePassMenu() {
		GUI.DrawTexture(new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1);
		
		// Placing the labels 0.275 screen heights left of centre keeps the 0.55-screen-height-wide
		// form centred at any aspect ratio.
		defBttnPosX = Screen.width*0.5f - 0.275f*ScreenHeight;
		defBttnPosY = Screen.height*0.4f;
		
		float fieldMargin = defBttnPosX + (ScreenHeight*0.15f);
		
		bool infoIsOkay = true;
		
		men_bttnOffsetY = 0.41f;

		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.028f*ScreenHeight);
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.035f*ScreenHeight);
		GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.020f*ScreenHeight);
		Event keyEvent = Event.current;
		// The caps-lock warning is drawn in red beside the heading, and GUI.color is set back to
		// white so later controls are not tinted.
		if (keyEvent.capsLock)
		{
			GUIstyle_Sub.alignment = TextAnchor.UpperRight;
			GUI.color = Color.red;
			GUI.Label(new Rect(Screen.width*0.5f + 0.07f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.2f*ScreenHeight, 0.04f*ScreenHeight), "[CAPSLOCK IS ON]", GUIstyle_Empty);
			GUI.color = Color.white;
		}
		
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;


		ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight, ScreenHeight*0.39f, 0.6f*ScreenHeight, 0.20f*ScreenHeight), tex_pixelWhite, new Color(0,0,0,0.3f));
		
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.5f*ScreenHeight, 0.04f*ScreenHeight), "Enter new information", GUIstyle_Empty);
		men_bttnOffsetY += 0.05f;
		

		GUI.backgroundColor = Color.white;
		
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f*ScreenHeight);
		
		// This check runs before this pass's TextField, so both the red tint and infoIsOkay use
		// the text as it stood before any edit in this event. The red GUI.backgroundColor applies
		// to the controls drawn after it until it is reset below.
		if (reg_username.Length < 3) {
			GUI.backgroundColor = Color.red;
			infoIsOkay = false;
		}
			
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent("User name", "Name everyone will identify you by"), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		// The user name is capped at 15 characters.
		reg_username = GUI.TextField(new Rect (fieldMargin, ScreenHeight*men_bttnOffsetY, 0.39f*ScreenHeight, 0.025f*ScreenHeight), reg_username, 15, GUIstyle_Sub);
		GUIstyle_Empty.normal.textColor = Color.white;
		GUI.backgroundColor = Color.white;
		// filterBannedWords runs on every pass and its result replaces the stored name, so
		// whatever it returns is what the next pass shows and what Accept sends.
		reg_username = reg_username.filterBannedWords(true);
		men_bttnOffsetY += 0.03f;
		
		// The old password needs at least 5 characters; the field masks input with '*' and caps it
		// at 20.
		if (reg_oldpassword.Length < 5) {
			GUI.backgroundColor = Color.red;
			infoIsOkay = false;
		}
		
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent("Old password", "Your account password. Must be atleast 5 characters\t"), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		reg_oldpassword = GUI.PasswordField(new Rect (fieldMargin, ScreenHeight*men_bttnOffsetY, 0.39f*ScreenHeight, 0.025f*ScreenHeight), reg_oldpassword, '*', 20, GUIstyle_Sub);
		GUIstyle_Empty.normal.textColor = Color.white;
		
		men_bttnOffsetY += 0.03f;
		
		
		// The background is reset here so a red tint from the old-password row does not carry onto
		// the new-password row.
		GUI.backgroundColor = Color.white;
		if (reg_password.Length < 5) {
			GUI.backgroundColor = Color.red;
			infoIsOkay = false;
		}
		
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent("New password", "Your account password. Must be atleast 5 characters\t"), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		reg_password = GUI.PasswordField(new Rect (fieldMargin, ScreenHeight*men_bttnOffsetY, 0.39f*ScreenHeight, 0.025f*ScreenHeight), reg_password, '*', 20, GUIstyle_Sub);
		GUIstyle_Empty.normal.textColor = Color.white;
		
		men_bttnOffsetY += 0.05f;
		
		GUI.backgroundColor = Color.white;
		GUIstyle_Main.normal.background = null;
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f*ScreenHeight);
		
		// The click sound plays first. With valid input, the user name, the old password and the
		// Md5Sum of the new password go to requestChangePassword; otherwise an alert is raised and
		// nothing is sent.
		if (GUI.Button(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.15f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Accept", "Re-sends the login information of the entered email."), GUIstyle_Main)) {
			uiSnd_bttnClick();
			if (infoIsOkay == true) {
				DATAManagementScript.requestChangePassword(reg_username, reg_oldpassword, ENCRYPTIONScript.Md5Sum(reg_password));
			} else {
				AlertPrompt_Create("Some fields were not correctly filled!");
			}
		}
		
		// Cancel only switches currentGameMenu back to the login screen; the typed values stay in
		// the reg_ fields for the next visit.
		if (GUI.Button(new Rect(Screen.width*0.5f + 0.2f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.11f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Cancel", "Return to login screen"), GUIstyle_Main)) {
			currentGameMenu = GameMenu_Login;
			uiSnd_bttnClick();
		}
		
		
		//MISC
		handleHelpInfoDisplay();
	}
	
	/// <summary>
	/// Same layout scheme as the password form, with fewer rows. At ScreenHeight 1000 the heading
	/// sits at y 410, the email row at 460 and the buttons at 500, inside a box from 390 to 540.
	/// </summary>
	void displayResendForgottenMenu() {
		GUI.DrawTexture(new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1);
		
		defBttnPosX = Screen.width*0.5f - 0.275f*ScreenHeight;
		defBttnPosY = Screen.height*0.4f;
		
		float fieldMargin = defBttnPosX + (ScreenHeight*0.15f);
		
		bool infoIsOkay = true;
		
		men_bttnOffsetY = 0.41f;
		
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.028f*ScreenHeight);
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f*ScreenHeight);
		GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.020f*ScreenHeight);
		Event keyEvent = Event.current;
		if (keyEvent.capsLock)
		{
			GUIstyle_Sub.alignment = TextAnchor.UpperRight;
			GUI.color = Color.red;
			GUI.Label(new Rect(Screen.width*0.5f + 0.07f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.2f*ScreenHeight, 0.04f*ScreenHeight), "[CAPSLOCK IS ON]", GUIstyle_Empty);
			GUI.color = Color.white;
		}
		
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;


		ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight, ScreenHeight*0.39f, 0.6f*ScreenHeight, 0.15f*ScreenHeight), tex_pixelWhite, new Color(0,0,0,0.3f));
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f*ScreenHeight);
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.5f*ScreenHeight, 0.04f*ScreenHeight), "Enter your email address", GUIstyle_Empty);
		men_bttnOffsetY += 0.05f;
		
		GUI.backgroundColor = Color.white;
		// A valid email here has at least 4 characters and contains '@'. For example, "a@b" fails
		// on length and "abcd" fails because it has no '@'.
		if (reg_email.Length < 4 || reg_email.IndexOf("@") == -1) {
			GUI.backgroundColor = Color.red;
			infoIsOkay = false;
		}
			
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Email", "Enter a valid email address"), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		// The email field is capped at 42 characters.
		reg_email = GUI.TextField(new Rect (fieldMargin, ScreenHeight*men_bttnOffsetY, 0.39f*ScreenHeight, 0.025f*ScreenHeight), reg_email, 42, GUIstyle_Sub);
		GUIstyle_Empty.normal.textColor = Color.white;
		
		// Spaces are stripped on every pass, so a space typed anywhere never stays in the field or
		// reaches the request.
		reg_email = reg_email.Replace(" ", string.Empty);
		reg_email = reg_email.Replace("/n", string.Empty);

		men_bttnOffsetY += 0.04f;
		
		GUI.backgroundColor = Color.white;
		GUIstyle_Main.normal.background = null;
		if (GUI.Button(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.15f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Accept", "Re-sends the login information of the entered email."), GUIstyle_Main)) {
			uiSnd_bttnClick();
			if (infoIsOkay == true) {
				DATAManagementScript.requestForgottenData(reg_email);
			} else {
				AlertPrompt_Create("This email is not valid");
			}
		}
		
		if (GUI.Button(new Rect(Screen.width*0.5f + 0.2f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.11f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Cancel", "Return to login screen"), GUIstyle_Main)) {
			currentGameMenu = GameMenu_Login;
			uiSnd_bttnClick();
		}
		
		
		//MISC
		handleHelpInfoDisplay();
	}
	
	/// <summary>
	/// At ScreenHeight 1000 the heading sits at y 410. Two steps (0.05, then 0.04) bring the serial
	/// row to 500, then the game tag row is at 530 and the buttons at 570, inside a box from 390 to
	/// 640.
	/// </summary>
	void displaySerialMenu() {
		GUI.DrawTexture(new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1);
		
		defBttnPosX = Screen.width*0.5f - 0.275f*ScreenHeight;
		defBttnPosY = Screen.height*0.4f;
		
		float fieldMargin = defBttnPosX + (ScreenHeight*0.15f);
		
		
		bool infoIsOkay = true;
		bool serialIsOkay = true;
		
		men_bttnOffsetY = 0.41f;
		
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.028f*ScreenHeight);
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f*ScreenHeight);
		GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.020f*ScreenHeight);
		Event keyEvent = Event.current;
		if (keyEvent.capsLock)
		{
			GUIstyle_Sub.alignment = TextAnchor.UpperRight;
			GUI.color = Color.red;
			GUI.Label(new Rect(Screen.width*0.5f + 0.07f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.2f*ScreenHeight, 0.04f*ScreenHeight), "[CAPSLOCK IS ON]", GUIstyle_Empty);
			GUI.color = Color.white;
		}
		
		GUIstyle_Empty.normal.background = null;
		GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;


		ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight, ScreenHeight*0.39f, 0.6f*ScreenHeight, 0.25f*ScreenHeight), tex_pixelWhite, new Color(0,0,0,0.3f));
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f*ScreenHeight);
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.5f*ScreenHeight, 0.04f*ScreenHeight), "Enter a serial", GUIstyle_Empty);
		
		
		men_bttnOffsetY += 0.05f;
		
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.022f*ScreenHeight);
		

		
		men_bttnOffsetY += 0.04f;
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Serial Key", "The key you've either received or gotten when you purchased the game. Do not share this with anyone. "), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		
		// The five serial boxes are each 0.077 screen heights wide and step 0.078 apart. The last
		// one therefore ends at fieldMargin + 0.389 screen heights, lining up with the 0.39-wide
		// single fields. Each box takes at most 5 characters.
		float cSpacing = 0.0f;
		// serialkey_processBox receives the box text and the running flag and returns the flag
		// carried into the next call. The background is reset to white after each box so a tint
		// set before one box stays on that box.
		serialIsOkay = serialkey_processBox(reg_serialkey1, serialIsOkay);
		reg_serialkey1 = GUI.TextField(new Rect (fieldMargin + cSpacing, ScreenHeight*men_bttnOffsetY, 0.077f*ScreenHeight, 0.025f*ScreenHeight), reg_serialkey1, 5, GUIstyle_Sub);
		cSpacing += 0.078f*ScreenHeight;
		GUI.backgroundColor = Color.white;
		
		serialIsOkay = serialkey_processBox(reg_serialkey2, serialIsOkay);
		reg_serialkey2 = GUI.TextField(new Rect (fieldMargin + cSpacing, ScreenHeight*men_bttnOffsetY, 0.077f*ScreenHeight, 0.025f*ScreenHeight), reg_serialkey2, 5, GUIstyle_Sub);
		cSpacing += 0.078f*ScreenHeight;
		GUI.backgroundColor = Color.white;
		
		serialIsOkay = serialkey_processBox(reg_serialkey3, serialIsOkay);
		reg_serialkey3 = GUI.TextField(new Rect (fieldMargin + cSpacing, ScreenHeight*men_bttnOffsetY, 0.077f*ScreenHeight, 0.025f*ScreenHeight), reg_serialkey3, 5, GUIstyle_Sub);
		cSpacing += 0.078f*ScreenHeight;
		GUI.backgroundColor = Color.white;
		
		serialIsOkay = serialkey_processBox(reg_serialkey4, serialIsOkay);
		reg_serialkey4 = GUI.TextField(new Rect (fieldMargin + cSpacing, ScreenHeight*men_bttnOffsetY, 0.077f*ScreenHeight, 0.025f*ScreenHeight), reg_serialkey4, 5, GUIstyle_Sub);
		cSpacing += 0.078f*ScreenHeight;
		GUI.backgroundColor = Color.white;
		
		serialIsOkay = serialkey_processBox(reg_serialkey5, serialIsOkay);
		reg_serialkey5 = GUI.TextField(new Rect (fieldMargin + cSpacing, ScreenHeight*men_bttnOffsetY, 0.077f*ScreenHeight, 0.025f*ScreenHeight), reg_serialkey5, 5, GUIstyle_Sub);
		
		GUIstyle_Empty.normal.textColor = Color.white;
		
		men_bttnOffsetY += 0.03f;

		GUI.backgroundColor = Color.white;
		// The game tag field caps input at 4 characters and this check rejects fewer, so a passing
		// tag has exactly 4 characters.
		if (reg_gametag.Length < 4) {
			GUI.backgroundColor = Color.red;
			infoIsOkay = false;
		}
			
		GUI.Label(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Game tag", "4 digit call sign for easy identification"), GUIstyle_Main);
		GUIstyle_Empty.normal.textColor = Color.black;
		reg_gametag = GUI.TextField(new Rect (fieldMargin, ScreenHeight*men_bttnOffsetY, 0.39f*ScreenHeight, 0.025f*ScreenHeight), reg_gametag, 4, GUIstyle_Sub);
		GUIstyle_Empty.normal.textColor = Color.white;
		reg_gametag = reg_gametag.filterBannedWords(true);
		men_bttnOffsetY += 0.04f;
		
		
		GUI.backgroundColor = Color.white;
		GUIstyle_Main.normal.background = null;
		if (GUI.Button(new Rect(defBttnPosX, ScreenHeight*men_bttnOffsetY, 0.15f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Register", "Attempts to login using the entered details"), GUIstyle_Main)) {
			uiSnd_bttnClick();
			if (infoIsOkay == true) {
				// The five boxes are joined with hyphens. For example, "AAAAA", "BBBBB", "CCCCC",
				// "DDDDD" and "EEEEE" become "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE", which is sent with
				// the player name and pass hash held by NETManagement_Script.
				DATAManagementScript.requestSetSerial(NETManagement_Script.playerName, NETManagement_Script.playerPassHash, reg_serialkey1 + "-" + reg_serialkey2 + "-" + reg_serialkey3 + "-" + reg_serialkey4 + "-" + reg_serialkey5, reg_gametag);
			} else {
				AlertPrompt_Create("Some fields were not correctly filled!");
			}
		}
		
		if (GUI.Button(new Rect(Screen.width*0.5f + 0.2f*ScreenHeight, ScreenHeight*men_bttnOffsetY, 0.11f*ScreenHeight, 0.04f * ScreenHeight), new GUIContent("Cancel", "Return to login screen"), GUIstyle_Main)) {
			currentGameMenu = GameMenu_Login;
			uiSnd_bttnClick();
		}
		
		//MISC
		handleHelpInfoDisplay();
	}
	
	
	/// <summary>
	/// Marks the session online, fills NETManagement_Script.playerPassHash (used by
	/// requestSetSerial), clears menuLoading and switches to the main menu. The preview character
	/// is built from the selected ability, the first accessory and the first two selected colours.
	/// GAME_playerSelectedAccessory therefore needs at least one entry and
	/// GAME_playerSelectedColorArr at least two.
	/// </summary>
	public void doLogin() {
		GAME_isOFFLINE = false;
		if (NETManagement_Script.playerTag == "lazy") {
			NETManagement_Script.playerPassHash = NETManagement_Script.playerTag;
		} else {
			// Only the Md5Sum of playerPass is stored as the hash; playerPass itself is left as it
			// is.
			NETManagement_Script.playerPassHash = ENCRYPTIONScript.Md5Sum(NETManagement_Script.playerPass);
		}
		
		
		menuLoading = false;
		
		
		//LOGIN SUCESSFUL, PROCEED
		goto_mainmenu();
		
		//PLAYER CUSTOMIZATION SCREEN
		createPreviewCharacter(GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1]);
	}
	
	/// <summary>
	/// Draws the floating help box next to the cursor with the current hoveringButton text. Its
	/// height slides open after a short delay and slides closed when there is nothing to show.
	/// </summary>
	private void handleHelpInfoDisplay() {
		float CPosX = Event.current.mousePosition.x;
		float CPosY = Event.current.mousePosition.y;
		// The delay counts down on every call. When the hover text's length differs from the
		// stored buttonIDStamp and the countdown has expired, it restarts at
		// infoNewBttnUpdateDelayTime, so a newly hovered control waits a full delay before the box
		// grows.
		infoNewBttnUpdateDelay -= Time.deltaTime;
		
		if ((buttonIDStamp != hoveringButton.Length) && (infoNewBttnUpdateDelay <= 0)) {
			infoNewBttnUpdateDelay = infoNewBttnUpdateDelayTime;
			buttonIDStamp = hoveringButton.Length;
		}
		
		//DRAW HELP BOX
		float helpWidth = ScreenHeight*0.22f*((float)tex_infobg.width/(float)tex_infobg.height);
		
		
		// The box grows only when the hover text is longer than one character and the delay has
		// run out. The lerp factor 10*Time.deltaTime closes that share of the remaining gap per
		// call: at deltaTime 0.016 it moves about 16% toward 0.22 screen heights. Width stays
		// fixed at 0.22 screen heights times tex_infobg's aspect ratio, so only the height
		// animates. When the grow condition fails and DisplayHelp is off, the box shrinks toward
		// zero.
		if ((hoveringButton.Length > 1) && (infoNewBttnUpdateDelay < 0)) {
			helpSlideHeight = Mathf.Lerp(helpSlideHeight, ScreenHeight*0.22f, 10*Time.deltaTime);
		} else if ((!DisplayHelp) && (helpSlideHeight > 0)){
			helpSlideHeight = Mathf.Lerp(helpSlideHeight, 0, 10*Time.deltaTime);
		}
		
		// The box flips to the cursor's left when it would overflow the right edge. For example,
		// with ScreenWidth 1600, helpWidth 300 and the mouse at x 1400, which is past 1300, it is
		// drawn from x 1100. The bottom edge uses the current slide height in the same way.
		if (CPosX > (ScreenWidth-helpWidth)) {
			CPosX = Event.current.mousePosition.x - helpWidth;
		}
		if (CPosY > (ScreenHeight-helpSlideHeight)) CPosY = Event.current.mousePosition.y - helpSlideHeight;
		
		GUI.DrawTexture(new Rect(CPosX, CPosY, helpWidth, helpSlideHeight), tex_infobg, ScaleMode.StretchToFill, true, 1);
		

		//WRITE TEXT
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
		// The text is centred in the box, then the alignment goes back to UpperLeft because
		// GUIstyle_Empty is shared with every other screen.
		ScriptExtensions.customLabel(new Rect(CPosX, CPosY, helpWidth, helpSlideHeight), hoveringButton, Mathf.FloorToInt(0.025f*ScreenHeight), GUIstyle_Empty);
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
	}
	
	/// <summary>
	/// Draws a column of six link buttons. Every second, one of them is highlighted in a pulsing
	/// green tint, cycling through all six in turn.
	/// </summary>
	private void displaySupportMenu() {
		GUI.color = new Color(1,1,1,0.75f);
		
		Texture2D prevSetting = GUIstyle_Main.normal.background;
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.021f*ScreenHeight);
		
		GUIstyle_Main.alignment = TextAnchor.UpperCenter;
		// Sin(Time.time*7)*0.12 keeps animA between 0.58 and 0.82, so the clamp to 0.5–1 never
		// takes effect. The red and blue channels pulse while green stays at 1.
		float animA = Mathf.Clamp(0.7f + Mathf.Sin(Time.time*7)*0.12f, 0.5f, 1f);
		// flashPos advances once per second. Mathf.Repeat wraps it from 5 back to 0, so it always
		// matches exactly one of the six flashPos checks below.
		if (Time.time > flashTime) {
			flashTime = Time.time+1f;
			flashPos = Mathf.Repeat(flashPos+1, 6);
		}
		
		if (flashPos == 0)
			GUI.color = new Color(animA,1,animA,0.75f);
		
		
		float logoWidth = ScreenHeight*0.17f*((float)tex_CharLogoPrev.width/(float)tex_CharLogoPrev.height);
		
		// The column starts 0.17 screen heights right of centre at 0.34 screen heights down. It is
		// as wide as tex_CharLogoPrev scaled to 0.17 screen heights high, and each row is 0.025
		// screen heights tall.
		Rect bttnPosition = new Rect(ScreenWidth/2 + ScreenHeight*0.17f, ScreenHeight*0.34f, logoWidth, ScreenHeight*0.025f);
		
		// Each button plays the click sound after asking the platform to open its page in the
		// browser.
		if (GUI.Button(bttnPosition , new GUIContent("TWEET about BrokenEarth", "Help spread the word by tweeting about our game!"), GUIstyle_Main)) {
			Application.OpenURL("http://clicktotweet.com/z4P5d");
			uiSnd_bttnClick();
		}
		// Moving y down by one row height stacks the next button directly below with no gap.
		bttnPosition.y += bttnPosition.height;
		

		GUI.color = Color.white;
		if (flashPos == 1) {
			GUI.color = new Color(animA,1,animA,0.75f);
		}
		
		if (GUI.Button(bttnPosition , new GUIContent("LIKE BrokenEarth on Facebook", "Follow BrokenEarth on Facebook to get updates before everyone else. New versions, giveaways and links to all other BrokenEarth sites."), GUIstyle_Main)) {
			Application.OpenURL("https://www.facebook.com/ExampleStudio");
			uiSnd_bttnClick();
		}
		bttnPosition.y += bttnPosition.height;
		

		GUI.color = Color.white;
		if (flashPos == 2) {
			GUI.color = new Color(animA,1,animA,0.75f);
		}
		
		if (GUI.Button(bttnPosition , new GUIContent("DONATE towards development", "Helps towards improving the game's graphics and performance by getting less restricted softwares. Also stops us from getting kicked out of our houses, that counts! :3"), GUIstyle_Main)) {
			Application.OpenURL("https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID");
			uiSnd_bttnClick();
		}
		bttnPosition.y += bttnPosition.height;
		

		GUI.color = Color.white;
		if (flashPos == 3) {
			GUI.color = new Color(animA,1,animA,0.75f);
		}
		
		if (GUI.Button(bttnPosition , new GUIContent("VOTE to get BrokenEarth on Steam", "Helps us get the game on steam which increases the amount of players you get battle with."), GUIstyle_Main)) {
			Application.OpenURL("http://steamcommunity.com/sharedfiles/filedetails/?id=136740699");
			uiSnd_bttnClick();
		}
		bttnPosition.y += bttnPosition.height;
		

		GUI.color = Color.white;
		if (flashPos == 4) {
			GUI.color = new Color(animA,1,animA,0.75f);
		}
		
		if (GUI.Button(bttnPosition , new GUIContent("WATCH trailers and videos on YouTube", "Watch latest videos and trailers of the game as well as submitting your own epic gameplays."), GUIstyle_Main)) {
			Application.OpenURL("http://www.youtube.com/user/ExampleStudio?feature=mhee");
			uiSnd_bttnClick();
		}
		bttnPosition.y += bttnPosition.height;

		

		GUI.color = Color.white;
		if (flashPos == 5) {
			GUI.color = new Color(animA,1,animA,0.75f);
		}
		
		if (GUI.Button(bttnPosition, new GUIContent("PLAY newest version of BrokenEarth", "Play the game the way it was mean to be played on the BrokenEarth website."), GUIstyle_Main)) {
			Application.OpenURL("http://www.game-site.example/");
			uiSnd_bttnClick();
		}
		GUI.color = Color.white;
		
		// UpperLeft is restored here because GUIstyle_Main is shared with the other screens.
		GUIstyle_Main.alignment = TextAnchor.UpperLeft;
	}
	
	/// <summary>
	/// The download page is opened before Application.Quit is called, so the browser request is
	/// made before the game exits.
	/// </summary>
	private void requestGameUpdate() {
		uiSnd_bttnClick();
		Application.OpenURL("http://forum.example/download-here-t2302812.html");
		Application.Quit();
	}
	
	/// <summary>
	/// GameObject.Find returns null when no active object has the name "BE_logo", and the
	/// SendMessage call would then throw.
	/// </summary>
	private void goto_mainmenu() {
		currentGameMenu = GameMenu_MainMenu;
		GameObject.Find("BE_logo").SendMessage("Activate");
	}
	
	/// <summary>
	/// Sends "Deactivate" to the object that goto_mainmenu sent "Activate" to. currentGameMenu is
	/// left for the caller to change.
	/// </summary>
	private void leave_mainmenu() {
		GameObject.Find("BE_logo").SendMessage("Deactivate");
	}
	
	/// <summary>
	/// Passes straight to NETManagement_Script.NET_startExtraction with no state of its own.
	/// </summary>
	void StartExtraction() {
		NETManagement_Script.NET_startExtraction();
	}

}
