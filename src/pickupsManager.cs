/*
 * Holds the game's equipment, ability, accessory and challenge tables and handles the network
 * messages that spawn pickups, weapon drops, support objects and resource canisters. Start builds
 * equipmentArray, abilityArray and GAME_ChallengeDesc from inspector-assigned prefabs, sounds and
 * icons, so those inputs must be filled beforehand and the entries are null until Start has run.
 * Claims go through doPickup and getHealth, which play the effect on this peer and then broadcast
 * it to the others through GAMEManagement_Script's networkView. Each spawn handler assigns the
 * NetworkViewID it receives, so one spawned object is addressable on every peer.
 */
using UnityEngine;

using System.Collections.Generic;

public class pickupsManager : MonoBehaviour {
	
	/// <summary>
	/// Default indices into equipmentArray (FRAG 0, THERMAL 1, SHIELD 7 matching "Drop shield") and
	/// abilityArray; Start reassigns the four ability indices to 0–3, the slots it fills.
	/// </summary>
	public int FRAGnum = 0;
	public int THERMALnum = 1;
	public int SHIELDnum = 7;
	public int CAMOnum = 0;
	public int ARMORnum = 1;
	public int BOOSTERnum = 2;
	public int IMPULSEnum = 3;
	public _globalGameSetup GAMEManagement_Script;
	public _NetworkManagement NETManagement_Script;
	
	public GameObject colorPickup;
	public GameObject emblemPickup;
	public GameObject accessoryPickup;
	public GameObject challengePickup;
	public GameObject pickupConfirmationObj;
	public GameObject healthPickup;
	public GameObject healthConfirmationObj;
	public GameObject pickupPrefab;
	
	/// <summary>
	/// Indexed by ability slot: Start gives abilityArray[i] the icon GAME_abilityIcons[i], so all
	/// four must be assigned.
	/// </summary>
	public Texture2D[] GAME_abilityIcons = new Texture2D[4];
	
	public Texture2D[] GAME_equipmentIcons = new Texture2D[16];

	
	/// <summary>
	/// Parallel to equipmentArray: Start reads slots 0–9 of both arrays to build the equipment
	/// entries, so those slots must be filled before Start runs.
	/// </summary>
	public GameObject[] equipmentPrefabs = new GameObject[16];
	public AudioClip[] equipmentSfx = new AudioClip[16];
	
	public CS_playerEquipment[] equipmentArray = new CS_playerEquipment[16];
	
	public int[] equipmentCosts  = new int[16]; 
	
	/// <summary>
	/// Start reads only slots 10–13, the same numbers it passes as the abilities' ids, so those
	/// four slots must hold the ability prefabs.
	/// </summary>
	public GameObject[] abilityPrefabs = new GameObject[16];
	public CS_playerAbility[] abilityArray = new CS_playerAbility[16];
	
	public GameObject[] equipmentVisualModels = new GameObject[16];

	
	/// <summary>
	/// NonSerialized keeps saved inspector data from replacing these inline values; costs line up
	/// by index with ext_SupportObjectNames and ext_SupportObjects, e.g. index 3 is "Sentry" at
	/// 275.
	/// </summary>
	[System.NonSerialized]
	public int[] ext_SupportObjectCosts = new int[] {
		75,
		50,
		100,
		275,
		100
	};
	
	[System.NonSerialized]
	public string[] ext_SupportObjectNames = new string[] {
		"Health",
		"Ammo",
		"Weapon",
		"Sentry",
		"Respawn"
	};
	
	/// <summary>
	/// Prefabs spawned by GLOBAL_dropSupportObject, indexed by the same Type as the name and cost
	/// arrays.
	/// </summary>
	public GameObject[] ext_SupportObjects = new GameObject[5];
	
	public GameObject[] abilityArmors = new GameObject[4];
	
	/// <summary>
	/// Indexed by accessory Variant; doPickupEffect reads it to name a found accessory and leaves
	/// out-of-range variants unnamed.
	/// </summary>
	[System.NonSerialized]
	public string[] GAME_AccessoryNames = new string[] { "Santa", "Princess", "Crown", "Top Hat", "Spy", "Chef", "Skull", "Hoodie", "Pumpkin", "Turtle", "Wig1", "Afro","Drink N'kill", "Geekn N killn", "Rastafarian", "Cigar", "Diver", "Astranaut", "Blast mask", "Assassin helmet", "Protector helmet", "Overseer helmet", "Auxilliary Air tanks", "Back mount - Module radiator", "Back mount - Hover kit p.type", "Back mount - Shield Amp" , "Back mount - Spinal injectors", "Back mount - Hex rods", "Back mount - Wing blades", "Ceremonial wings"};
	
	/// <summary>
	/// Thirty names parallel to GAME_ChallengeDesc; the last five placeholders match the "???"
	/// descriptions set in Start.
	/// </summary>
	[System.NonSerialized]
	public string[] GAME_ChallengeNames = new string[] { 
		"Who needs a weapon?", "Size doesnt matter.", "Return to sender.", "MUST come down.", "Who needs Sight.",
		"Why waste.", "Face magnet.", "Pistol whipped.", "Who's next?!", "Combo'd",
		"SUPRISE !", "Hack N'Slash", "360 pawnage", "QuickScope'd", "Clipping Wings.",
		"Nowhere's safe.", "Rocketman", "Edible Rockets?", "Have Faith.", "Portal.",
		"Whatever works.", "Skills son!", "precision", "Dont bother running.", "Vendetta",
		"???", "???", "???", "???", "???"};
	
	
	
	/// <summary>
	/// Separators concatenated into descriptions: INFO opens a detail list and TIP opens a hint.
	/// </summary>
	[System.NonSerialized]
	private string INFO = " \n\n-[X]  ";
	private string TIP = " \n\n [tip]\n-";
	
	
	/// <summary>
	/// Serialized, but Start overwrites all 30 entries, so any inspector values are replaced.
	/// </summary>
	public string[] GAME_ChallengeDesc = new string[30];
	
	/// <summary>
	/// One entry per ability type; each must carry a gameObjectList component listing the prefabs
	/// createArmorAttachment clones.
	/// </summary>
	public GameObject[] abilityAttachments = new GameObject[4];

	// Use this for initialization
	void Start () {
		
		
		// Arguments are name, prefab, an id equal to the slot index, sound, a float and a string
		// that is "TossItem" for every item except the Sabot blade's "discThrow".
		equipmentArray[0] = new CS_playerEquipment("Fragmentation explosive", equipmentPrefabs[0], 0, equipmentSfx[0], 12.0f, "TossItem");
		equipmentArray[1] = new CS_playerEquipment("Thermal explosive", equipmentPrefabs[1], 1, equipmentSfx[1], 15.0f, "TossItem");
		equipmentArray[2] = new CS_playerEquipment("Acid Stick", equipmentPrefabs[2], 2, equipmentSfx[2], 11.0f, "TossItem");
		equipmentArray[3] = new CS_playerEquipment("Emp explosive", equipmentPrefabs[3], 3, equipmentSfx[3], 20.0f, "TossItem");
		equipmentArray[4] = new CS_playerEquipment("Regen", equipmentPrefabs[4], 4, equipmentSfx[4], 14.0f, "TossItem");
		equipmentArray[5] = new CS_playerEquipment("Sabot blade", equipmentPrefabs[5], 5, equipmentSfx[5], 20.0f, "discThrow");
		


		// Deployable items get isDeployable and equipmentLifeTime after construction, so these
		// assignments must follow the constructor for their slot.
		equipmentArray[6] = new CS_playerEquipment("Motion tracker", equipmentPrefabs[6], 6, equipmentSfx[6], 20.0f, "TossItem");
		equipmentArray[6].isDeployable = true;
		equipmentArray[6].equipmentLifeTime = 30.0f;
		

		equipmentArray[7] = new CS_playerEquipment("Drop shield", equipmentPrefabs[7], 7, equipmentSfx[7], 20.0f, "TossItem");
		equipmentArray[7].isDeployable = true;
		equipmentArray[7].equipmentLifeTime = 20.0f;
		
		

		equipmentArray[8] = new CS_playerEquipment("Jump pad", equipmentPrefabs[8], 8, equipmentSfx[8], 15.0f, "TossItem");
		equipmentArray[8].equipmentLifeTime = 30.0f;
		
		equipmentArray[8].isDeployable = true;
		

		equipmentArray[9] = new CS_playerEquipment("Trip mine", equipmentPrefabs[9], 9, equipmentSfx[9], 20.0f, "TossItem");
		
		equipmentArray[9].isDeployable = true;
		equipmentArray[9].equipmentLifeTime = 30.0f;


		// Descriptions write into the entries constructed above; slot 8 has no INFO block.
		equipmentArray[0].desc = "Standard fragmentation explosive" + INFO + "\n- Triggers 1.2 seconds after impact";
		equipmentArray[1].desc = "Emits a stream of flames dealing damage to objects within its range" + INFO  + "\n- Triggers 3 seconds after impact";
		equipmentArray[2].desc = "Attaches itself to any surface flat surface, initially designed for anti-vehicle useage" + INFO + "\n- Triggers 3 seconds after impact\n- Electrical";
		equipmentArray[3].desc = "Disables or Disrupt electrical devices caught in its range" + INFO + "\n- Triggers on impact\n- Deactivates radars";
		equipmentArray[4].desc = "Emits a stream of chemicals that restores health over time"  + INFO + "\n- Recovers 4 percent health per second";
		equipmentArray[5].desc = "A disc with rotating blades flies directly ahead and can ricochet off walls" + INFO + "\n- Slow throw time";
		
		equipmentArray[6].desc = "Tracks all targets within its range on radar"  + INFO  + "\n- Targets display to teammates also";
		equipmentArray[7].desc = "A strong portable blockade withstanding weapons of all types"  + INFO + "\n- Breaks eventually under severe damage \n- May reflect some projectiles";
		equipmentArray[8].desc = "Pushes physical objects to new heights, allows for more battlefield strategies";
		equipmentArray[9].desc = "Deployable trip mine, activates as soon as it settles" + INFO + "\n- not triggered by teammates";
		
		
		//------------- register abilities
		CAMOnum = 0;
		// Ability slots 0–3 pair with abilityPrefabs 10–13 and ids 10–13; each index field is set
		// to the slot it names before that slot's type string, icon and text are filled.
		abilityArray[0] = new CS_playerAbility("Camo module", abilityPrefabs[10] , 10, 9.0f, 12.0f, false);
		abilityArray[0].type = "camo";
		abilityArray[0].icon = GAME_abilityIcons[0];
		abilityArray[0].desc = "Allows the user to become virtually invisible.";
		
		
		ARMORnum = 1;
		abilityArray[1] = new CS_playerAbility("Aegis module", abilityPrefabs[11] , 11, 6.0f, 11.0f, false);
		abilityArray[1].type = "shield";
		abilityArray[1].icon = GAME_abilityIcons[1];
		abilityArray[1].desc = "When active, user takes 25% less damage.";
		
		
		BOOSTERnum = 2;
		abilityArray[2] = new CS_playerAbility("Flash module", abilityPrefabs[12] , 12,   0.4f, 6.0f, false);
		abilityArray[2].type = "speed";
		abilityArray[2].icon = GAME_abilityIcons[2];
		abilityArray[2].desc = "Thrusts the user ahead at high speeds.";
		
		
		IMPULSEnum = 3;
		abilityArray[3] = new CS_playerAbility("Impulse module", abilityPrefabs[13] , 13,   0.0f, 7.0f, false);
		abilityArray[3].type = "impulse";
		abilityArray[3].icon = GAME_abilityIcons[3];
		abilityArray[3].desc = "Emits a shockwave that pushes away objects in range.";

		
		
		// challenge desc-----
		
		GAME_ChallengeDesc[0] = "Gain a double kill using only your melee" + INFO + "Excluding plasma sword" + TIP + "Melee while sprinting.";
		// Each index matches GAME_ChallengeNames, e.g. entry 1 "Size doesnt matter." pairs with
		// this light-weapons double kill.
		GAME_ChallengeDesc[1]= "Gain a double kill using LIGHT weapons" + TIP + "Pistol and SMG only.";
		GAME_ChallengeDesc[2]= "Melee an incoming grenade" + TIP + "What tip? I don't know, this is damn hard! but it can be done. Goodluck.";
		GAME_ChallengeDesc[3]= "Kill 2 airborne enemies within a 5 minute period" + INFO + "Shotgun only.";
		
		GAME_ChallengeDesc[4]= "Kill an offscreen enemy" + INFO + "Boltgun.";
		GAME_ChallengeDesc[5]= "Kill 2 or more enemies with one shot" + INFO + "Boltgun or Sniper rifle" + TIP + "play matches with more than 6 players.";
		GAME_ChallengeDesc[6]= "Hit 2 enemies directly with your grenade within a 5 minute period" + INFO + "Grenades only.";
		GAME_ChallengeDesc[7]= "Gain a double kill using only a pistol." + INFO + "Magnum only.";
		
		GAME_ChallengeDesc[8]= "Gain a quad kill using only your shotgun" + INFO  + "Shotgun only.";
		GAME_ChallengeDesc[9]= "Kill 2 enemies within a 5 minute period by hitting them with the Shotgun and finishing them off with a melee.";
		GAME_ChallengeDesc[10]= "Kill 2 enemies within 1 second of switching to the plasma sword"  + INFO + "Accomplish within 5 minute period.";
		GAME_ChallengeDesc[11]= "Gain a triple kill with your sword." + INFO + "Primary, secondary and map weapons must not be sword.";
		
		GAME_ChallengeDesc[12]= "Kill an enemy within 1 second of doing a full rotation" + INFO + "Boltgun, Shotgun and Sniper rifle only." + TIP + "Rotate your crosshair around your character, try to stop it above an enemy";
		GAME_ChallengeDesc[13]= "Kill 2 enemies within 1 second of scoping in"  + INFO + "Accomplish within 5 minute period" + INFO + "Combat rifle and Sniper rifle.";
		GAME_ChallengeDesc[14]= "Kill an airborne enemy with a melee.";
		GAME_ChallengeDesc[15]= "Kill 2 enemies while you are airborne.";
		
		GAME_ChallengeDesc[16]= "Kill 3 enemies with one rocket." + TIP + "play matches with more than 6 players.";
		GAME_ChallengeDesc[17]= "Hit 3 enemies directly with your rockets within a 5 minute period." + INFO + "Rocket Launcher only.";
		GAME_ChallengeDesc[18]= "Kill an enemy with a grenade that has been thrown for over 10 seconds.";
		GAME_ChallengeDesc[19]= "Kill an enemy by firing through a portal," + INFO + "Rocket only.";
		
		GAME_ChallengeDesc[20]= "Kill an enemy with any object placed on the map" + TIP + "Use explosives next to drums or vehicles.";
		GAME_ChallengeDesc[21]= "Kill an enemy by bouncing a sniper bullet off a surface.";
		GAME_ChallengeDesc[22]= "Stuck 2 enemies within a 5 minute period";
		GAME_ChallengeDesc[23]= "Stuck an enemy vehicle.";
		
		
		GAME_ChallengeDesc[24]= "Kill only a specific player 3 times without dying" + INFO + "Accomplish within 5 minute period.";
		GAME_ChallengeDesc[25]= "???";
		GAME_ChallengeDesc[26]= "???";
		
		GAME_ChallengeDesc[27]= "???";
		GAME_ChallengeDesc[28]= "???";
		GAME_ChallengeDesc[29]= "???";
	}

	/// <summary>
	/// Clones every prefab in abilityAttachments[Type]'s gameObjectList at the origin, puts each on
	/// the owner's layer, lets its armor_attachScript attach it to ownerGO, and returns the clones
	/// in list order; Type must be 0–3 and an empty list yields an empty result.
	/// </summary>
	public List<GameObject> createArmorAttachment(GameObject ownerGO, int Type) {

		List<GameObject> returning = new List<GameObject>();
		gameObjectList list = abilityAttachments[Type].GetComponent<gameObjectList>();
		
		for(int x= 0; x < list.list.Length; x++) {
			
			GameObject clone = Instantiate(list.list[x], Vector3.zero, Quaternion.identity) as GameObject;
			
			// The clone's own layer is copied from the owner, then setLayer_all is called with the
			// same layer.
			clone.layer = ownerGO.layer;
			clone.setLayer_all(ownerGO.layer);
			
			armor_attachScript attScript = clone.GetComponent<armor_attachScript>();
			// Every listed prefab must have an armor_attachScript, or this call throws a
			// NullReferenceException.
			attScript.doAttachment(ownerGO);
			
			returning.Add(clone);
		}
		
		return returning;
	}
	
	
	
	/// <summary>
	/// Spawns a cosmetic pickup chosen by Type: 0 a color pickup tinted with
	/// GAME_playerColorArr[Variant], 1 and 2 the emblem pickup textured with a background or
	/// foreground icon, 3 the accessory pickup; any other Type spawns nothing and returns early.
	/// E.g. Type 2, Variant 5 shows GAME_IconsForeGrnd[5].
	/// </summary>
	[RPC]public void createServerPickupItem(NetworkViewID pickupID, Vector3 pickupPos, int Type, int Variant) {
		
		GameObject pickup = null;
		
		if(Type == 0) {
			pickup = Instantiate(colorPickup, pickupPos, Quaternion.identity) as GameObject;
			// Assigning the received view id right after spawning lets later network messages for
			// this pickup reach the same object on every peer.
			pickup.networkView.viewID = pickupID;
			pickup.renderer.material.SetColor("_TintColor", GAMEManagement_Script.GAME_playerColorArr[Variant]);
		} else  if(Type == 1) {
			pickup = Instantiate(emblemPickup, pickupPos, Quaternion.identity) as GameObject;
			pickup.networkView.viewID = pickupID;
			pickup.renderer.material.mainTexture = GAMEManagement_Script.GAME_IconsBackGrnd[Variant];
		} else  if(Type == 2) {
			pickup = Instantiate(emblemPickup, pickupPos, Quaternion.identity) as GameObject;
			pickup.networkView.viewID = pickupID;
			pickup.renderer.material.mainTexture = GAMEManagement_Script.GAME_IconsForeGrnd[Variant];
		} else if(Type == 3) {
			pickup = Instantiate(accessoryPickup, pickupPos, Quaternion.identity) as GameObject;
			pickup.networkView.viewID = pickupID;
		}
		
		if(pickup == null) {
			return;
		}
		
		// The pickup's pckup_Script keeps the same Type and Variant it was spawned with.
		pckup_Script pickScript = pickup.GetComponent<pckup_Script>();
		pickScript.iType = Type;
		pickScript.iVariant = Variant;
		
	} 

	/// <summary>
	/// Spawns a health pickup under the given view id; unlike item pickups it carries no type data.
	/// </summary>
	[RPC] public void createServerHealthPickup(NetworkViewID pickupID, Vector3 pickupPos) {
		GameObject pickup = null;
		pickup = Instantiate(healthPickup, pickupPos, Quaternion.identity) as GameObject;
		pickup.networkView.viewID = pickupID;
	}
	
	
	/// <summary>
	/// Spawns the health confirmation at the claimer's player and parents it there so it moves with
	/// them; only the peer owning the claimer's view id also sends init, with text such as "health
	/// + 25".
	/// </summary>
	[RPC] void getHealthPickupEffect(NetworkViewID claimer, int health) {
		PlayerData claimedData = NETManagement_Script.GetPlayerData(claimer); 
		
		GameObject confirmationObj = Instantiate(healthConfirmationObj, claimedData.playerScript.plTrans.position , healthConfirmationObj.transform.rotation ) as GameObject;
		
		confirmationObj.transform.parent = claimedData.playerScript.plTrans;

		if(claimer.isMine) {
			// RequireReceiver makes Unity log an error if nothing on the confirmation object
			// handles init.
			confirmationObj.SendMessage("init", "health + " + health ,SendMessageOptions.RequireReceiver);
		}
		
	}
	
	/// <summary>
	/// Runs the effect locally first, then sends it to Others, which excludes this peer, so each
	/// peer spawns one confirmation.
	/// </summary>
	public void getHealth(NetworkViewID claimer, int health) {
		getHealthPickupEffect(claimer, health);
		GAMEManagement_Script.networkView.RPC("getHealthPickupEffect", RPCMode.Others, claimer, health);
	}


	
	/// <summary>
	/// Spawns an unparented confirmation at pos on every peer; only the claimer's own peer gets
	/// text. Unknown types or out-of-range accessory variants fall back to "Found item", while
	/// itemType 3 with Variant 2 reads "Found item: ' Crown'".
	/// </summary>
	[RPC]void doPickupEffect(NetworkViewID claimer, int itemType, int Variant, Vector3 pos) {
		
		GameObject confirmationObj = Instantiate(pickupConfirmationObj, pos , pickupConfirmationObj.transform.rotation ) as GameObject;
		
		if(claimer.isMine) {
			string confirmText = "Found item";

			if(itemType == 0) {
				//color
				confirmText = "Found a color pack";
			} else if(itemType == 1) {
				//back
				confirmText = "Found emblem background";
			} else if(itemType == 2) {
				//foreground
				confirmText = "Found emblem foreground";
			} else if(itemType == 3 && Variant >= 0 && Variant < GAME_AccessoryNames.Length) {
				//accessory
				confirmText = "Found item: ' " + GAME_AccessoryNames[Variant] + "'";
			}
			
			
			confirmationObj.SendMessage("init", confirmText ,SendMessageOptions.RequireReceiver);
		}
		
		
		
		
	}
	
	/// <summary>
	/// Records the claim in the claimer's itemsGainedEntries, then plays the pickup effect locally
	/// and on all other peers; only this peer's tally changes, since doPickupEffect never touches
	/// player data.
	/// </summary>
	public void doPickup(NetworkViewID claimer, int itemType, int Variant, Vector3 pos) {
		
		PlayerData claimedData = NETManagement_Script.GetPlayerData(claimer);
		
		// isFound stays true only when no entry matches this type and variant, and then a new
		// entry with count 1 is added; a match instead bumps its count, e.g. a second claim of
		// type 1 variant 4 raises that entry to 2.
		bool isFound = true;
		
		foreach(CS_ReceivedItem entry in claimedData.itemsGainedEntries) {
			if(entry.itemType == itemType & entry.itemVariant == Variant) {
				//gained one already
				entry.itemCount++;
				isFound = false;
				break;
			}
		}
		
		if(isFound) {
			CS_ReceivedItem newEntry = new CS_ReceivedItem();
			newEntry.itemCount = 1;
			newEntry.itemType = itemType;
			newEntry.itemVariant = Variant;
			
			claimedData.itemsGainedEntries.Add(newEntry);
		}
		
		
		
		doPickupEffect(claimer, itemType, Variant,  pos);
		GAMEManagement_Script.networkView.RPC("doPickupEffect", RPCMode.Others, claimer, itemType, Variant,  pos);
		
	}
	
	
	/// <summary>
	/// Builds a weapon pickup carrying explicit clip and reserve ammo and marked as not a map
	/// weapon; the manager reference and view id are set before the ammo values.
	/// </summary>
	[RPC] public void createServerPickupEquipment( NetworkViewID pickupID, Vector3 pickupPos, Quaternion pickupRot, int typeOfWeap, int inclip, int extra) {
		
		GameObject pickup = Instantiate(pickupPrefab, pickupPos , pickupRot) as GameObject;
		
		WeaponPickupScript pickupScript = pickup.GetComponent<WeaponPickupScript>();
		pickupScript.GAMEManagement_Script = GAMEManagement_Script;
		pickupScript.networkView.viewID = pickupID;
		pickupScript.typeOfWeapon = typeOfWeap;
		pickupScript.inClipAmmo = inclip;
		pickupScript.extraAmmo = extra;
		pickupScript.isMapWeap = false;
		
		if(Network.isServer) {
			pickupScript.isMapWeap = false;
		}
		
	}
	
	

	/// <summary>
	/// Only the weapon type is set here, so the ammo fields keep the prefab's values, and isMapWeap
	/// is cleared only when this peer is the server.
	/// </summary>
	[RPC] public void createClientPickupEquipment( NetworkViewID pickupID, Vector3 pickupPos, Quaternion pickupRot, int typeOfWeap) {
		
		GameObject pickup = Instantiate(pickupPrefab, pickupPos , pickupRot) as GameObject;
		
		WeaponPickupScript pickupScript = pickup.GetComponent<WeaponPickupScript>();
		
		pickupScript.GAMEManagement_Script = GAMEManagement_Script;
		
		pickupScript.networkView.viewID = pickupID;
		
		pickupScript.typeOfWeapon = typeOfWeap;
		

		
		
		if(Network.isServer) {
			pickupScript.isMapWeap = false;
		}
		
	}
	
	

	/// <summary>
	/// Spawns a dropped weapon upright with zero clip and reserve ammo; isDropWeap is set only on
	/// the server.
	/// </summary>
	[RPC] public void createServerWeaponDrop( NetworkViewID pickupID, Vector3 pickupPos, int typeOfWeap) {
		
		GameObject pickup = Instantiate(pickupPrefab, pickupPos , Quaternion.identity) as GameObject;
		
		WeaponPickupScript pickupScript = pickup.GetComponent<WeaponPickupScript>();
		
		pickupScript.GAMEManagement_Script = GAMEManagement_Script;
		
		pickupScript.networkView.viewID = pickupID;
		
		pickupScript.typeOfWeapon = typeOfWeap;
		
		pickupScript.inClipAmmo = 0;
		
		pickupScript.extraAmmo = 0;

		pickupScript.isMapWeap = false;
		
		if(Network.isServer) {
			pickupScript.isDropWeap = true;
		}
		
	}

	
	/// <summary>
	/// Like createServerWeaponDrop, but ammo and isMapWeap keep the prefab's values.
	/// </summary>
	[RPC] public void createClientWeaponDrop( NetworkViewID pickupID, Vector3 pickupPos,int typeOfWeap ) {
		
		GameObject pickup = Instantiate(pickupPrefab, pickupPos , Quaternion.identity) as GameObject;
		
		WeaponPickupScript pickupScript = pickup.GetComponent<WeaponPickupScript>();
		
		pickupScript.GAMEManagement_Script = GAMEManagement_Script;
		
		pickupScript.networkView.viewID = pickupID;
		
		pickupScript.typeOfWeapon = typeOfWeap;
		
		if(Network.isServer) {
			pickupScript.isDropWeap = true;
		}
		
	}
	
	
	/// <summary>
	/// Types outside 0–4 are ignored; otherwise the matching support prefab is spawned and handed
	/// the manager, view id, owner id and Type through initData, which here receives the view id
	/// instead of it being assigned directly.
	/// </summary>
	[RPC]void GLOBAL_dropSupportObject(NetworkViewID viewID,NetworkViewID ownerID, Vector3 sourcePos, Quaternion sourceRot, int Type) {
		
		if(Type < 0 || Type >= ext_SupportObjects.Length) {
			return;
		}
		
		GameObject clone = Instantiate(ext_SupportObjects[Type], sourcePos, sourceRot)as GameObject;
		supportObject sObject = clone.GetComponent<supportObject>();
		sObject.initData(GAMEManagement_Script, viewID, ownerID, Type);
		
		
		
	}
	
	/// <summary>
	/// Spawns the resource canister prefab held by OBJECTSManagerScript, gives it the shared view
	/// id, initialises it with the manager, and sets the objective text on each peer that runs this
	/// message.
	/// </summary>
	[RPC]void GLOBAL_dropResourceCanister(NetworkViewID viewID, Vector3 sourcePos, Quaternion sourceRot) {
		
		GameObject clone = Instantiate(GAMEManagement_Script.OBJECTSManagerScript.ext_ResourceCanister, sourcePos, sourceRot)as GameObject;
		
		clone.networkView.viewID = viewID;
		
		ext_CanisterScript rscrScript = clone.GetComponent<ext_CanisterScript>();
		rscrScript.Init(GAMEManagement_Script);
		
		GAMEManagement_Script.MESSAGEManagementScript.currentObjective = "Grab a [canister]";
		
	}
	
	

	
	
}
