/*
 * Draws two immediate-mode Unity GUI screens: the character customization menu and the team
 * selection grid. It also holds the match-option toggles and builds the strings that describe a
 * hosted server for the server list. Each draw method rebuilds its whole layout on every call from
 * ScreenWidth and ScreenHeight, so all positions scale with the screen. The shared GUIStyle
 * objects, GUI.color and GUI.enabled are changed while drawing and are reset before the method
 * returns. In the character menu, menuListVariant selects the active tab and isCRAFTING selects
 * crafting mode; a click either applies an unlocked item through a charScrn_ method or opens a
 * QuestionPrompt. Most option toggles call DATAManagementScript.saveGameOptions after changing
 * their MATCH_ field.
 */
using UnityEngine;

public partial class _globalGameSetup : MonoBehaviour {

	/// <summary>
	/// Draws the whole character screen on each call: the left tab column, the rotate slider, a
	/// scroll grid of up to 30 item slots and an optional help panel. The slot loop decides each
	/// slot's look and click action from menuListVariant, isCRAFTING and the DATAManagementScript
	/// unlock tables.
	/// </summary>
	void displayCharacterMenu() {
		GUI.DrawTexture( new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1.0f);

		// With the background cleared, the title and tab buttons below draw as plain text; the
		// slot loop sets its own background per slot.
		GUIstyle_Main.normal.background = null;
		
		// draw grey box behind menu
		Rect actualGreyBox = new Rect(ScreenWidth - ScreenHeight*0.9f * ((float)tex_CharOptBox.width/(float)tex_CharOptBox.height),ScreenHeight*0.07f ,
		                              ScreenHeight*0.9f * ((float)tex_CharOptBox.width/(float)tex_CharOptBox.height),
		                              ScreenHeight*0.9f);
		// The box is 0.9 of the screen height tall and keeps the texture's aspect ratio,
		// right-aligned 7% from the top. For example, ScreenHeight 1000 and a 512x1024 texture
		// give a box 450 wide at x = ScreenWidth - 450. Its x and width also place the option
		// panels and the scroll view.
		GUI.DrawTexture( actualGreyBox, tex_CharOptBox, ScaleMode.StretchToFill, true, 1.0f);
		
		// Display player name etc (top left)
		displayProfileInfo(1);
		
		// "PLAYER"
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.05f * ScreenHeight);
		GUI.Label(new Rect(ScreenWidth*0.01f, ScreenHeight*0.01f, 0.5f*ScreenHeight, 0.1f*ScreenHeight), "PLAYER",GUIstyle_Main);
		
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		
		// The tab buttons stack by adding to this fraction of the screen height: MODULES 0.2,
		// COLOUR 0.24, EQUIPMENT 0.28, ACCESSORY 0.32, LOGO 0.36, then a larger 0.08 gap puts BACK
		// at 0.44.
		men_bttnOffsetY = 0.2f;
		// Change modules etc. menu buttons
		if(menuListVariant == -1)
			GUI.enabled = false;
		// Each tab button is disabled while its variant is active, so the current tab cannot be
		// picked again, and GUI.enabled is set back to true after each button.
		if(GUI.Button(new Rect(ScreenWidth*0.03f, ScreenHeight *men_bttnOffsetY,
		                       0.25f*ScreenHeight, 0.03f*ScreenHeight), 
		              new GUIContent("MODULES" , " Unique battlefield abilities"), GUIstyle_Main))
		{
			TOGGLEmenuListVariant(-1);
			// Switching to any tab also leaves crafting mode.
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.04f;
		GUI.enabled = true;
		if(menuListVariant == 0)
			GUI.enabled = false;
		if(GUI.Button(new Rect(ScreenWidth*0.03f, ScreenHeight *men_bttnOffsetY,
		                       0.25f*ScreenHeight, 0.03f*ScreenHeight), 
		              new GUIContent("COLOUR", " Personalize your character coloring"), GUIstyle_Main))
		{
			TOGGLEmenuListVariant(0);
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.04f;
		GUI.enabled = true;
		
		if(menuListVariant == 0){ 
			// The colour sub-options are drawn only on the COLOUR tab, placed relative to the grey
			// box.
			show_charSelctMen_colorOpts(actualGreyBox.x, actualGreyBox.width);		
		}
		
		if(menuListVariant == 1)
			GUI.enabled = false;
		if(GUI.Button(new Rect(ScreenWidth*0.03f, ScreenHeight *men_bttnOffsetY,
		                       0.25f*ScreenHeight, 0.03f*ScreenHeight), 
		              new GUIContent("EQUIPMENT", " Determine what grenades or equipment you can deploy ingame"), GUIstyle_Main))
		{
			TOGGLEmenuListVariant(1);
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.04f;
		GUI.enabled = true;
		
		if(menuListVariant == 2)
			GUI.enabled = false;
		if(GUI.Button(new Rect(ScreenWidth*0.03f, ScreenHeight *men_bttnOffsetY,
		                       0.25f*ScreenHeight, 0.03f*ScreenHeight), 
		              new GUIContent("ACCESSORY", " Personalize your character's look with unique addons"), GUIstyle_Main))
		{
			TOGGLEmenuListVariant(2);
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.04f;
		GUI.enabled = true;
		
		if(menuListVariant == 2){
			show_charSelctMen_accessoryOpts(actualGreyBox.x, actualGreyBox.width);		
		}
		
		if(menuListVariant == 3)
			GUI.enabled = false;
		if(GUI.Button(new Rect(ScreenWidth*0.03f, ScreenHeight *men_bttnOffsetY,
		                       0.25f*ScreenHeight, 0.03f*ScreenHeight), 
		              new GUIContent("LOGO", " Create/change your ingame emblem"), GUIstyle_Main))
		{
			TOGGLEmenuListVariant(3);
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.08f;
		GUI.enabled = true;
		
		if(menuListVariant == 3){
			show_charSelctMen_iconOpts(actualGreyBox.x, actualGreyBox.width);
		}
		
		// exit button
		if(GUI.Button(new Rect( ScreenWidth*0.03f,ScreenHeight *men_bttnOffsetY,
		                       	0.25f*ScreenHeight, 0.03f*ScreenHeight), new GUIContent("BACK" , " Return to Previous Menu?"), GUIstyle_Main)){
			
			// BACK returns to whichever menu opened this screen; only the main menu also runs
			// goto_mainmenu.
			currentGameMenu = men_PreviousMenu;
			if(men_PreviousMenu == GameMenu_MainMenu)
				goto_mainmenu();
			
			// Player data is saved on leaving, so the selections made on this screen persist.
			DATAManagementScript.save_PlayerData();
			
			// play button sound
			uiSnd_bttnOpen();
			
			isCRAFTING = false;
		}
		men_bttnOffsetY += 0.04f;

		// Preview Character Rotate
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.04f * ScreenHeight);
		GUIstyle_Empty.fontSize = Mathf.FloorToInt(0.021f * ScreenHeight);
		GUIstyle_Empty.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(ScreenWidth/2-0.2f*ScreenHeight, 0, 0.4f * ScreenHeight, 0.03f*ScreenHeight), "ROTATE", GUIstyle_Empty);
		// The slider only sets the target angle, from 0 to 360 degrees; the avatar turns toward it
		// on the next line.
		charScrn_AvatarPAN = GUI.HorizontalSlider(new Rect(ScreenWidth/2-0.2f*ScreenHeight, ScreenHeight*0.03f, 0.4f*ScreenHeight, 0.05f*ScreenHeight), charScrn_AvatarPAN, 0, 360);
		GUIstyle_Empty.alignment = TextAnchor.UpperLeft;
		// Using Time.deltaTime as the lerp factor moves the avatar's yaw a fraction of the
		// remaining gap on each call. With deltaTime 0.02 it closes 2% of the gap per call, which
		// eases the rotation.
		charScrn_AvatarPrevGO.transform.eulerAngles = new Vector3(0, Mathf.Lerp(charScrn_AvatarPrevGO.transform.eulerAngles.y, charScrn_AvatarPAN, Time.deltaTime),0);
		
		
		// ICON MENU
		
		Rect buttonPOS = new Rect(0, 0, ScreenHeight*0.1f , ScreenHeight*0.1f);
		// dispX and dispY are the grid column and row of the current slot, and segmentEndNum is
		// the number of columns per row: 3, or 1 on the modules tab.
		int dispX = 0;
		int dispY = 0;
		int segmentEndNum = 3;
		bool helpBoxDisplay = false;
		string helpBoxTitle = string.Empty;
		string helpBoxText = string.Empty;
		
		
		// The logo preview is reset to the equipped background and foreground on each call.
		// Hovering on the LOGO tab overwrites one entry, so the preview shows the hovered piece
		// only while the mouse stays on it.
		logoPrev_Arr[0] = GAME_playerSelectedIconArr[0];
		logoPrev_Arr[1] = GAME_playerSelectedIconArr[1];
		
		// A value of -1 means no slot was hovered in this pass. The loop sets it on hover, and the
		// code after the loop uses it to fall back to the equipped item.
		LastPreviewedSTAMP = -1;
		// At this point buttonPOS.x is still 0, so the content width works out to ScreenWidth*0.1.
		// The content height allows ten rows of icons plus a margin.
		charScrn_scrollPosition = GUI.BeginScrollView(new Rect(ScreenWidth - actualGreyBox.width, ScreenHeight*0.17f,
               			                                       actualGreyBox.width,ScreenHeight*0.80f),
		                       			                      charScrn_scrollPosition,
		                                                      new Rect( ScreenWidth*-0.01f ,0
		                                         				,buttonPOS.x*segmentEndNum + ScreenWidth*0.1f,
		                                         				 buttonPOS.height*10 + ScreenHeight*0.1f));
		
		
		// Each of the 30 slots resets its flags, gets a grid position and a style from the active
		// tab, is drawn as a button and handles its click, then gets lock, equipped, price and
		// border overlays.
		for(int i = 0; i < 30 ; i++){
	
			// While a prompt is open, slots start disabled; the hover branches re-enable them only
			// when no prompt is active.
			if(promptActive)
				GUI.enabled = false;
			
			bool isLocked = false;
			bool isEquipped = false;
			bool isModule = false;
			bool costBuy = false;
			bool displayNumberBottom = false;
			// This is reset for each slot, so it equals i only when this slot is hovered in this
			// pass. The locked-item checks use it to keep a hovered locked slot enabled.
			int lastMouseOverid = -1;
			float labelPrice = 0.0f;
			string labelText = string.Empty;
			
			// Slots are spaced by their size plus a 5-pixel gap; with 100-pixel buttons, column 2
			// starts at x = 210.
			buttonPOS.x = (buttonPOS.width + 5) * dispX;
			buttonPOS.y = (buttonPOS.height + 5) * dispY;
				
			GUIstyle_Main.normal.background = tex_defBttn_nrm;
			GUIstyle_Main.hover.background = tex_defBttn_nrm;
			GUI.color = Color.white;
			GUIstyle_Empty.normal.textColor = Color.white;
			
			// -1 === ABILITY
			if(menuListVariant == -1){
				
				// Only four ability rows are shown, taken from abilityArray[0] to abilityArray[3].
				if(dispY > 3){
					break;
				}
					
				
				GUIstyle_Main.normal.background = tex_moduleBox;
			
				
				// Module slots are wider than high: they are 0.11 of the screen height tall, with
				// the width taken from the box texture's aspect ratio.
				buttonPOS.width = ScreenHeight*0.11f * ((float)tex_moduleBox.width / (float)tex_moduleBox.height);
    			buttonPOS.height = ScreenHeight*0.11f;

				// display ability icon
    	  		GUI.DrawTexture(new Rect(buttonPOS.x, buttonPOS.y + buttonPOS.height*0.12f, buttonPOS.height*0.78f, buttonPOS.height*0.78f), PICKUPSManagementScript.abilityArray[dispY].icon);
    	  			
    	  		// turn on module ability display bool
    	  		isModule = true;
    	  		// One column, so each module takes a whole row with room for its name and
    	  		// description.
    	  		segmentEndNum = 1;
    	  		
    	  		// highlight if equipped
    	  		if(GAME_playerSelectedAbility == dispY)
			 		isEquipped = true;
				
			}else if(menuListVariant == 0){
			// 0 === COLOR
				
				if(buttonPOS.Contains(Event.current.mousePosition)){
					
					// Only enable buttons when not handling a prompt - Prev chars are allowed!
					if(!promptActive)
						GUI.enabled = true;
					
					
					// Hovering a colour previews it on the armour part chosen by
					// characterSelectdMenuOpt.
					update_PrevArmorColor(characterSelectdMenuOpt, i);
					lastMouseOverid = i;
					LastPreviewedSTAMP = i;
					
					ScriptExtensions.belnetecGuiBorder(tex_pixelWhite , buttonPOS , Color.black, 0.1f);
				}
				
				
				// GUI.color tints the whole swatch button with that colour.
				GUI.color = GAME_playerColorArr[i];
				
				if(DATAManagementScript.unlockedColors[i]){
				
					// this is arbitrary. just reset the hover to the normal one
					GUIstyle_Main.hover.background = tex_defBttn_nrm;
					
					GUIstyle_Main.normal.background = tex_defBttn_nrm;
					
					if(MENU_ACTIVE)
							GUI.enabled = true;
					
					if(isCRAFTING){
						costBuy = true;
						// In crafting mode an owned item shows what converting it returns, which
						// is 20% of its cost; a colorCosts of 100 shows "20R".
						labelPrice = 0.2f * DATAManagementScript.colorCosts;
					}
					
					if(!isCRAFTING && GAME_playerSelectedColorArr[characterSelectdMenuOpt] == i)
						isEquipped = true;
					
				}else{
					
					// A locked colour outside crafting stays disabled unless hovered and shows its
					// full price. In crafting mode a locked colour is disabled, since there is
					// nothing to convert.
					if(!isCRAFTING){
						if(lastMouseOverid != i){
							GUI.enabled = false;
							isLocked = true;
						}

					costBuy = true;
					labelPrice = DATAManagementScript.colorCosts;
					}else{
						GUI.enabled = false;
						isLocked = true;
					}

				}
				
			// 1 === EQUIPMENT
			}else if(menuListVariant == 1){
				
				// The equipment list ends at the first null entry, so fewer than 30 slots may be
				// drawn.
				if(PICKUPSManagementScript.equipmentArray[i] == null)
					break;
				
				GUIstyle_Main.normal.background = PICKUPSManagementScript.GAME_equipmentIcons[i];
				GUIstyle_Main.hover.background = PICKUPSManagementScript.GAME_equipmentIcons[i];
				
				// Mouse Over
				if(buttonPOS.Contains(Event.current.mousePosition)){
					
					// Display h over info
					if(!promptActive && DATAManagementScript.dat_RESOURCES >= PICKUPSManagementScript.equipmentCosts[i])
						GUI.enabled = true;
					
					// The slot was enabled on hover only when the player's resources cover its
					// cost. The hovered item's name and description fill the help panel.
					helpBoxTitle = PICKUPSManagementScript.equipmentArray[i].equipmentName;
					helpBoxText = PICKUPSManagementScript.equipmentArray[i].desc;
					helpBoxDisplay = true;
					
					LastPreviewedSTAMP = i;
					
					ScriptExtensions.belnetecGuiBorder(tex_pixelWhite , buttonPOS , Color.black, 0.1f);
				}
				
				 
				if(GAME_playerSelectedEquipment == i)
					isEquipped = true;
				
				if(DATAManagementScript.unlockedEquipments[i]){
					
					if(MENU_ACTIVE)
							GUI.enabled = true;
					
					if(isCRAFTING){
						costBuy = true;
						labelPrice = 0.2f * PICKUPSManagementScript.equipmentCosts[i];
					}
					
					if(!isCRAFTING && GAME_playerSelectedEquipment == i)
						isEquipped = true;
				}else{
					isLocked = true;
					if(!isCRAFTING){
						costBuy = true;
						labelPrice = PICKUPSManagementScript.equipmentCosts[i];
					}else{
						GUI.enabled = false;
					}
				}
				
			}else if (menuListVariant == 2){
				// Option 0 lists the accessories themselves; any other option shows colour
				// swatches instead.
				if(accessorySelectdMenuOpt == 0){
					
					// MouseOver
					if(buttonPOS.Contains(Event.current.mousePosition) && LastPreviewedSTAMP != i){
						
						if(!promptActive)
							GUI.enabled = true;
						
						charScrn_createAccessoryPreview(i);
						
						lastMouseOverid = i;
						LastPreviewedSTAMP = i;
						
						lastAccessoryPreviewedSTAMP = i;
						
						ScriptExtensions.belnetecGuiBorder(tex_pixelWhite , buttonPOS , Color.black, 0.1f);
					}
					
					if(DATAManagementScript.GAME_AccessoryIcons[i] != null)
						GUIstyle_Main.normal.background = DATAManagementScript.GAME_AccessoryIcons[i]; 
					
					GUIstyle_Main.hover.background = DATAManagementScript.GAME_AccessoryIcons[i];
					
					// An accessory counts as owned once its unlock count reaches 5. Below that,
					// the count is shown as, for example, "3/5" under the price.
					if(DATAManagementScript.unlockedAccessories[i] >= 5){
						
						if(MENU_ACTIVE)
							GUI.enabled = true;
						
						if(isCRAFTING){
							// Accessories with a cost of 0 cannot be converted, so in crafting
							// mode they are disabled.
							if(DATAManagementScript.AccessoryCosts[i] > 0){
								costBuy = true;
								labelPrice = 0.2f * DATAManagementScript.AccessoryCosts[i];
							}else{
								GUI.enabled = false;
							}
						}
						
						if(GAME_playerSelectedAccessory[0] == i)
							isEquipped = true;
					}else{
						
						isLocked = true;
						if(!isCRAFTING){
							if(lastMouseOverid != i)
								GUI.enabled = false;
							
							costBuy = true;
							displayNumberBottom = true;
							labelPrice = DATAManagementScript.AccessoryCosts[i];
							labelText = string.Empty + DATAManagementScript.unlockedAccessories[i] + "/5";
						}else{
							GUI.enabled = false;
						}
					}
					
				}else{
					// These swatches use the same colour table as the COLOUR tab and are enabled
					// only for unlocked colours.
					GUI.color = GAME_playerColorArr[i];
				
					if(DATAManagementScript.unlockedColors[i]){
					
						// this is arbitrary. just reset the hover to the normal one
						GUIstyle_Main.normal.background = tex_defBttn_nrm;
						GUIstyle_Main.hover.background = tex_defBttn_nrm;
						
						if(MENU_ACTIVE)
							GUI.enabled = true;
						
					}
				
				
				}
			}else if(menuListVariant == 3){
				// characterSelectdMenuOpt picks the emblem layer: 0 lists backgrounds, 1 lists
				// foregrounds, and hover previews go into the matching logoPrev_Arr entry.
				if(characterSelectdMenuOpt == 0){
					GUIstyle_Main.normal.background = GAME_IconsBackGrnd[i];
					GUIstyle_Main.hover.background = GAME_IconsBackGrnd[i];

					if(buttonPOS.Contains(Event.current.mousePosition)){
					
						if(!promptActive)
							GUI.enabled = true;
						
						logoPrev_Arr[0] = i;
						
						lastMouseOverid = i;
						LastPreviewedSTAMP = i;

						ScriptExtensions.belnetecGuiBorder(tex_pixelWhite , buttonPOS , Color.black, 0.1f);
					}


					if(DATAManagementScript.unlockedBackGrounds[i]){
						
						if(MENU_ACTIVE)
							GUI.enabled = true;
						if(isCRAFTING){
							costBuy = true;
							labelPrice = 0.2f * DATAManagementScript.emblemCosts;
						}
						if(!isCRAFTING && GAME_playerSelectedIconArr[0] == i)
							isEquipped = true;
						
					}else{
						
						isLocked = true;
						if(!isCRAFTING){
							if(lastMouseOverid != i)
								GUI.enabled = false;

						costBuy = true;
						labelPrice = DATAManagementScript.emblemCosts;
						}else{
							GUI.enabled = false;

						}
					}

				}else if (characterSelectdMenuOpt == 1){
					GUIstyle_Main.normal.background = GAME_IconsForeGrnd[i];
					GUIstyle_Main.hover.background = GAME_IconsForeGrnd[i];
					
					if(buttonPOS.Contains(Event.current.mousePosition)){
						
						if(!promptActive)
							GUI.enabled = true;
						
						logoPrev_Arr[1] = i;
						
						lastMouseOverid = i;
						LastPreviewedSTAMP = i;
						
						ScriptExtensions.belnetecGuiBorder(tex_pixelWhite , buttonPOS , Color.black, 0.1f);
					}
					
					if(DATAManagementScript.unlockedForeGrounds[i]){
						
						if(MENU_ACTIVE)
							GUI.enabled = true;
						
						if(isCRAFTING){
							labelPrice = 0.2f * DATAManagementScript.emblemCosts;
							costBuy = true;
						}
						
						if(!isCRAFTING && GAME_playerSelectedIconArr[1] == i)
							isEquipped = true;
						
					}else{
						
						isLocked = true;
						if(!isCRAFTING){
							if(lastMouseOverid != i)
								GUI.enabled = false;

						costBuy = true;
						labelPrice = DATAManagementScript.emblemCosts;
						}else{
							GUI.enabled = false;
						}
					}				
				
				}
				
			}else if(menuListVariant == 4){
				// On this variant every slot fills the help panel with the currently selected
				// challenge, not the slot's own.
				helpBoxTitle = PICKUPSManagementScript.GAME_ChallengeNames[GAME_playerSelectedChallenge];
				helpBoxText = PICKUPSManagementScript.GAME_ChallengeDesc[GAME_playerSelectedChallenge];
				helpBoxDisplay = true;
				
				if(DATAManagementScript.unlockedChallenges[i]){
					// this is arbitrary. just reset the hover to the normal one
					GUIstyle_Main.hover.background = tex_BttnOvr_empty;
					GUIstyle_Main.normal.background = tex_defBttn_nrm;
					
					
					if(MENU_ACTIVE)
						GUI.enabled = true;
				}
				
				if(!isCRAFTING && GAME_playerSelectedChallenge == i)
					isEquipped = true;
			}
			
			
			// Button drawn
			
			if(GUI.Button(buttonPOS, string.Empty, GUIstyle_Main)){
				
				// play button sound
				uiSnd_bttnClick();
				
				// Players tagged "lazy" get an alert instead. The continue skips the rest of this
				// iteration, including the overlays and the grid-position update.
				if(NETManagement_Script.playerTag == "lazy"){
					AlertPrompt_Create("Unregistered players cannot change character options.");
					continue;
				}
				
				// Records the clicked slot before any prompt is opened.
				charScreenButtonMenu_SelectedButton = i;
				
				// // // // // // // // // // // // // // 			CRAFTING items into resources
				if(isCRAFTING){
					
					// In crafting mode a conversion prompt opens for colours, equipment and
					// emblems, and for accessories only if their cost is not 0. ITEMtoCONVERT is
					// set to the clicked slot in every case.
					if(menuListVariant == 0 || menuListVariant == 1 || menuListVariant == 3){				// color, equpment, icon options
						
						QuestionPrompt_Create("charScrn_ConvrtToResource", "Convert to Resource", "Item will be broken into resources.\nCannot be undone");
					
					}else if(menuListVariant == 2 && DATAManagementScript.AccessoryCosts[i] != 0){			// Accessories
						
						QuestionPrompt_Create("charScrn_ConvrtToResource", "Convert to Resource", "Item will be broken into resources.\nCannot be undone");
					
					}
					
					ITEMtoCONVERT = i;
				//Modules
				}else if(menuListVariant == -1){
					// Modules have no price or lock, so a click selects the ability at once.
					charScrn_AbilitySelect(i);		
				// // // // // // // // // // // // // // 			COLORS
				}else if(menuListVariant == 0){
					
					if(DATAManagementScript.unlockedColors[i]){
						charScrn_ColorSelect();
					}else{
						// The purchase prompt opens only when resources are at least the colour
						// cost; otherwise the click does nothing.
						if(DATAManagementScript.dat_RESOURCES >= DATAManagementScript.colorCosts)
							QuestionPrompt_Create("charScrn_ColorBuy", "Purchase this color?", "Purchase this color for "+ DATAManagementScript.colorCosts +" resource points.");
					}

				// // // // // // // // // // // // // // 			EQUIPMENT
				}else if(menuListVariant == 1){
					
					// Clicking the equipment that is already equipped does nothing.
					if(GAME_playerSelectedEquipment != i){
						
						if(DATAManagementScript.unlockedEquipments[i]){
							charScrn_EquipmentSelect();
						}else{
							if(DATAManagementScript.dat_RESOURCES >= PICKUPSManagementScript.equipmentCosts[i])
								QuestionPrompt_Create("charScrn_EquipmentBuy", "Use this equipment?", "Purchase "+ PICKUPSManagementScript.equipmentArray[i].equipmentName+" for "+PICKUPSManagementScript.equipmentCosts[i]+" resource points.");
						}
					}
				// // // // // // // // // // // // // // 			ACCESSORY
				}else if(menuListVariant == 2){
					
					// Apply Accessory Type across selected ones
					if(DATAManagementScript.unlockedAccessories[i] >= 5){
						charScrn_AccessoryTypeSelect();
					}else{
						if(DATAManagementScript.dat_RESOURCES >= DATAManagementScript.AccessoryCosts[i])
								QuestionPrompt_Create("charScrn_AccessoryTypeBuy", "Purchase this accessory?", "Purchase this accessory for "+DATAManagementScript.AccessoryCosts[i]+" resource points.");
					}
				// // // // // // // // // // // // // // 			EMBLEMS
				}else if(menuListVariant == 3){
					
					if(characterSelectdMenuOpt == 0){
						
						if(DATAManagementScript.unlockedBackGrounds[i]){
							charScrn_EmblemSelect();
						}else{
							// Emblem purchases need resources strictly above the cost: with 100
							// resources and a cost of 100, no prompt opens.
							if(DATAManagementScript.dat_RESOURCES > DATAManagementScript.emblemCosts)
								QuestionPrompt_Create("charScrn_EmblemBuy", "Purchase this emblem background?", "Purchase this emblem for "+ DATAManagementScript.emblemCosts +" resource points.");
						}
					
					}else if (characterSelectdMenuOpt == 1){
						
						if(DATAManagementScript.unlockedForeGrounds[i]){
							charScrn_EmblemSelect();
						}else{
							if(DATAManagementScript.dat_RESOURCES > DATAManagementScript.emblemCosts)
								QuestionPrompt_Create("charScrn_EmblemBuy", "Purchase emblem foreground?", "Purchase this emblem for "+ DATAManagementScript.emblemCosts +" resource points.");
						}
						
					}
				// // // // // // // // // // // // // // 			CHALLENGES
				}else if(menuListVariant == 4){
					
					GAME_playerSelectedChallenge = i;
					
				}
			}
			
			// The overlays are drawn after the button so they appear on top of its icon.
			if(isLocked)
				GUI.DrawTexture(buttonPOS, tex_bttnLockd_nrm, ScaleMode.StretchToFill, true, 1.0f);
			
			// draw 'selected' border on equipped icons
			if(isEquipped){
				ScriptExtensions.belnetecGuiBorder(tex_pixelWhite, buttonPOS, new Color(0.0f, 1.0f, 0.0f, 0.65f), 0.2f);
			}
						
			// display VALUE of item
			if(costBuy){
				// The price label reads the number followed by "R", for example "20R".
				ScriptExtensions.customLabel(buttonPOS, labelPrice + "R", GUIstyle_Empty);
			}
			
			if(displayNumberBottom == true){
				ScriptExtensions.customLabel(new Rect(buttonPOS.x +10, buttonPOS.y + 20, buttonPOS.width , buttonPOS.height), labelText, GUIstyle_Empty);
			}
			
			
			if(isModule){
				// The module name and description are drawn to the right of the ability icon. The
				// description uses the Normal font style, and the style is then set to Bold for
				// the rest of the drawing.
				GUI.Label(new Rect(buttonPOS.x + buttonPOS.width*0.31f, buttonPOS.y + buttonPOS.height*0.03f, buttonPOS.width , buttonPOS.height),PICKUPSManagementScript.abilityArray[dispY].abilityName,GUIstyle_Empty);

				
				GUIstyle_Empty.fontStyle = FontStyle.Normal;
					GUI.Label(new Rect(buttonPOS.x + buttonPOS.width*0.31f, buttonPOS.y + buttonPOS.height*0.24f, buttonPOS.width - buttonPOS.width*0.37f, buttonPOS.height*0.8f),
					          PICKUPSManagementScript.abilityArray[dispY].desc,
					          GUIstyle_Empty);
				GUIstyle_Empty.fontStyle = FontStyle.Bold;
				
				
			}
			
			// draw grey box border over each icon
			ScriptExtensions.belnetecGuiBox(buttonPOS ,tex_pixelWhite, new Color(0,0,0,.20f));


			
			
			// update positions in grid
			dispX++;
			// Wraps to the next row after segmentEndNum columns; with 3 columns, slot 3 lands at
			// row 1, column 0.
			if(dispX >= segmentEndNum){
			
				dispX = 0;
				dispY++;
			}
			
			// With three columns the 30 slots fill rows 0 to 9 exactly, so this reset only affects
			// layouts that would run past row 9.
			if(dispY > 9){
				dispX = 0;
			}
			
		}
		
		GUI.EndScrollView();
		
		// "Make sure there is always a full viewing bar..."
		if(menuListVariant != 0 || LastPreviewedSTAMP == -1){
			// When no colour is being previewed, both armour parts are set back to their equipped
			// colours, so a hover preview never sticks.
			update_PrevArmorColor(0, GAME_playerSelectedColorArr[0]);
			update_PrevArmorColor(1, GAME_playerSelectedColorArr[1]);
		}
		
		// Show equipment or abilityinfo
		if(menuListVariant == 1 && LastPreviewedSTAMP == -1){
			// With nothing hovered on the equipment tab, the help panel describes the equipped
			// item.
			helpBoxTitle = PICKUPSManagementScript.equipmentArray[GAME_playerSelectedEquipment].equipmentName;
			helpBoxText = PICKUPSManagementScript.equipmentArray[GAME_playerSelectedEquipment].desc;
			helpBoxDisplay = true;
		}
		
		// Show accessory info
		if(menuListVariant == 2 && LastPreviewedSTAMP == -1 && lastAccessoryPreviewedSTAMP != GAME_playerSelectedAccessory[characterSelectdMenuOpt]){
			// The equipped accessory is re-previewed only when the current preview differs, so the
			// model is not rebuilt on every call.
			charScrn_createAccessoryPreview(GAME_playerSelectedAccessory[characterSelectdMenuOpt]);
			lastAccessoryPreviewedSTAMP = GAME_playerSelectedAccessory[characterSelectdMenuOpt];
		}
		
		
		// Display help info for item
		if(helpBoxDisplay){
			// The help panel is a tinted box in the middle of the screen, with the title at 25%
			// and the text at 35% of the screen height.
			ScriptExtensions.belnetecGuiBox(new Rect(ScreenWidth*0.3f , 0, ScreenWidth - ScreenWidth*0.56f, ScreenHeight),
		                            tex_pixelWhite, new Color(1.0f, 0.9f, 0.55f, 0.25f));
		
			ScriptExtensions.customLabel(new Rect(	ScreenWidth * 0.31f,
		                        				    ScreenHeight * 0.25f,
		                           				   	ScreenWidth - ScreenWidth * 0.57f,
		                         				 	ScreenHeight - ScreenHeight * (0.64f)),
		                             			    helpBoxTitle,Mathf.FloorToInt(ScreenHeight * 0.05f),GUIstyle_Empty);
		
			ScriptExtensions.customLabel(new Rect(	ScreenWidth * 0.31f,
		                        				    ScreenHeight * 0.35f,
		                           				   	ScreenWidth - ScreenWidth * 0.57f,
		                         				 	ScreenHeight - ScreenHeight * (0.64f)),
		                             			    helpBoxText,Mathf.FloorToInt(ScreenHeight * 0.03f),GUIstyle_Empty);
		}
		
		// reset the LastPreviewed stamp
		LastPreviewedSTAMP = -1;
		
		//  reset the empty style to the original values
		GUIstyle_Main.normal.background = tex_defBttn_nrm;
		// Restores the shared styles and colours that the slot loop changed, because other menus
		// draw with the same GUIStyle objects.
		GUIstyle_Main.hover.background = tex_BttnOvr_empty;
		GUI.color = Color.white;
		GUIstyle_Empty.normal.textColor = Color.white;
		
		// reenable the GUI after checking if player was previewed for prev chars
		GUI.enabled = true;
		
		handleHelpInfoDisplay();
	}
	
	/// <summary>
	/// Draws one icon button per team in a two-column grid. A click asks the server to move this
	/// player's view ID to that team.
	/// </summary>
	void displayTeamSelectionMenu(){
		
		// draw black background
		GUI.DrawTexture( new Rect(0, 0, ScreenWidth, ScreenHeight), tex_bgDarkEdges, ScaleMode.StretchToFill, true, 1.0f);
		
		// Display player name etc (top left)
		displayProfileInfo(1);
		
		// "SELECT"
		GUIstyle_Main.fontSize = Mathf.FloorToInt(0.05f * ScreenHeight);
		GUI.Label(new Rect(ScreenWidth*0.01f, ScreenHeight*0.01f, 0.5f*ScreenHeight, 0.1f*ScreenHeight), "TEAM SELECT",GUIstyle_Main);
		
		
		int teamSelectionButtonX = 0;
		int teamSelectionButtonY = 0;
		
		// button size
		teamSelectionButtonSize = ScreenWidth*0.23f;
		
		// Buttons are 23% of the screen width, offset by ScreenWidth/4 minus that size. With
		// ScreenWidth 1000: size 230 and offset 20, so team 0 is at x 20, team 1 at x 250, and
		// team 2 starts the next row.
		float teamSelectionOffset = ScreenWidth/4 - teamSelectionButtonSize;
		
		for(int i = 0 ; i < MATCH_NumberOfTeams; i++){
				
		
			Rect buttonPosition = new Rect(teamSelectionOffset + teamSelectionButtonSize*teamSelectionButtonX,
	                               ScreenHeight * 0.15f + teamSelectionButtonSize*teamSelectionButtonY,
				                              	teamSelectionButtonSize, teamSelectionButtonSize);
			
			GUIstyle_Empty.normal.background = GAME_teamICONSArr[i];
			GUIstyle_Empty.hover.background = GAME_teamICONSArr[i];
			
			// mouse over
			if(buttonPosition.Contains(Event.current.mousePosition)){
				// A hovered icon is dimmed to 70% alpha; GUI.color is reset to white after the
				// button.
				GUI.color = new Color(1, 1, 1, 0.7f);
			}
			
			if(GUI.Button(buttonPosition,string.Empty ,GUIstyle_Empty)){
			
				// On the host the request handler is called directly; a client sends the same
				// request to the server as an RPC.
				if(Network.isServer){
					NETManagement_Script.CLIENT_RequestTeamChange(SPAWNManagement_Script.initialPlayerViewID, i);
				}else{
					networkView.RPC( "CLIENT_RequestTeamChange", RPCMode.Server, SPAWNManagement_Script.initialPlayerViewID, i);
				}
			
				// Click sound
				uiSnd_bttnClick();
			}
			
			GUI.color = Color.white;
			
			teamSelectionButtonX++;
			// Two teams per row.
			if(teamSelectionButtonX > 1){
				teamSelectionButtonX = 0;
				teamSelectionButtonY++;
			}
		}
		
		// Clears the icon background so later users of GUIstyle_Empty do not inherit the last team
		// icon.
		GUIstyle_Empty.normal.background = null;
		
		handleHelpInfoDisplay();
	}
	
	/// <summary>
	/// Flips vote kicking; unlike the other voting toggles, it does not call saveGameOptions here.
	/// </summary>
	void cycleVoteKicking(){
		if(MATCH_VoteKicking)
			MATCH_VoteKicking = false;
		else
			MATCH_VoteKicking = true;
	}
	
	/// <summary>
	/// Flips mode voting and saves the game options.
	/// </summary>
	void cycleModeVoting(){
		if(MATCH_ModeVoting)
			MATCH_ModeVoting = false;
		else
			MATCH_ModeVoting = true;
		
		DATAManagementScript.saveGameOptions();
	}
	
	/// <summary>
	/// Flips weapons voting and saves the game options.
	/// </summary>
	void cycleWeaponsVoting(){
		if(MATCH_WeaponsVoting)
			MATCH_WeaponsVoting = false;
		else
			MATCH_WeaponsVoting = true;
		
		DATAManagementScript.saveGameOptions();
	}
	
	/// <summary>
	/// Flips map voting and saves the game options.
	/// </summary>
	void cycleMapVoting(){
		if(MATCH_MapVoting)
			MATCH_MapVoting = false;
		else
			MATCH_MapVoting = true;
		
		DATAManagementScript.saveGameOptions();
	}
	
	// NETWORK: SERVER
	public string ServerList_generateServerName(){
		
		// The server name is changed in place: commas become dots and spaces are removed, so the
		// name cannot add extra fields to the comma-separated string built below.
		NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(",", "."); 
        NETManagement_Script.NET_ServerName = NETManagement_Script.NET_ServerName.Replace(" ", string.Empty); 	
		
		string stringGenerate = string.Empty;
		// The fields are, in order: name, a blank "  " field, game mode, hosted map, the four
		// voting flags as 0/1, lives, respawn time, friendly fire as 0/1, and the joined counter.
		stringGenerate += string.Empty + NETManagement_Script.NET_ServerName + ","; 
		stringGenerate += "  ,";
		stringGenerate += string.Empty + currentGameMode + ",";  
		stringGenerate += string.Empty + GAME_HostedMap + ","; 
		int votekick = 0;
		if(MATCH_VoteKicking)
			votekick = 1;
		stringGenerate += string.Empty + votekick + ","; 
		int voteMode = 0;
		if(MATCH_ModeVoting)
			voteMode = 1;
		stringGenerate += string.Empty + voteMode + ","; 
		int voteWeap = 0;
		if(MATCH_WeaponsVoting)
			voteWeap = 1;
		stringGenerate += string.Empty + voteWeap + ","; 
		int voteMAP = 0;
		if(MATCH_MapVoting)
			voteMAP = 1;
		stringGenerate += string.Empty + voteMAP + ","; 
		
		stringGenerate += string.Empty + MATCH_NumOfLives + ","; 
		stringGenerate += string.Empty + MATCH_RespawnTime + ",";
		int FFOn = 0;
		// Friendly fire counts as on only for the exact string "on".
		if(MATCH_FriendlyFire == "on")
			FFOn = 1;
		stringGenerate += string.Empty + FFOn + ","; 
		// The joined counter is re-read from PlayerPrefs, which gives 0 when the key is missing,
		// and is stored back on NETManagement_Script as well.
		NETManagement_Script.SERVER_hasBeenJoined = PlayerPrefs.GetInt("SERVER_hasBeenJoined");
		stringGenerate += string.Empty + NETManagement_Script.SERVER_hasBeenJoined + ","; 
		
		// ","[0] is the comma character, so trailing commas are removed: "Arena,
		// ,1,2,0,1,1,0,3,10,0,0," ends without the final comma.
		stringGenerate = stringGenerate.TrimEnd(","[0]);
		return stringGenerate;
	}
	// NETWORK: SERVER
	public string ServerList_generateCommentStr(){
		// Builds the comment string from a leading "1", the current version, and
		// Application.absoluteURL and Application.srcValue joined by a space. Unlike the server
		// name string, it keeps its trailing comma.
		string stringGenerate = string.Empty;
		
		// Mod Version
		stringGenerate += "1," + GAME_CurrentVersion + ",";
		
		// URL KEY
		stringGenerate += Application.absoluteURL + " " + Application.srcValue + ",";
		
		return stringGenerate;
	}
	
	void cycleNumberOfLives(){
		// Lives cycle through belnetecVar_Empty, 0, 3, 5, 10, 15, 20, 25 and back to
		// belnetecVar_Empty. A value outside this list is left unchanged but is still saved.
		if(MATCH_NumOfLives == belnetecVar_Empty)
			MATCH_NumOfLives = 0;
		else if(MATCH_NumOfLives ==  0)
			MATCH_NumOfLives = 3;
		else if(MATCH_NumOfLives ==  3)
			MATCH_NumOfLives = 5;
		else if(MATCH_NumOfLives == 5)
			MATCH_NumOfLives = 10;
		else if(MATCH_NumOfLives == 10)
			MATCH_NumOfLives = 15;	
		else if(MATCH_NumOfLives == 15)
			MATCH_NumOfLives = 20;
		else if(MATCH_NumOfLives == 20)
			MATCH_NumOfLives = 25;
		else if(MATCH_NumOfLives == 25)
			MATCH_NumOfLives = belnetecVar_Empty;
		
		DATAManagementScript.saveGameOptions();
	}
	
	void cycleSuicidePointLossOpts(){
		// Any value other than "true", including an empty one, becomes "true"; then the options
		// are saved.
		if(MATCH_SuicidePointLoss == "true")
			MATCH_SuicidePointLoss = "false";
		else
			MATCH_SuicidePointLoss = "true";
		
		DATAManagementScript.saveGameOptions();
	}
}
