/*
 * Draws the account screens of the immediate-mode GUI. OnGUI picks one screen from
 * currentGameMenu, calls its display method, and then draws shared overlays (action text, match
 * info, question prompts and the loading spinner) on top. The login form sends the name and a hash
 * of the password to DATAManagementScript.requestLogin. The registration form re-checks every
 * field on each pass, tints a bad field red, and sends all fields to requestRegistration with the
 * five serial parts joined by dashes. Layout scales with screen height; men_bttnOffsetY is a
 * running y cursor that each row advances, and each screen sets the sizes, alignments and
 * backgrounds it needs on the shared GUIStyle objects.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour
{

/// <summary>
/// Unity calls this several times per frame, once for layout, once for repaint and once for each
/// input event, and the whole screen is rebuilt on every call, so any state set here holds only
/// until the next pass.
/// </summary>
void OnGUI(){
	//script for GUI display
	ScreenWidth = Screen.width;
	ScreenHeight = Screen.height;
	
	GUI.skin = this.belnetecGUIskin;
	
	// A dedicated server sees only its own menu; the return skips the account screens, the prompts
	// and the overlays.
	if(GAME_isDEDICATED){
		displayDedicatedServerMenu();
		return;
	}
	
	// While a level loads, the spinner is the only thing drawn.
	if(GAME_isLOADING){	//if we're loading a level, only show loading icon
		GUI.enabled = false;
		loadingMessage = "loading";
		displayLoadingIcon();
		return;
	}
	
	//check if there are question prompts
	
	if(promptActive || displayCampStats){	//there is an active prompt or booting to human-player menu
		// MENU_ACTIVE is false whenever a prompt or the match stats screen sits over the menu; the
		// match stats screen is drawn here with input disabled.
		MENU_ACTIVE = false;
		GUI.enabled = false;
		if(displayCampStats){
			displayMatchStatsScreen();
		}
		
	}else{
		//nothing queued or active
		MENU_ACTIVE = true;
		GUI.enabled = false;
	}
	
	// GUI.enabled is switched back on unconditionally here, so the disabling above only affects
	// what was drawn in between.
	GUI.enabled = true;
	
	
	// hoveringButton holds the tooltip read on the previous repaint. A change to a non-empty
	// tooltip plays the hover sound once. The stamp is frozen while a prompt is open.
	if((uiBttnIDStamp != hoveringButton) && !promptActive){
		uiBttnIDStamp = hoveringButton;
		if(uiBttnIDStamp.Length > 0){
		uiSnd_bttnOver();
		}
	}
	
	// Greys out and blocks the screen below while a prompt or the loading overlay is shown.
	if(promptActive || menuLoading){	    //disable menu GUI
		GUI.enabled = false;
		
	}

	//common display
	this.GUIstyle_Main.normal.background = null;
	// The styles are reset on every pass because the screens below change their backgrounds,
	// alignment and font sizes in place.
	this.GUIstyle_Main.hover.background = tex_BttnOvr_empty;
	GUIstyle_Empty.normal.background = tex_BttnOvr_empty;
	GUIstyle_Empty.hover.background = tex_BttnOvr_empty;
	
	GUIstyle_Sub.hover.background = tex_BttnOvr_fade;
	
	GUIstyle_Main.alignment = TextAnchor.UpperLeft;
	GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;
	GUIstyle_Main.normal.textColor = Color.white;
	
	
	
	// Exactly one screen is drawn per pass. A currentGameMenu value that matches none of these
	// draws no screen, but the overlays below still run.
	if(currentGameMenu == GameMenu_Login){	 	//login menu
		displayLoginMenu();
		
	}else if(currentGameMenu == GameMenu_Register){  //registration menu
		displayRegistrationMenu();
		
	}else if(currentGameMenu == GameMenu_Serial){
		displaySerialMenu();
		
	}else if(currentGameMenu == GameMenu_Forgotten){
		displayResendForgottenMenu();
		
	}else if(currentGameMenu == GameMenu_ChangePass){
		displayResendChangePassMenu();
		
	}else if(currentGameMenu == GameMenu_MainMenu){		//mainmenu
		displayMainMenu();
		
	}else if(currentGameMenu == GameMenu_HostGame){
		displayHostGameMenu();
		
	}else if(currentGameMenu == GameMenu_JoinGame){
		displayJoinGameMenu();
		
	}else if(currentGameMenu == GameMenu_TeamSelect){
		displayTeamSelectionMenu();
		
	}else if(currentGameMenu == GameMenu_Preferences){
		displayPreferencesMenu();
		
	}else if(currentGameMenu == GameMenu_Ingame){
		displayIngameMenu();
		
	}else if(currentGameMenu == GameMenu_playing){	//ingame HUD
		display_ingameHUD();
		
	}else if(currentGameMenu == GameMenu_EndGame){
		displayEndGameMenu();
	}else if(currentGameMenu == GameMenu_Character){
		displayCharacterMenu();
	}
	
	// The mouse is re-enabled on every pass for every screen except the in-game HUD.
	if(currentGameMenu != GameMenu_playing){
		enableMouse();
	}
	
	//element that detects if we're hovering above anythign (used for hover sounds)
	if(Event.current.type == EventType.Repaint ){
		hoveringButton = GUI.tooltip;
	}
	
	if(hoveringButton.Length > 0){
		doScrollableButtons();
	}
	
	// The overlays are drawn after the screen so they sit on top of it. The loading icon comes
	// last and covers everything else.
	guiDraw_ActionText();
	guiDraw_MatchInfoText();
	QuestionPrompt_Display();
	if(menuLoading){
		displayLoadingIcon();
	}
}

/// <summary>
/// Sets the flag that makes OnGUI disable the menu and draw the spinner with this message. Nothing
/// in this file clears menuLoading again.
/// </summary>
public void doMenuLoading(string msg){
	menuLoading = true;
	loadingMessage = msg;
}

/// <summary>
/// Dims the whole screen, prints loadingMessage above the centre, and draws a 60-pixel icon at the
/// centre, rotated about the screen centre.
/// </summary>
void displayLoadingIcon(){
	GUI.enabled = false;
	// Resetting GUI.matrix to identity stops any rotation left over from earlier drawing from
	// carrying into this overlay.
	GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f,1f,1f));
	ScriptExtensions.belnetecGuiBox(new Rect(0,0,Screen.width,Screen.height),tex_pixelWhite, new Color(0.1f,0.1f,0.1f,0.6f));
	
	// The label is 0.3×height wide and centred on x. At 1920×1080 this gives x = 960 − 162 = 798,
	// width 324, and y = 540 − 60 = 480.
	ScriptExtensions.customLabel(new Rect(Screen.width/2 - 0.15f*ScreenHeight, Screen.height/2 - 50 - 10, 0.3f*ScreenHeight, 50f),
	loadingMessage ,GUIstyle_Empty);
	pivotPoint = new Vector2(Screen.width/2, Screen.height/2);
	GUIUtility.RotateAroundPivot(loadicn_RotAngle, pivotPoint);
	// The angle advances in steps of 40° at most once every 0.12 s, about 333° per second, so the
	// spin rate does not depend on how often OnGUI runs.
	if(Time.time > spinDelay){
	loadicn_RotAngle += 40f;
	spinDelay = Time.time + 0.12f;
	}
	GUI.DrawTexture(new Rect(Screen.width/2 - 30 , Screen.height/2 - 30,60f,60f) , 
		tex_icn_loading, ScaleMode.ScaleAndCrop, true, 1.0F);
	GUIUtility.RotateAroundPivot(MainMenuRotAngle, pivotPoint);
}

/// <summary>
/// At 1920×1080, defBttnPosX = 960 − 270 = 690 and the first row sits at 0.41×1080 ≈ 443 px. Every
/// later row adds a fraction of the height to men_bttnOffsetY.
/// </summary>
void displayLoginMenu(){

GUI.DrawTexture(new Rect(0,0,ScreenWidth,ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1.0F);
	defBttnPosX = Screen.width*0.5f - 0.25f*ScreenHeight;//calculate relative position for button display
	defBttnPosY = Screen.height*0.4f;//calculate relative position for button display
	men_bttnOffsetY = 0.41f;//start by first registration button (calculate relative bttn y)
	//define font sizes (matching scale)
	GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.028f * ScreenHeight);
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
	GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.022f * ScreenHeight);
	GUIstyle_Sub.alignment = TextAnchor.UpperLeft;
	ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.39f, 0.6f*ScreenHeight, 0.3f*ScreenHeight),tex_pixelWhite, new Color(0f,0f,0f,0.3f));
	
	//####
	//HELP INFO DISPLAY
	//####
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.5f*ScreenHeight, 0.04f*ScreenHeight), "Account Information", GUIstyle_Empty);
	men_bttnOffsetY += 0.04f;
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f * ScreenHeight);
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.7f*ScreenHeight, 0.04f*ScreenHeight), this.Help_Login, GUIstyle_Main);
	men_bttnOffsetY += 0.04f;
	//####
	//END INFO HELP DISPLAY
	//PRESENT FIELDS
	//####
	GUIstyle_Empty.normal.background = null;
	GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.5f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent("Username", "Your account username."), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	// The field caps the name at 15 characters. filterBannedWords then runs on every pass, so its
	// output is what the field shows on the next pass.
	NETManagement_Script.playerName = GUI.TextField(new Rect(defBttnPosX + 0.12f*ScreenHeight
		, ScreenHeight*men_bttnOffsetY,	0.39f*ScreenHeight, 0.025f*ScreenHeight),	NETManagement_Script.playerName, 15, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	NETManagement_Script.playerName = ScriptExtensions.filterBannedWords(NETManagement_Script.playerName, true);
	men_bttnOffsetY += 0.03f;
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.5f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent("Password", "Your account password."), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	NETManagement_Script.playerPass = GUI.PasswordField(new Rect(defBttnPosX + 0.12f*ScreenHeight
		, ScreenHeight*men_bttnOffsetY,	0.39f*ScreenHeight, 0.025f*ScreenHeight), NETManagement_Script.playerPass, '*', 20, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	men_bttnOffsetY += 0.04f;
	//present submit button
	GUI.backgroundColor = new Color(0.5f,1f,0.5f,1f);
	
	GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
	GUIstyle_Main.normal.background = GUIstyle_Sub.normal.background;
	GUIstyle_Main.hover.background = GUIstyle_Sub.hover.background;
	if(GUI.Button(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY, 	
		0.51f*ScreenHeight, 0.035f*ScreenHeight),new GUIContent("L O G I N", "Attempts to login using the entered details"),GUIstyle_Main)){
		this.uiSnd_bttnClick();
		// A click with a name of 2 or fewer characters, or a password of 3 or fewer, only plays
		// the click sound. For example, "abc" with "abcd" is the shortest pair that gets sent.
		if((NETManagement_Script.playerName.Length > 2) && (NETManagement_Script.playerPass.Length > 3)){
		// requestLogin receives playerPassHash, the Md5Sum of the password, not the password
		// itself.
		NETManagement_Script.playerPassHash = ENCRYPTIONScript.Md5Sum(NETManagement_Script.playerPass);
		DATAManagementScript.requestLogin(NETManagement_Script.playerName, NETManagement_Script.playerPassHash);
		
		// The saveDetails flag is stored on every accepted attempt. The name and password are
		// written only when it is set, and nothing here removes them when it is unset.
		PlayerPrefsX.SetBool("saveDetails",NETManagement_Script.saveDetails);
		if(NETManagement_Script.saveDetails){
			PlayerPrefs.SetString("PlayerName", NETManagement_Script.playerName);
			PlayerPrefs.SetString("playerPass" , NETManagement_Script.playerPass);
		}
		}
	}
	// These restore the shared style after the button, so the rows below draw with no background.
	GUIstyle_Main.alignment = TextAnchor.UpperLeft;
	GUIstyle_Main.normal.background = null;
	GUIstyle_Main.hover.background = null;
	GUI.backgroundColor = Color.white;
	
	//save details check box
	men_bttnOffsetY += 0.05f;
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
	GUIstyle_Main.alignment = TextAnchor.UpperLeft;
	GUIstyle_Main.alignment = TextAnchor.MiddleLeft;
	// The checkbox takes its off and on images from the Empty style's normal and onNormal
	// backgrounds. The normal background is cleared right after, so later Empty-style labels show
	// no box.
	GUIstyle_Empty.normal.background = this.tex_chckbox_off;
	GUIstyle_Empty.onNormal.background = this.tex_chckbox_on;
	NETManagement_Script.saveDetails = GUI.Toggle(new Rect(Screen.width*0.5f + 0.11f*ScreenHeight , ScreenHeight*men_bttnOffsetY
		,0.03f*ScreenHeight, 0.03f*ScreenHeight), NETManagement_Script.saveDetails, new GUIContent(string.Empty,"Saves your details for future attempts."), GUIstyle_Empty);
	GUIstyle_Empty.normal.background = null;
	GUI.Label(new Rect(Screen.width*0.5f + 0.11f*ScreenHeight + ScreenHeight*0.04f , ScreenHeight*men_bttnOffsetY
		, 0.4f*ScreenHeight, 0.03f*ScreenHeight), new GUIContent("Save login",string.Empty), GUIstyle_Main);
	GUIstyle_Main.alignment = TextAnchor.UpperLeft;
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
	//present password reset button
	if(GUI.Button(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.2f*ScreenHeight, 0.02f*ScreenHeight),new GUIContent("Reset password?","Re-sends login details to your email"), GUIstyle_Main)){
	  // The new screen appears on the next OnGUI pass, because the dispatch in OnGUI has already
	  // run for this pass.
	  this.currentGameMenu = this.GameMenu_Forgotten;
	  this.uiSnd_bttnClick();  
	}
	
	//present password change button
	men_bttnOffsetY += 0.025f;
	if(GUI.Button(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.2f*ScreenHeight, 0.02f*ScreenHeight),new GUIContent("Change password","Allows you to change your password."), GUIstyle_Main)){

	  this.currentGameMenu = this.GameMenu_ChangePass;
	  this.uiSnd_bttnClick();  

	}
	
	men_bttnOffsetY += 0.025f;
	// The platform test comes first, so on the web players the && short-circuits and the button is
	// never drawn.
	if(Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer
		&& GUI.Button(new Rect(Screen.width*0.5f + 0.11f*ScreenHeight,
	 ScreenHeight*men_bttnOffsetY , 0.15f*ScreenHeight, 0.04f*ScreenHeight),
	  new GUIContent("Close to windows"," Depress the developers by leaving the game before login in :("), GUIstyle_Main)){
	   Application.Quit();
	}
	
	// 0.9 + 0.12·sin gives 0.78 to 1.02, which the clamp cuts to 0.78 to 1.0. The colour therefore
	// pulses with a period of about 0.9 s, and blue (breathCol − 0.3) runs from 0.48 to 0.7.
	float breathCol = Mathf.Clamp(0.9f + Mathf.Sin(Time.time*7f)*0.12f, 0.7f, 1f);
	//Registration button
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.035f * ScreenHeight);
	GUIstyle_Main.alignment = TextAnchor.MiddleCenter;
	GUI.color = new Color(1f,breathCol,breathCol-0.3f,1f);
	
	ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.693f, 0.6f*ScreenHeight, 0.06f*ScreenHeight),tex_pixelWhite, new Color(0f,0f,0f,0.3f));
	if(GUI.Button(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.693f, 0.6f*ScreenHeight, 0.06f*ScreenHeight),new GUIContent("REGISTER YOUR PLAYER", "Create a new player account. Registered players can unlock items.")
		, GUIstyle_Main)){
	  currentGameMenu = GameMenu_Register;
	}
	
	// White is restored here so the tint stays on the register button alone.
	GUI.color = Color.white;
	if(Application.isWebPlayer || Application.isEditor){
		//Play as guest button
		ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.757f, 0.6f*ScreenHeight, 0.06f*ScreenHeight),tex_pixelWhite, new Color(0f,0f,0f,0.3f));
		if(GUI.Button(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.757f, 0.6f*ScreenHeight, 0.06f*ScreenHeight),new GUIContent("PLAY AS GUEST", "You just want to see the game and cant be bothered registering. You cannot unlock anything however."), GUIstyle_Main)){
	  // Random.Range with ints excludes the upper bound, so guest names run from Guest1 to
	  // Guest998. The guest then goes straight to doLogin, with no request to the account service.
	  NETManagement_Script.playerName = "Guest"+ Random.Range(1,999);
	  NETManagement_Script.playerTag = "lazy";
	  this.doLogin();
		}
	}
	
	handleHelpInfoDisplay();
}

/// <summary>
/// Uppercases and strips spaces from a local copy only to measure its length; the caller's string
/// is unchanged. For example, "ab cde" becomes "ABCDE" (5) and passes, while "AB C" becomes "ABC"
/// and fails. A failure tints the next drawn control red. Because isValid is passed in and only
/// ever set to false, one short part keeps the result false for the rest of the chain.
/// </summary>
bool serialkey_processBox(string key, bool isValid){
	key = key.ToUpper();
	key = key.Replace(" ",string.Empty);
	if(key.Length < 5){
		GUI.backgroundColor = Color.red;
		isValid = false;
	}
	return isValid;
}

/// <summary>
/// Validity is rebuilt from scratch on every pass, using the values typed up to the previous pass.
/// Each check runs just before its field is drawn, so the red tint lands on that field and is reset
/// to white afterwards.
/// </summary>
void displayRegistrationMenu(){
	GUI.DrawTexture(new Rect(0,0,ScreenWidth,ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1.0F);
	defBttnPosX = Screen.width*0.5f - 0.275f*ScreenHeight;//calculate relative position for button display
	defBttnPosY = Screen.height*0.4f;//calculate relative position for button display
	float relBttnPosX = defBttnPosX+ScreenHeight*0.15f;//calculate relative position for button display
	bool detailsValid = true;
	bool keyValid = true;
	
	men_bttnOffsetY = 0.41f;//start by first registration button (calculate relative bttn y)
	//define font sizes (matching scale)
	GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.028f * ScreenHeight);
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
	GUIstyle_Sub.fontSize = Mathf.FloorToInt(0.020f * ScreenHeight);
	
	Event currentEvent = Event.current;
	// The Caps Lock state comes from the current event, so the warning appears and disappears with
	// the key.
	if(currentEvent.capsLock){
	GUIstyle_Sub.alignment = TextAnchor.UpperRight;
	GUI.color = Color.red;
	GUI.Label(new Rect(Screen.width*0.5f + 0.07f*ScreenHeight , ScreenHeight*men_bttnOffsetY
	, 0.2f*ScreenHeight, 0.04f*ScreenHeight), "[CAPSLOCK IS ON]", GUIstyle_Empty);
	GUI.color = Color.white;
	}
	GUIstyle_Empty.normal.background = null;
	GUIstyle_Sub.alignment = TextAnchor.MiddleCenter;
	ScriptExtensions.belnetecGuiBox(new Rect(Screen.width*0.5f - 0.3f*ScreenHeight , ScreenHeight*0.39f, 0.6f*ScreenHeight, 0.34f*ScreenHeight),tex_pixelWhite, new Color(0f,0f,0f,0.3f));
	
	//Title
	GUIstyle_Main.fontSize = Mathf.FloorToInt(0.025f * ScreenHeight);
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.5f*ScreenHeight, 0.04f*ScreenHeight), "Register a new player", GUIstyle_Empty);
	men_bttnOffsetY += 0.05f;
	GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.022f * ScreenHeight);
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.5f*ScreenHeight, 0.04f*ScreenHeight), this.Help_Registration, GUIstyle_Main);
	men_bttnOffsetY += 0.04f;
	
	//##
	//PRESENT FIELDS
	//##
	if(reg_fullname.Length < 3){
		GUI.backgroundColor = Color.red;
		detailsValid = false;
	}
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Full name", "Your actual name, this will NOT be shown ingame"), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	reg_fullname = GUI.TextField(new Rect(relBttnPosX , ScreenHeight*men_bttnOffsetY	, 0.39f*ScreenHeight, 0.025f*ScreenHeight),	reg_fullname, 25, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	reg_fullname = ScriptExtensions.filterBannedWords(reg_fullname, false);
	men_bttnOffsetY += 0.03f;
	GUI.backgroundColor = Color.white;
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Serial Key", "The key you've either received or gotten when you purchased the game. Do not share this with anyone. "), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	
	float serialFieldRelDist;
	serialFieldRelDist = 0;
	// The five serial boxes are 0.078×height apart and 0.077×height wide, leaving a 0.001×height
	// gap. At a height of 1080 that is 84.24 px apart and 83.16 px wide, with 5 characters in each
	// box.
	keyValid = serialkey_processBox(reg_serialkey1, keyValid);
	reg_serialkey1 = GUI.TextField(new Rect(relBttnPosX + serialFieldRelDist , ScreenHeight*men_bttnOffsetY,
		0.077f*ScreenHeight	, 0.025f*ScreenHeight),	reg_serialkey1, 5, GUIstyle_Sub);
	serialFieldRelDist += 0.078f*ScreenHeight;
	GUI.backgroundColor = Color.white;
	keyValid = serialkey_processBox(reg_serialkey2, keyValid);
	reg_serialkey2 = GUI.TextField(new Rect(relBttnPosX + serialFieldRelDist , ScreenHeight*men_bttnOffsetY,
		0.077f*ScreenHeight	, 0.025f*ScreenHeight),	reg_serialkey2, 5, GUIstyle_Sub);
	serialFieldRelDist +=  0.078f*ScreenHeight;
	GUI.backgroundColor = Color.white;
	keyValid = serialkey_processBox(reg_serialkey3, keyValid);
	reg_serialkey3 = GUI.TextField(new Rect(relBttnPosX + serialFieldRelDist , ScreenHeight*men_bttnOffsetY,
		0.077f*ScreenHeight	, 0.025f*ScreenHeight),	reg_serialkey3, 5, GUIstyle_Sub);
	serialFieldRelDist +=  0.078f*ScreenHeight;
	GUI.backgroundColor = Color.white;
	keyValid = serialkey_processBox(reg_serialkey4, keyValid);
	reg_serialkey4 = GUI.TextField(new Rect(relBttnPosX + serialFieldRelDist , ScreenHeight*men_bttnOffsetY,
		0.077f*ScreenHeight	, 0.025f*ScreenHeight),	reg_serialkey4, 5, GUIstyle_Sub);
	serialFieldRelDist +=  0.078f*ScreenHeight;
	GUI.backgroundColor = Color.white;
	keyValid = serialkey_processBox(reg_serialkey5, keyValid);
	reg_serialkey5 = GUI.TextField(new Rect(relBttnPosX + serialFieldRelDist , ScreenHeight*men_bttnOffsetY,
		0.077f*ScreenHeight	, 0.025f*ScreenHeight),	reg_serialkey5, 5, GUIstyle_Sub);
	serialFieldRelDist += 0.078f*ScreenHeight;
	
	GUIstyle_Empty.normal.textColor = Color.green;
	GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.022f * ScreenHeight);
	// serialFieldRelDist now points past the fifth box, so this note starts right after it.
	GUI.Label(new Rect(relBttnPosX + serialFieldRelDist, ScreenHeight*men_bttnOffsetY
		, 0.4f*ScreenWidth, 0.025f*ScreenHeight), " - LEAVE EMPTY TO PLAY FREE", GUIstyle_Empty);
	GUIstyle_Empty.normal.textColor = Color.white;

	men_bttnOffsetY += 0.03f;
	GUI.backgroundColor = Color.white;
	if(reg_username.Length < 3){
		GUI.backgroundColor = Color.red;
		detailsValid = false;
	}
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" User name", "Name everyone will identify you by"), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	reg_username = GUI.TextField(new Rect(relBttnPosX , ScreenHeight*men_bttnOffsetY
		,	0.39f*ScreenHeight, 0.025f*ScreenHeight),	reg_username, 15, GUIstyle_Sub );
	GUIstyle_Empty.normal.textColor = Color.white;
	reg_username = ScriptExtensions.filterBannedWords(reg_username, true);
	men_bttnOffsetY += 0.03f;

	GUI.backgroundColor = Color.white;
	// The email needs at least 4 characters including an '@'. For example, "a@b" fails on length
	// and "a@bc" passes.
	if((reg_email.Length < 4) || !(reg_email.IndexOf("@") > -1)){
		GUI.backgroundColor = Color.red;
		detailsValid = false;
	}
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Email", "Enter a valid email address"), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	reg_email = GUI.TextField(new Rect(relBttnPosX , ScreenHeight*men_bttnOffsetY
		,	0.39f*ScreenHeight, 0.025f*ScreenHeight),	reg_email, 42, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	men_bttnOffsetY += 0.03f;
	GUI.backgroundColor = Color.white;
	if(reg_password.Length < 5){
		GUI.backgroundColor = Color.red;
		detailsValid = false;
	}
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Password", "Your account password. Must be atleast 5 characters\t"), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	reg_password = GUI.PasswordField(new Rect(relBttnPosX , ScreenHeight*men_bttnOffsetY
		,	0.39f*ScreenHeight, 0.025f*ScreenHeight),	reg_password,'*',20, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	men_bttnOffsetY += 0.03f;
	GUI.backgroundColor = Color.white;
	// The field allows at most 4 characters and the check needs 4, so a valid tag has exactly 4.
	// If filterBannedWords shortens the tag, the next pass flags it.
	if(reg_gametag.Length < 4 ){
		GUI.backgroundColor = Color.red;
		detailsValid = false;
	}
	GUI.Label(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.55f*ScreenHeight, 0.04f*ScreenHeight), new GUIContent(" Game tag", "4 digit call sign for easy identification"), GUIstyle_Main);
	GUIstyle_Empty.normal.textColor = Color.black;
	reg_gametag = GUI.TextField(new Rect(relBttnPosX , ScreenHeight*men_bttnOffsetY
		,	0.39f*ScreenHeight, 0.025f*ScreenHeight),	reg_gametag,4, GUIstyle_Sub);
	GUIstyle_Empty.normal.textColor = Color.white;
	reg_gametag = ScriptExtensions.filterBannedWords(reg_gametag, true);
	men_bttnOffsetY += 0.04f;
	
	GUI.backgroundColor = Color.white;
	
	//Registration button
	GUIstyle_Main.normal.background = null;
	if(GUI.Button(new Rect(defBttnPosX , ScreenHeight*men_bttnOffsetY
		, 0.15f*ScreenHeight, 0.04f*ScreenHeight),new GUIContent("Register", "Attempts to login using the entered details")
		, GUIstyle_Main)){
	  this.uiSnd_bttnClick();
	  // Only detailsValid gates the request. The serial parts are sent joined by dashes, for
	  // example "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY".
	  if(detailsValid){
		DATAManagementScript.requestRegistration(reg_fullname, reg_username, reg_email,
		reg_password, reg_gametag, (reg_serialkey1+"-"+reg_serialkey2+"-"+reg_serialkey3+"-"+reg_serialkey4+"-"+reg_serialkey5));
		
		PlayerPrefsX.SetBool("saveDetails",NETManagement_Script.saveDetails);
		// When Save login is set, the new account's username and password are stored, so the login
		// form can be filled from them.
		if(NETManagement_Script.saveDetails){
		PlayerPrefs.SetString("PlayerName", reg_username);
		PlayerPrefs.SetString("playerPass" , reg_password);
		}
	  }else{
		AlertPrompt_Create("Some fields were not correctly filled!");
	  }
	}
	
	//cancel button
	if(GUI.Button(new Rect(Screen.width*0.5f + 0.2f*ScreenHeight, ScreenHeight*men_bttnOffsetY ,0.11f*ScreenHeight, 0.04f*ScreenHeight),new GUIContent("Cancel", "Return to login screen"), GUIstyle_Main)){
	  // Returns to the login form. The reg_ fields keep their text, so reopening registration
	  // shows it again.
	  currentGameMenu = GameMenu_Login;
	  this.uiSnd_bttnClick();
	}
	handleHelpInfoDisplay();
}
}
