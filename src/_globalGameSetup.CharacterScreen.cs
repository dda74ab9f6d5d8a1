/*
 * Handles the character screen: it tints the preview avatar's materials, applies selections and
 * purchases of colors, equipment, accessories and emblems, turns owned items back into resources,
 * and draws the player's profile panel. The same type codes appear throughout: -1 ability, 0
 * color, 1 equipment, 2 accessory, 3 emblem. The charScrn_*Select and *Buy wrappers pass those
 * codes, with the current menu group and selected button, to
 * DATAManagementScript.store_requestPurchase. get_PrevArmorMats fills prevGO_MaterialList in
 * pairs, and update_PrevArmorColor depends on that pairing. displayProfileInfo uses Unity's
 * immediate-mode GUI calls, so it only works during OnGUI.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour {

	//ARMOR
	public void get_PrevArmorMats(int priColor, int secColor){
		// GetComponentsInChildren<Transform> also returns the preview object's own root transform,
		// so the root is checked by name and tag like any child.
		Transform[] TRS_armorRender = charScrn_AvatarPrevGO.GetComponentsInChildren<Transform>();
		foreach(Transform rend in TRS_armorRender){
			if(rend.name == "BaseModel"){
				// Materials are always added two at a time, primary slot first and secondary slot
				// second. BaseModel uses material slots 0 and 2, so it needs at least three
				// materials. Accessories use slots 0 and 1. The list is appended to, not cleared
				// here.
				prevGO_MaterialList.Add(rend.renderer.materials[0]);
				prevGO_MaterialList.Add(rend.renderer.materials[2]);
			}
			//accessories
			else if(rend.tag=="accessory")
			{
				prevGO_MaterialList.Add(rend.renderer.materials[0]);
				prevGO_MaterialList.Add(rend.renderer.materials[1]);
			}
		}
		update_PrevArmorColor(0, priColor);
		update_PrevArmorColor(1, secColor);
	}
	/// <summary>
	/// Group 0 tints the even indices and Group 1 tints the odd ones. For example, with four
	/// materials, Group 1 recolors indices 1 and 3. This relies on the list length being even,
	/// which holds because materials are only added in pairs.
	/// </summary>
	private void update_PrevArmorColor(int Group, int colorID){
		for(int i= 0; i < prevGO_MaterialList.Count; i+=2){
			// Renderer.materials hands out per-renderer material instances, so the tint only
			// affects the preview renderers that were collected.
			prevGO_MaterialList[i+Group].color = GAME_playerColorArr[colorID];
		}
	}
	//ARMOR
	
	public void charScrn_doSelection(int type, int _group, int index){
		// An ability change rebuilds the preview using the current first accessory and both
		// selected colors.
		if(type == -1){
			GAME_playerSelectedAbility = index;
			createPreviewCharacter(GAME_playerSelectedAbility, GAME_playerSelectedAccessory[0], GAME_playerSelectedColorArr[0], GAME_playerSelectedColorArr[1]);
		}else if(type == 0){
			GAME_playerSelectedColorArr[_group] = index;
		}else if(type == 1){
			GAME_playerSelectedEquipment = index;
		}else if(type == 2){
			GAME_playerSelectedAccessory[_group] = index;
		}else if(type == 3){
			// For emblems, _group 0 means background and any other value means foreground. The
			// emblem is marked unlocked even on this selection path.
			if(_group == 0){
				DATAManagementScript.unlockedBackGrounds[index] = true;
			}else{
				DATAManagementScript.unlockedForeGrounds[index] = true;			
			}
			GAME_playerSelectedIconArr[_group] = index;
		}
	}
	/// <summary>
	/// Funds are not checked here. The resource total is simply reduced. Colors and emblems have
	/// one flat cost, while equipment and accessories are priced per index.
	/// </summary>
	public void charScrn_doPurchase(int type, int _group, int index){
		if(type == 0){
			GAME_playerSelectedColorArr[_group] = index;
			DATAManagementScript.unlockedColors[index] = true;
			DATAManagementScript.dat_RESOURCES -= DATAManagementScript.colorCosts;

		}else if(type == 1){
			GAME_playerSelectedEquipment = index;
			DATAManagementScript.unlockedEquipments[index] = true;
			DATAManagementScript.dat_RESOURCES -= PICKUPSManagementScript.equipmentCosts[index];

		}else if(type == 2){
			GAME_playerSelectedAccessory[_group] = index;
			// Accessories are stored as an int count rather than a bool, and a purchase sets that
			// count to 5.
			DATAManagementScript.unlockedAccessories[index] = 5;
			DATAManagementScript.dat_RESOURCES -= DATAManagementScript.AccessoryCosts[index];

		}else if(type == 3){
			GAME_playerSelectedIconArr[_group] = index;
			if(_group == 0){
				DATAManagementScript.unlockedBackGrounds[index] = true;
			}else{
				DATAManagementScript.unlockedForeGrounds[index] = true;			
			}
			DATAManagementScript.dat_RESOURCES -= DATAManagementScript.emblemCosts;
		}
	}
	//PLAYER VAR
	private void charScrn_AbilitySelect(int abilityType){
		// The chosen ability is passed as the index, with group 0 and no purchase.
		DATAManagementScript.store_requestPurchase(-1, 0, abilityType, false);
	}
	private void charScrn_ColorSelect(){
		// The group comes from characterSelectdMenuOpt, which picks primary or secondary color
		// (emblem background or foreground in the emblem wrappers). The index is the highlighted
		// button.
		DATAManagementScript.store_requestPurchase(0, characterSelectdMenuOpt, charScreenButtonMenu_SelectedButton, false);
	}
	private void charScrn_ColorBuy(){
		DATAManagementScript.store_requestPurchase(0, characterSelectdMenuOpt, charScreenButtonMenu_SelectedButton, true);
	}
	private void charScrn_EquipmentSelect(){
		DATAManagementScript.store_requestPurchase(1, 0, charScreenButtonMenu_SelectedButton, false);
	}
	private void charScrn_EquipmentBuy(){
		DATAManagementScript.store_requestPurchase(1, 0, charScreenButtonMenu_SelectedButton, true);
	}
	private void charScrn_EmblemSelect(){
		DATAManagementScript.store_requestPurchase(3, characterSelectdMenuOpt, charScreenButtonMenu_SelectedButton, false);
	}
	private void charScrn_EmblemBuy(){
		DATAManagementScript.store_requestPurchase(3, characterSelectdMenuOpt, charScreenButtonMenu_SelectedButton, true);
	}
	private void charScrn_AccessoryTypeSelect(){
		// Accessories take their group from accessorySelectdMenuOpt instead of
		// characterSelectdMenuOpt.
		DATAManagementScript.store_requestPurchase(2, accessorySelectdMenuOpt, charScreenButtonMenu_SelectedButton, false);
	}
	private void charScrn_AccessoryTypeBuy(){
		DATAManagementScript.store_requestPurchase(2, accessorySelectdMenuOpt, charScreenButtonMenu_SelectedButton, true);
	}


	private void charScrn_startCrafting(){
		// This flag stays set until charScrn_ConvrtToResource clears it.
		isCRAFTING = true;
	}

	/// <summary>
	/// Refunds 20% of the item's cost, truncated to an int, and removes the unlock. For example, a
	/// cost of 250 returns 50, and a cost of 7 returns 1. menuListVariant uses the same type codes;
	/// variant 1 (equipment) has no branch, so it refunds nothing but still resets the state below.
	/// </summary>
	private void charScrn_ConvrtToResource(){
		//BURN THE THING, OR CAPABILITY, FOR RESOURCE
		if(menuListVariant == 0){
			DATAManagementScript.dat_RESOURCES += (int)(DATAManagementScript.colorCosts * 0.2f);
			DATAManagementScript.unlockedColors[ITEMtoCONVERT] = false;
		}else if(menuListVariant == 2){
			DATAManagementScript.dat_RESOURCES += (int)(DATAManagementScript.AccessoryCosts[ITEMtoCONVERT] * 0.2f);
			DATAManagementScript.unlockedAccessories[ITEMtoCONVERT] = 0;
		}else if(menuListVariant == 3){
			DATAManagementScript.dat_RESOURCES += (int)(DATAManagementScript.emblemCosts * 0.2f);
			if(characterSelectdMenuOpt == 0){
				DATAManagementScript.unlockedBackGrounds[ITEMtoCONVERT] = false;
			}else{
				DATAManagementScript.unlockedForeGrounds[ITEMtoCONVERT] = false;			
			}
		}

		isCRAFTING = false;

		// -1 marks that no item is waiting for conversion.
		ITEMtoCONVERT = -1;
	}

	/// <summary>
	/// align 0 is left, 1 is center and 2 is right. Any other value leaves _startX at 0, which
	/// places the panel on the left. GUI.enabled is saved so the greyed-out state for "free"
	/// players can be undone at the end.
	/// </summary>
	void displayProfileInfo(int align){
		bool lastGuiEnabledSetting;
		lastGuiEnabledSetting = GUI.enabled;
		if(NETManagement_Script.playerTag == "free"){
			GUI.enabled = false;
		}
		// The logo is 17% of the screen height tall, and its width keeps the texture's aspect
		// ratio. For example, a height of 1000 and a 512x256 texture give a width of 170*2 = 340.
		float _startX = 0, prevLogoWidth = ScreenHeight * 0.17f * ((float)tex_CharLogoPrev.width / (float)tex_CharLogoPrev.height);
		// The rect is built from _startX while it is still 0; its x is set once the alignment
		// branches below have computed _startX.
		Rect teamDisRect = new Rect(_startX, ScreenHeight * 0.83f, prevLogoWidth, ScreenHeight * 0.17f);
		// Reputation is recomputed on every draw. For example, 450 XP with a multiplier of 100
		// gives sqrt(4.5) → 2, plus 1, so 3.
		DATAManagementScript.dat_REPUTATION = (int)Mathf.Sqrt(DATAManagementScript.dat_EXPERIENCE / DATAManagementScript.REP_multiplier) + 1;
		
		if(align == 0){//left
			_startX = 0;
		}else if(align == 1){//center
			_startX = (ScreenWidth * 0.5f) - (prevLogoWidth / 2);
		}else if(align == 2){//right
			_startX = ScreenWidth - prevLogoWidth;
		}
		teamDisRect.x = _startX;
		//PLAYER'S PROFILE INFORMATION
		float _labelX = teamDisRect.x + prevLogoWidth / 2 - ScreenHeight * 0.04f;
		float _valueX = teamDisRect.x + prevLogoWidth / 2 + ScreenHeight * 0.1f;
		
		//REPUTATION = floor( sqrt ( current_XP/REP_modifier) ) + 1
		//XP = REP_modifier * (REPUTATION-1)(REPUTATION-1)
		float XP_total = DATAManagementScript.dat_EXPERIENCE + 0.1f;
		// Continuing that example, level 3 starts at 100*2*2 = 400 and ends at 900 XP. So 50.1 XP
		// is available over a span of 100*(3+2) = 500, which equals 900-400 because r²-(r-1)² =
		// 2r-1. That fills about 10% of the bar.
		float REP_startXP = DATAManagementScript.REP_multiplier * (DATAManagementScript.dat_REPUTATION-1)*(DATAManagementScript.dat_REPUTATION-1);
		float REP_maxXP = DATAManagementScript.REP_multiplier * (DATAManagementScript.dat_REPUTATION)*(DATAManagementScript.dat_REPUTATION);
		float XP_available = (DATAManagementScript.dat_EXPERIENCE + 0.1f) - REP_startXP;
		float XP_toNextLevel = DATAManagementScript.REP_multiplier * (DATAManagementScript.dat_REPUTATION+(DATAManagementScript.dat_REPUTATION-1));
		float XP_POST_toNextLevel = XP_available / XP_toNextLevel;//XP POST-PROCESSING
		
		// This value also serves as the row spacing added to _increaseNum for the stat lines
		// below.
		float _decreaseNum = ScreenHeight * 0.02f;
		//display level num (REP)
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
		ScriptExtensions.customLabel(new Rect(teamDisRect.x, teamDisRect.y - (_decreaseNum + GUIstyle_Empty.fontSize), 50, 50), ("REP."), GUIstyle_Empty);
		ScriptExtensions.customLabel(new Rect(teamDisRect.x+ScreenHeight*0.045f, teamDisRect.y - (_decreaseNum + (GUIstyle_Empty.fontSize*2)), 50, 50), (""+DATAManagementScript.dat_REPUTATION), Mathf.FloorToInt(0.04f * ScreenHeight), new Color(1, 0.65f, 0.05f, 1), GUIstyle_Empty);
		//display experience bar
		ScriptExtensions.belnetecGuiBox(new Rect(teamDisRect.x, teamDisRect.y - ((ScreenHeight * 0.02f)), 0.45f * ScreenHeight, 0.016f * ScreenHeight), tex_pixelWhite, new Color(0.3f, 0.3f, 0.3f, 0.5f));
		ScriptExtensions.belnetecGuiBox(new Rect(teamDisRect.x, teamDisRect.y - ((ScreenHeight * 0.02f)), XP_POST_toNextLevel * 0.45f * ScreenHeight, 0.016f * ScreenHeight), tex_pixelWhite, Color.white);
		
		GUIstyle_Empty.alignment = TextAnchor.UpperCenter;
		// The XP text is centered on the bar: 0.225*ScreenHeight is half the bar width and 100 is
		// half of the 200-wide rect.
		ScriptExtensions.customLabel(new Rect(teamDisRect.x+ScreenHeight*0.225f - 100, teamDisRect.y - (ScreenHeight * 0.022f), 200, 50), ((int)XP_total+"/"+REP_maxXP), Mathf.FloorToInt(0.02f * ScreenHeight), GUIstyle_Empty);
		
		// Alignment and color changes on the shared GUIstyle_Empty carry over to later labels,
		// which is why they are reset afterwards.
		GUIstyle_Empty.alignment = TextAnchor.UpperRight;
		GUI.DrawTexture(new Rect(teamDisRect.x+prevLogoWidth/2+ScreenHeight*0.19f, teamDisRect.y - (ScreenHeight * 0.06f), ScreenHeight * 0.04f, ScreenHeight * 0.04f), tex_ResourceIcon, ScaleMode.StretchToFill, true, 1.0f);
		ScriptExtensions.customLabel(new Rect(teamDisRect.x+prevLogoWidth/2+ScreenHeight*0.04f, teamDisRect.y - (ScreenHeight * 0.055f), ScreenHeight * 0.15f, ScreenHeight * 0.1f), ("" +DATAManagementScript.dat_RESOURCES), Mathf.FloorToInt(0.04f * ScreenHeight), new Color(1, 0.65f, 0.05f, 1), GUIstyle_Empty);
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		GUIstyle_Empty.normal.textColor = Color.black;
		
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.025f * ScreenHeight);
		GUI.Label(new Rect(_labelX, teamDisRect.y, 300, 100), "["+NETManagement_Script.playerTag+"]"+NETManagement_Script.playerName, GUIstyle_Empty);
		GUI.color = Color.white;
		GUIstyle_Empty.normal.textColor = Color.white;
		// The logo is drawn after the name label, so it renders on top of anything overlapping it.
		GUI.DrawTexture(teamDisRect, tex_CharLogoPrev, ScaleMode.StretchToFill, true, 0);

		float _increaseNum = ScreenHeight * 0.024f;
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.02f * ScreenHeight);
		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "Wins/Lost:", GUIstyle_Empty);
		// Losses are not stored; they are derived as total games minus wins.
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 300, 100), ""+DATAManagementScript.dat_totWON+" / "+(DATAManagementScript.dat_totGAMES - DATAManagementScript.dat_totWON), GUIstyle_Empty);
		_increaseNum += _decreaseNum;
		//KD ratio
		float _KDratio = 0;
		// With zero deaths the ratio stays 0, which avoids dividing by zero. For example, 9 kills
		// and 4 deaths show 2.25.
		if(DATAManagementScript.dat_totDEATHS != 0){
			_KDratio = ScriptExtensions.roundToDecimal((float)DATAManagementScript.dat_totKILLS / (float)DATAManagementScript.dat_totDEATHS, 2);
		}
		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "KD ratio:", GUIstyle_Empty);
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 300, 100), ""+_KDratio, GUIstyle_Empty);
		_increaseNum += _decreaseNum;

		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "Kills/Deaths:", GUIstyle_Empty);
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 300, 100), ""+DATAManagementScript.dat_totKILLS+" / "+DATAManagementScript.dat_totDEATHS, GUIstyle_Empty);
		_increaseNum += _decreaseNum;

		//Hit/Fired
		float _hitRatio = 0;
		// Accuracy is shown as a ratio, not a percentage. For example, 30 hits from 120 shots show
		// 0.25, and 0 shots show 0.
		if(DATAManagementScript.dat_totFIRED != 0){
			_hitRatio = ScriptExtensions.roundToDecimal((float)DATAManagementScript.dat_totHITS / (float)DATAManagementScript.dat_totFIRED, 2);
		}
		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "Accuracy:", GUIstyle_Empty);
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 310, 100), ""+_hitRatio, GUIstyle_Empty);
		_increaseNum += _decreaseNum;
		
		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "Hits/Fired:", GUIstyle_Empty);
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 300, 100), ""+DATAManagementScript.dat_totHITS+" / "+DATAManagementScript.dat_totFIRED, GUIstyle_Empty);
		_increaseNum += _decreaseNum;
		
		GUI.Label(new Rect(_labelX, teamDisRect.y+_increaseNum, 300, 100), "Challenges:", GUIstyle_Empty);
		GUI.Label(new Rect(_valueX, teamDisRect.y+_increaseNum, 300, 100), ""+DATAManagementScript.dat_totCHALLENGES, GUIstyle_Empty);
		_increaseNum += _decreaseNum;		
		
		
		//ICONS DRAW
		GUI.color = GAME_playerColorArr[GAME_playerSelectedColorArr[0]];
		// The emblem background is tinted with the primary color and the foreground (below) with
		// the secondary color. Both are drawn as squares the height of the logo, at its left edge.
		GUI.DrawTexture(new Rect(teamDisRect.x, teamDisRect.y, teamDisRect.height, teamDisRect.height), GAME_IconsBackGrnd[logoPrev_Arr[0]], ScaleMode.StretchToFill, true, 1.0f);
		
		GUI.color = GAME_playerColorArr[GAME_playerSelectedColorArr[1]];
		GUI.DrawTexture(new Rect(teamDisRect.x, teamDisRect.y, teamDisRect.height, teamDisRect.height), GAME_IconsForeGrnd[logoPrev_Arr[1]], ScaleMode.StretchToFill, true, 1.0f);			
		GUI.color = Color.white;
		// Restores whatever GUI.enabled state the caller had before the "free" check.
		GUI.enabled = lastGuiEnabledSetting;
	}
}
