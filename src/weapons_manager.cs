/*
 * Builds the game's weapon table from prefabs, sounds and colors assigned in the Unity inspector,
 * and keeps it on this component. getNewWeapArray creates sixteen playerWeapon entries, each built
 * with a display name and an index equal to its slot, then sets its clip and reserve ammo, firing
 * and projectile settings, effects, animation names and AI hints. Each entry reads the inspector
 * fields when the method runs, so an asset left unassigned is stored in that entry as null. Start
 * calls the method once and stores the result in weapArray.
 */
using UnityEngine;

public class weapons_manager : MonoBehaviour 
{
	/// <summary>
	/// Bullet prefabs shared across entries: standardBulletPREF goes to slots 0, 1, 2 and 5,
	/// sniperBulletPREF to slot 3, and rifleBulletPREF to slot 7.
	/// </summary>
	public GameObject standardBulletPREF;
	public GameObject sniperBulletPREF;
	public GameObject rifleBulletPREF;
	
	//This array holds all of the weapon information
	public playerWeapon[] weapArray = new playerWeapon[16];
	
	//How many weapons are there in the game?
	public int numOfWeaps = 14;
	
	//Magnum Pistol
	public Texture2D Magnum2Dpreview;
	/// <summary>
	/// Magnum assets from here down feed slot 0; MagnumShotSfx is also given to slot 6 as its shot
	/// sound.
	/// </summary>
	public GameObject MagnumModel;
	public AudioClip MagnumShotSfx;
	public GameObject MagnumMuzzle;
	public GameObject MagnumMuzVfx;
	public Color MagnumTracerColor;
	public GameObject MagnumEmptyShell;
	public AudioClip MagnumReloadSfx;
	
	//SMG
	public Texture2D Smg2Dpreview;
	/// <summary>
	/// SMG assets from here down feed slot 1 only.
	/// </summary>
	public GameObject SmgModel;
	public AudioClip SmgShotSfx;
	public GameObject SmgMuzzle;
	public GameObject SmgMuzVfx;
	public Color SmgTracerColor;
	public GameObject SmgEmptyShell;
	public AudioClip SmgReloadSfx;	
	
	//Assault Rifle
	public Texture2D Arifle2Dpreview;
	/// <summary>
	/// Assault rifle assets from here down feed slot 2 only.
	/// </summary>
	public GameObject ArifleModel;
	public AudioClip ArifleShotSfx;
	public GameObject ArifleMuzzle;
	public GameObject ArifleMuzVfx;
	public Color ArifleTracerColor;
	public GameObject ArifleEmptyShell;
	public AudioClip ArifleReloadSfx;	
	
	//Sniper Rifle
	public Texture2D Sniper2Dpreview;
	/// <summary>
	/// Sniper assets from here down feed slot 3, which also gets sniperBulletPREF as its
	/// projectile.
	/// </summary>
	public GameObject SniperModel;
	public AudioClip SniperShotSfx;
	public GameObject SniperMuzzle;
	public GameObject SniperMuzVfx;
	public Color SniperTracerColor;
	public GameObject SniperEmptyShell;
	public AudioClip SniperReloadSfx;	
	
	//BOLT Bow
	public Texture2D Bolt2Dpreview;
	/// <summary>
	/// Bow assets feed slot 4, which has no tracer color, empty shell or reload sound among these
	/// fields, so it sets none of them.
	/// </summary>
	public GameObject BoltModel;
	public GameObject BoltProjectile;
	public AudioClip BoltShotSfx;
	public GameObject BoltMuzzle;
	public GameObject BoltMuzVfx;
	
	
	//Shotgun
	public Texture2D Shotgun2Dpreview;
	/// <summary>
	/// Shotgun assets feed slot 5; ShotgunModel is also the model of slot 8.
	/// </summary>
	public GameObject ShotgunModel;
	public AudioClip ShotgunShotSfx;
	public GameObject ShotgunMuzVfx;
	public GameObject ShotgunMuzzle;
	public Color ShotgunTracerColor;
	public GameObject ShotgunEmptyShell;
	public AudioClip ShotgunReloadSfx;	
	
	
	//Chemgun
	public Texture2D ChemGun2Dpreview;
	/// <summary>
	/// ChemGunModel, ChemGunProjectile and ChemGunMuzzle feed slot 6, which sets no muzzleVfx, so
	/// that field keeps playerWeapon's default.
	/// </summary>
	public GameObject ChemGunModel;
	public GameObject ChemGunProjectile;
	public GameObject ChemGunStreamObject;
	public AudioClip ChemGunShotSfx;
	public GameObject ChemGunMuzzle;
	
	//Combat Rifle
	public Texture2D CR2Dpreview;
	/// <summary>
	/// Combat rifle assets from here down feed slot 7, including CrifleReloadSfx as its reload
	/// sound.
	/// </summary>
	public GameObject CRModel;
	public AudioClip CRShotSfx;
	public GameObject CRMuzzle;
	public GameObject CRMuzVfx;
	public Color CRTracerColor;
	public GameObject CREmptyShell;
	public AudioClip CrifleReloadSfx;	
	
	//P-Shotgun

	public GameObject PlasmaSGModel;
	public GameObject PlasmaSG_Projectiles;
	public AudioClip PlasmaSG_ShotSfx;
	
	//lightning
	
	public GameObject LightningModel;
	public GameObject LightningProjectiles;
	public AudioClip LightningShotSfx;
	
	//nade launcher
	public GameObject NadeModel;
	/// <summary>
	/// Grenade launcher assets here feed slot 10, which sets no muzForce, so that field keeps
	/// playerWeapon's default.
	/// </summary>
	public GameObject NadeProjectile;
	public AudioClip NadeShotSfx;
	public GameObject NadeMuzzle;
	public GameObject NadeMuzVfx;
	
	//Sword
	public Texture2D Sword2Dpreview;
	/// <summary>
	/// Sword model, projectile and sound feed slot 12.
	/// </summary>
	public GameObject SwordModel;
	public GameObject SwordProjectile;
	public AudioClip SwordShotSfx;
	private MeleeWeaponTrail SwordTrail;
	
	//Frag Nade
	public Texture2D Frag2Dpreview;
	public GameObject FragModel;
	public GameObject FragProjectile;		
	public AudioClip FragShotSfx;

	/// <summary>
	/// NonSerialized keeps Unity from saving or showing this field in the inspector, so every
	/// instance starts with the 250 from the initializer.
	/// </summary>
	[System.NonSerialized()]
	public float FragTossForce = 250.0f;
	   
	//RPG Rocket
	public Texture2D Rpg2Dpreview;
	//RPG
	public GameObject RpgModel;
	/// <summary>
	/// Rocket launcher assets from here down feed slot 11.
	/// </summary>
	public GameObject RpgProjectile;
	public AudioClip RpgShotSfx;
	public GameObject RpgMuzzle;
	public GameObject RpgMuzVfx;	
	
	//melee
	public GameObject MeleeModel;
	public GameObject MeleeProjectile;
	public AudioClip MeleeShotSfx;
	
	
	//FLAG
	public GameObject GameObject_FlagObj; 
	
	//smoke
	public GameObject GameObject_SmokeObj; 
	
	//These are the anim state int refs
	private int anmStateUpper_SmlEquip;
	/// <summary>
	/// Carry animation states written into WeapCarryAnimState: anmStateUpper_SmlEquip has no
	/// initializer and so is 0; slots 0 and 1 use it, slots 2 to 10 use 1, slot 11 uses 2 and slot
	/// 12 uses 4. Slots 13 to 15 set no carry state.
	/// </summary>
	private int anmStateUpper_MedEquip = 1;
	private int anmStateUpper_LrgEquip = 2;
	private int anmStateUpper_SmlMelee = 4;

	//these are are for shot patterns
	private Quaternion projectileAccuracy;
	
	public AudioClip dryFireSfx;
	public AudioClip getAmmoSfx;
	public GameObject ext_CanisterVisObj;
	public GameObject pickupPrefab;
	private GameObject pickupClone;
	
	/// <summary>
	/// Each call returns a new array of newly constructed entries, so a caller can change its copy
	/// without touching another's. Slots 13 to 15 set only a few fields; the rest keep whatever
	/// playerWeapon gives them by default.
	/// </summary>
	public playerWeapon[] getNewWeapArray()
	{
		// The length is fixed at 16 to hold slots 0 to 15 and does not follow numOfWeaps.
		playerWeapon[] arrayToSend = new playerWeapon[16];
		//instance #0, Magnum Pistol
		//MAGNUM PISTOL

		arrayToSend[0] = new playerWeapon("Magnum pistol", 0);
		// Reserve ammo here is a whole number of clips: 27 carried over a clip of 9 is three full
		// reloads. Slots 1, 3 and 5 also give three clips, slot 2 four, and slot 7 four.
		arrayToSend[0].weapModel = MagnumModel;
		arrayToSend[0].weapClipSize = 9;
		arrayToSend[0].weapMaxCarriedAmmo = 27;
		arrayToSend[0].weapisAuto = false;
		arrayToSend[0].ai_shotRate = 3;
		// This slot is not automatic; weapFireRate values differ widely across slots, from 0.05
		// here up to 50 for slots 8, 9, 13 and 14.
		arrayToSend[0].weapFireRate = 0.05f;
		arrayToSend[0].weapAccuracyMAX = 5.0f;
		arrayToSend[0].weapDamage = 12;
		arrayToSend[0].weapDefZoom = 0.5f;
		arrayToSend[0].weapNumProjectiles = 1;
		arrayToSend[0].respawnTime = 20;
		arrayToSend[0].sprintName = "SmlSprint";
		arrayToSend[0].Projectile = standardBulletPREF;
		arrayToSend[0].weapNumProjectiles = 1;
		// For slots 0 and 1 ProjectileLength equals ProjectileSpeed at 85; slot 2 uses 150 for
		// both, while slots 3, 5 and 7 set a speed above their length (500 over 300, 130 over 125,
		// 325 over 250).
		arrayToSend[0].ProjectileSize = 3f;
		
		arrayToSend[0].ProjectileLength = 85;
		arrayToSend[0].ProjectileSpeed = 85.0f;
		arrayToSend[0].WeapShotSfx = MagnumShotSfx;
		arrayToSend[0].muzzleFlash = MagnumMuzzle;
		arrayToSend[0].muzzleVfx = MagnumMuzVfx;
		arrayToSend[0].muzForce = 0.7f;
		arrayToSend[0].tracerColor = MagnumTracerColor;
		arrayToSend[0].emptyShell = MagnumEmptyShell;
		arrayToSend[0].reloadSfx = MagnumReloadSfx;
		arrayToSend[0].reloadName = "SmlReload";


		arrayToSend[0].reloadSpd = 0.5f;
		arrayToSend[0].sprintName = "SmlSprint";
		arrayToSend[0].weapRecoilAnim = "SmlShot";
		arrayToSend[0].ai_accessoryType = 0;
		// Reads anmStateUpper_SmlEquip, which is 0 because it has no initializer.
		arrayToSend[0].WeapCarryAnimState = anmStateUpper_SmlEquip;
		
		//ai
		arrayToSend[0].ai_MaxUseageRange = 20.5f;
		// Every slot that sets both AI distances keeps ai_prefferedDistance at or under
		// ai_MaxUseageRange; here 13 against 20.5, and slot 12 sets both to 5.
		arrayToSend[0].ai_prefferedDistance = 13;



		
		//SMG
		arrayToSend[1] = new playerWeapon("SubMachine Gun", 1);
		arrayToSend[1].weapModel = SmgModel;
		// A 40-round clip with 120 in reserve gives three reloads, paired with automatic fire.
		arrayToSend[1].weapClipSize = 40;
		arrayToSend[1].weapMaxCarriedAmmo = 120;
		arrayToSend[1].weapisAuto = true;
		arrayToSend[1].ai_shotRate = 6;		
		arrayToSend[1].weapFireRate = 0.06f;
		arrayToSend[1].weapAccuracyMAX = 15.0f;
		arrayToSend[1].weapDamage = 8.0f;

		arrayToSend[1].weapDefZoom = 0.6f;
		arrayToSend[1].weapNumProjectiles = 1;
		arrayToSend[1].respawnTime = 40;

		arrayToSend[1].sprintName = "SmlSprint";

		arrayToSend[1].Projectile = standardBulletPREF;
		arrayToSend[1].weapNumProjectiles = 1;
		arrayToSend[1].ProjectileSize = 1.80f;
		arrayToSend[1].ProjectileLength = 85;


		arrayToSend[1].ProjectileSpeed = 85.0f;
		arrayToSend[1].WeapShotSfx = SmgShotSfx;
		arrayToSend[1].muzzleFlash = SmgMuzzle;		
		arrayToSend[1].muzzleVfx = SmgMuzVfx;
		arrayToSend[1].muzForce = 0.10f;
		arrayToSend[1].tracerColor = SmgTracerColor;
		arrayToSend[1].emptyShell = SmgEmptyShell;
		arrayToSend[1].reloadSfx = SmgReloadSfx;
		arrayToSend[1].reloadName = "SmlReload";
		arrayToSend[1].reloadSpd = 0.6f;
		arrayToSend[1].sprintName = "SmlSprint";
		arrayToSend[1].weapRecoilAnim = "SmlShot";
		arrayToSend[1].ai_accessoryType = 0;
		arrayToSend[1].WeapCarryAnimState = anmStateUpper_SmlEquip;
		
		//ai
		arrayToSend[1].ai_MaxUseageRange = 35;
		
		arrayToSend[1].ai_prefferedDistance = 17;


		//ASSAULT RIFLE
		arrayToSend[2] = new playerWeapon("Assault Rifle", 2);		
		arrayToSend[2].weapModel = ArifleModel;
		// A 30-round clip with 120 in reserve gives four reloads; this slot uses the medium reload
		// and recoil names and the medium carry state 1.
		arrayToSend[2].weapClipSize = 30;
		arrayToSend[2].weapMaxCarriedAmmo = 120;
		arrayToSend[2].weapisAuto = true;
		arrayToSend[2].ai_shotRate = 4;
		arrayToSend[2].weapFireRate = 0.08f;
		arrayToSend[2].weapAccuracyMAX = 3.0f;
		arrayToSend[2].weapDamage = 8.50f;
		arrayToSend[2].weapDefZoom = 0.7f;
		arrayToSend[2].weapNumProjectiles = 1;
		arrayToSend[2].respawnTime = 30;
		arrayToSend[2].sprintName = "GlblSprint";
		arrayToSend[2].Projectile = standardBulletPREF;
		arrayToSend[2].weapNumProjectiles = 1;
		arrayToSend[2].ProjectileSize = 2.2f;
		arrayToSend[2].ProjectileLength = 150;
		arrayToSend[2].ProjectileSpeed = 150.0f;
		arrayToSend[2].WeapShotSfx = ArifleShotSfx;
		arrayToSend[2].muzzleFlash = ArifleMuzzle;
		arrayToSend[2].muzzleVfx = ArifleMuzVfx;
		arrayToSend[2].muzForce = 0.35f;
		arrayToSend[2].tracerColor = ArifleTracerColor;

		arrayToSend[2].emptyShell = ArifleEmptyShell;
		arrayToSend[2].reloadSfx = ArifleReloadSfx;
		arrayToSend[2].reloadName = "MedReload";
		arrayToSend[2].reloadSpd = 0.7f;
		arrayToSend[2].sprintName = "GlblSprint";
		arrayToSend[2].weapRecoilAnim = "MedShot";
		arrayToSend[2].ai_accessoryType = 0;
		arrayToSend[2].WeapCarryAnimState = anmStateUpper_MedEquip;
		
		//ai
		arrayToSend[2].ai_MaxUseageRange = 40;
		
		arrayToSend[2].ai_prefferedDistance = 20;


		//SNIPER RIFLE

		arrayToSend[3] = new playerWeapon("Sniper Rifle", 3);		
		arrayToSend[3].weapModel = SniperModel;
		// Four rounds a clip and twelve in reserve; weapCanSnipe is turned on with snipeFOV 20,
		// narrower than the 50 used by slot 7.
		arrayToSend[3].weapClipSize = 4;
		arrayToSend[3].weapMaxCarriedAmmo = 12;
		arrayToSend[3].weapisAuto = false;
		arrayToSend[3].ai_shotRate = 1;
		arrayToSend[3].weapFireRate = 1.0f;
		arrayToSend[3].weapCanSnipe = true;
		arrayToSend[3].weapDamage = 50.0f;
		arrayToSend[3].weapDefZoom = 0.35f;
		arrayToSend[3].snipeFOV = 20.0f;
		arrayToSend[3].weapNumProjectiles = 1;

		arrayToSend[3].respawnTime = 90;

		arrayToSend[3].sprintName = "GlblSprint";
		// isOptimized is set to false twice in this slot, before and after the reload settings;
		// the later write leaves it false.
		arrayToSend[3].isOptimized = false;
		arrayToSend[3].Projectile = sniperBulletPREF;
		arrayToSend[3].weapNumProjectiles = 1;
		arrayToSend[3].ProjectileSize = 4;
		arrayToSend[3].ProjectileLength = 300;
		arrayToSend[3].ProjectileSpeed = 500.0f;
		arrayToSend[3].WeapShotSfx = SniperShotSfx;
		arrayToSend[3].muzzleFlash = SniperMuzzle;
		arrayToSend[3].muzzleVfx = SniperMuzVfx;
		arrayToSend[3].muzForce = 1.2f;
		arrayToSend[3].tracerColor = SniperTracerColor;

		arrayToSend[3].emptyShell = SniperEmptyShell;

		arrayToSend[3].reloadSfx = SniperReloadSfx;
		arrayToSend[3].reloadSpd = 0.4f;

		arrayToSend[3].reloadName = "MedReload";		
		arrayToSend[3].isOptimized = false;
		
		arrayToSend[3].laserColor = Color.green;
		arrayToSend[3].sprintName = "GlblSprint";
		arrayToSend[3].weapRecoilAnim = "SniperShot";
		arrayToSend[3].ai_accessoryType = 19;
		//ai info
		arrayToSend[3].ai_eliteColor = new Vector2(2,3);
		arrayToSend[3].WeapCarryAnimState = anmStateUpper_MedEquip;
		arrayToSend[3].canDrop = true;
		//ai
		arrayToSend[3].ai_MaxUseageRange = 40;
		
		arrayToSend[3].ai_prefferedDistance = 30;



		//BOW

		arrayToSend[4] = new playerWeapon("Bolt Bow", 4);
		arrayToSend[4].weapModel = BoltModel;
		// One round per clip and five in reserve; isChargeWeap is set true, and both reloadName
		// and weapRecoilAnim are "BowShot".
		arrayToSend[4].weapClipSize = 1;
		arrayToSend[4].weapMaxCarriedAmmo = 5;
		arrayToSend[4].weapisAuto = false;
		arrayToSend[4].ai_shotRate = 1;
		arrayToSend[4].weapFireRate = 2.0f;
		arrayToSend[4].weapDamage = 100.0f;
		arrayToSend[4].weapDefZoom = 0.5f;
		arrayToSend[4].weapNumProjectiles = 1;
		arrayToSend[4].respawnTime = 90;
		arrayToSend[4].sprintName = "GlblSprint";
		arrayToSend[4].isOptimized = false;
		arrayToSend[4].Projectile = BoltProjectile;
		arrayToSend[4].weapNumProjectiles = 1;
		arrayToSend[4].WeapShotSfx = BoltShotSfx;
		arrayToSend[4].muzzleFlash = BoltMuzzle;
		arrayToSend[4].muzzleVfx = BoltMuzVfx;
		arrayToSend[4].muzForce = 0.8f;
		arrayToSend[4].reloadSpd = 0.8f;
		arrayToSend[4].reloadName = "BowShot";
		// Only this slot sets isChargeWeap; no ProjectileSize, ProjectileLength or ProjectileSpeed
		// is set for it.
		arrayToSend[4].isChargeWeap = true;
		arrayToSend[4].isOptimized = false;
		
		arrayToSend[4].laserColor = Color.green;
		arrayToSend[4].sprintName = "GlblSprint";
		arrayToSend[4].weapRecoilAnim = "BowShot";
		arrayToSend[4].ai_accessoryType = 27;
		
		//ai info
		arrayToSend[4].ai_eliteColor = new Vector2(2,14);
		arrayToSend[4].WeapCarryAnimState = anmStateUpper_MedEquip;
		arrayToSend[4].canDrop = true;
		//ai
		arrayToSend[4].ai_MaxUseageRange = 40;
		
		arrayToSend[4].ai_prefferedDistance = 25;
		//SHOTGUN
		arrayToSend[5] = new playerWeapon("Shotgun", 5);		
		arrayToSend[5].weapModel = ShotgunModel;
		// Six shells a clip and eighteen in reserve.
		arrayToSend[5].weapClipSize = 6;
		arrayToSend[5].weapMaxCarriedAmmo = 18;
		arrayToSend[5].weapisAuto = false;
		arrayToSend[5].ai_shotRate = 1;
		arrayToSend[5].weapFireRate = 1.25f;

		// Only this slot sets weapAccuracyMIN, giving an accuracy range of 8 to 15 alongside five
		// projectiles per shot.
		arrayToSend[5].weapAccuracyMIN = 8.0f;
		arrayToSend[5].weapAccuracyMAX = 15.0f;
		
		arrayToSend[5].weapDamage = 23.0f;
		arrayToSend[5].weapDefZoom = 0.35f;
		// Five projectiles per shot; slot 8 also uses five, every other slot that sets this field
		// uses one.
		arrayToSend[5].weapNumProjectiles = 5;
		arrayToSend[5].respawnTime = 60;
		arrayToSend[5].sprintName = "GlblSprint";
		arrayToSend[5].Projectile = standardBulletPREF;
		
		arrayToSend[5].ProjectileSize = 3;
		arrayToSend[5].ProjectileLength = 125;
		arrayToSend[5].ProjectileSpeed = 130.0f;
		arrayToSend[5].WeapShotSfx = ShotgunShotSfx;
		arrayToSend[5].muzzleFlash = ShotgunMuzzle;
		arrayToSend[5].muzzleVfx = ShotgunMuzVfx;
		arrayToSend[5].muzForce = 2.0f;
		arrayToSend[5].tracerColor = ShotgunTracerColor;

		arrayToSend[5].emptyShell = ShotgunEmptyShell;
		arrayToSend[5].reloadSfx = ShotgunReloadSfx;
		arrayToSend[5].reloadSpd = 0.45f;
		arrayToSend[5].reloadName = "MedReload";
		arrayToSend[5].sprintName = "GlblSprint";
		arrayToSend[5].weapRecoilAnim = "ShotgunShot";
		
		arrayToSend[5].ai_accessoryType = 24;

		//ai info
		arrayToSend[5].ai_eliteColor = new Vector2(14,29);
		arrayToSend[5].WeapCarryAnimState = anmStateUpper_MedEquip;
		arrayToSend[5].canDrop = true;
		//ai
		arrayToSend[5].ai_MaxUseageRange = 12;
		
		arrayToSend[5].ai_prefferedDistance = 8;

		//CHEMGUN
		arrayToSend[6] = new playerWeapon("Flamethrower", 6);		
		arrayToSend[6].weapModel = ChemGunModel;
		arrayToSend[6].Projectile = ChemGunProjectile;
		// Clip and reserve are both 50, so the reserve holds exactly one refill.
		arrayToSend[6].weapClipSize = 50;
		arrayToSend[6].weapMaxCarriedAmmo = 50;
		arrayToSend[6].weapisAuto = true;
		arrayToSend[6].ai_shotRate = 1;
		arrayToSend[6].weapFireRate = 0.06f;
		arrayToSend[6].weapDamage = 8.0f;
		arrayToSend[6].weapDefZoom = 0.5f;
		arrayToSend[6].weapNumProjectiles = 1;
		arrayToSend[6].respawnTime = 90;
		arrayToSend[6].sprintName = "GlblSprint";
		arrayToSend[6].isOptimized = false;
		arrayToSend[6].Projectile = ChemGunProjectile;
		arrayToSend[6].weapNumProjectiles = 1;
		// The shot sound is the Magnum's, not a sound field of its own.
		arrayToSend[6].WeapShotSfx = MagnumShotSfx;
		arrayToSend[6].muzzleFlash = ChemGunMuzzle;
		arrayToSend[6].muzForce = 0.1f;

		arrayToSend[6].reloadSpd = 0.45f;

		arrayToSend[6].reloadName = "MedReload";
		// Only this slot sets isStreamWeap to true.
		arrayToSend[6].isStreamWeap = true;
		arrayToSend[6].isOptimized = false;
		
		arrayToSend[6].sprintName = "GlblSprint";
		arrayToSend[6].weapRecoilAnim = "MedShot";
		
		arrayToSend[6].ai_accessoryType = 22;
		
		//ai info
		arrayToSend[6].ai_eliteColor = new Vector2(6,3);
		arrayToSend[6].WeapCarryAnimState = anmStateUpper_MedEquip;
		arrayToSend[6].canDrop = true;


		//Combat Rifle

		arrayToSend[7] = new playerWeapon("Combat Rifle", 7);		
		arrayToSend[7].weapModel = CRModel;
		// Projectile is set to rifleBulletPREF here and again below with the same prefab.
		arrayToSend[7].Projectile = rifleBulletPREF;
		arrayToSend[7].weapClipSize = 10;
		arrayToSend[7].weapMaxCarriedAmmo = 40;
		arrayToSend[7].weapisAuto = true;
		arrayToSend[7].ai_shotRate = 3;
		arrayToSend[7].weapFireRate = 0.25f;
		// Second slot able to snipe, with snipeFOV 50 against the sniper's 20.
		arrayToSend[7].weapCanSnipe = true;
		arrayToSend[7].weapDamage = 20.50f;
		arrayToSend[7].weapDefZoom = 0.3f;
		arrayToSend[7].snipeFOV = 50.0f;
		arrayToSend[7].weapNumProjectiles = 1;
		arrayToSend[7].respawnTime = 60;
		arrayToSend[7].sprintName = "GlblSprint";
		arrayToSend[7].isOptimized = false;
		arrayToSend[7].Projectile = rifleBulletPREF;
		arrayToSend[7].weapNumProjectiles = 1;
		arrayToSend[7].ProjectileSize = 3f;
		arrayToSend[7].ProjectileLength = 250;
		arrayToSend[7].ProjectileSpeed = 325.0f;
		arrayToSend[7].WeapShotSfx = CRShotSfx;
		arrayToSend[7].muzzleFlash = CRMuzzle;
		arrayToSend[7].muzzleVfx = CRMuzVfx;
		arrayToSend[7].muzForce = 0.7f;
		arrayToSend[7].tracerColor = CRTracerColor;
		arrayToSend[7].emptyShell = CREmptyShell;
		arrayToSend[7].reloadSfx = CrifleReloadSfx;
		arrayToSend[7].reloadSpd = 0.6f;
		arrayToSend[7].reloadName = "MedReload";
		arrayToSend[7].isOptimized = false;
		
		arrayToSend[7].sprintName = "GlblSprint";
		arrayToSend[7].weapRecoilAnim = "MedShot";
		
		arrayToSend[7].ai_accessoryType = 20;
		//ai info
		arrayToSend[7].ai_eliteColor = new Vector2(14,2);
		arrayToSend[7].WeapCarryAnimState = anmStateUpper_MedEquip;
		
		//ai
		arrayToSend[7].ai_MaxUseageRange = 30;
		
		arrayToSend[7].ai_prefferedDistance = 25;

		//------------------------------------PLASMA SHOTGUN--------------------
		arrayToSend[8] = new playerWeapon("Plasma Shotgun", 8);		
		// Reuses the shotgun model; userCanSelect false, and no projectile, sound or AI range is
		// set for this slot.
		arrayToSend[8].weapModel = ShotgunModel;
		arrayToSend[8].userCanSelect = false;
		
		arrayToSend[8].weapClipSize = 5;
		arrayToSend[8].weapMaxCarriedAmmo = 25;
		arrayToSend[8].weapisAuto = true;
		arrayToSend[8].weapFireRate = 50.0f;
		arrayToSend[8].weapDamage = 6.0f;
		arrayToSend[8].weapNumProjectiles = 5;
		
		
		arrayToSend[8].sprintName = "GlblSprint";
		
		arrayToSend[8].weapRecoilAnim = "MedShot";
		arrayToSend[8].WeapCarryAnimState = anmStateUpper_MedEquip;


		//-----------------------------------------LIGHTNING CANNON-------------------
		arrayToSend[9] = new playerWeapon("Electric Canon", 9);		
		// userCanSelect false; clip and reserve are both 500, and no projectile, sound or AI range
		// is set.
		arrayToSend[9].weapModel = LightningModel;
		arrayToSend[9].userCanSelect = false;
		
		arrayToSend[9].weapClipSize = 500;
		arrayToSend[9].weapMaxCarriedAmmo = 500;
		arrayToSend[9].weapisAuto = true;
		arrayToSend[9].weapFireRate = 50.0f;
		arrayToSend[9].weapDamage = 80.0f;
		arrayToSend[9].weapNumProjectiles = 1;
		
		
		arrayToSend[9].sprintName = "GlblSprint";
		
		arrayToSend[9].weapRecoilAnim = "MedShot";
		
		arrayToSend[9].WeapCarryAnimState = anmStateUpper_MedEquip;
		




		//----------------------NADE LAUNCHER-----------------
		arrayToSend[10] = new playerWeapon("Grenade Launcher", 10);		

		arrayToSend[10].weapModel = NadeModel;
		arrayToSend[10].Projectile = NadeProjectile;
		
		// The only slot that sets userCanSelect to true explicitly; slots 8, 9 and 13 to 15 set it
		// false, the rest leave the default.
		arrayToSend[10].userCanSelect = true;
		
		arrayToSend[10].weapClipSize = 3;
		arrayToSend[10].weapMaxCarriedAmmo = 9;
		arrayToSend[10].weapisAuto = true;
		arrayToSend[10].ai_shotRate = 1;
		arrayToSend[10].weapFireRate = 0.15f;
		arrayToSend[10].weapAccuracyMAX = 0.75f;
		arrayToSend[10].weapDamage = 49.0f;
		arrayToSend[10].weapDefZoom = 0.7f;
		arrayToSend[10].weapNumProjectiles = 1;
		arrayToSend[10].respawnTime = 75;
		arrayToSend[10].sprintName = "GlblSprint";
		arrayToSend[10].Projectile = NadeProjectile;
		arrayToSend[10].weapNumProjectiles = 1;
		
		arrayToSend[10].WeapShotSfx = NadeShotSfx;
		arrayToSend[10].muzzleFlash = NadeMuzzle;
		arrayToSend[10].muzzleVfx = NadeMuzVfx;
		arrayToSend[10].reloadSpd = 0.4f;
		arrayToSend[10].reloadName = "MedReload";
		arrayToSend[10].isOptimized = false;
		arrayToSend[10].sprintName = "GlblSprint";
		arrayToSend[10].weapRecoilAnim = "MedShot";
		
		arrayToSend[10].ai_accessoryType = 18;

		arrayToSend[10].ai_eliteColor = new Vector2(2,8);
		//ai info
		arrayToSend[10].WeapCarryAnimState = anmStateUpper_MedEquip;
		arrayToSend[10].canDrop = true;




		//------------ROCKET LAUNCHER
		arrayToSend[11] = new playerWeapon("Rocket Launcher", 11);		

		arrayToSend[11].weapModel = RpgModel;
		arrayToSend[11].Projectile = RpgProjectile;
		
		arrayToSend[11].weapClipSize = 2;
		arrayToSend[11].weapMaxCarriedAmmo = 4;
		// Two rockets a clip and four in reserve; weapisAuto is true and damage is 150, the
		// highest in the table.
		arrayToSend[11].weapisAuto = true;
		arrayToSend[11].ai_shotRate = 1;
		arrayToSend[11].weapFireRate = 0.8f;
		arrayToSend[11].weapDamage = 150.0f;
		arrayToSend[11].weapDefZoom = 0.7f;
		arrayToSend[11].weapNumProjectiles = 1;
		arrayToSend[11].respawnTime = 75;
		arrayToSend[11].sprintName = "GlblSprint";
		arrayToSend[11].Projectile = RpgProjectile;
		arrayToSend[11].weapNumProjectiles = 1;
		
		arrayToSend[11].WeapShotSfx = RpgShotSfx;
		arrayToSend[11].muzzleFlash = RpgMuzzle;
		arrayToSend[11].muzzleVfx = RpgMuzVfx;
		arrayToSend[11].muzForce = 0.5f;
		arrayToSend[11].reloadSpd = 0.3f;
		arrayToSend[11].reloadName = "MedReload";
		arrayToSend[11].isOptimized = false;
		arrayToSend[11].isOptimized = false;
		
		arrayToSend[11].sprintName = "GlblSprint";
		
		arrayToSend[11].ai_accessoryType = 25;

		//ai info
		arrayToSend[11].ai_eliteColor = new Vector2(2,3);
		// The only slot using the large carry state, value 2.
		arrayToSend[11].WeapCarryAnimState = anmStateUpper_LrgEquip;
		arrayToSend[11].canDrop = true;
		//ai
		arrayToSend[11].ai_MaxUseageRange = 40;

		arrayToSend[11].ai_prefferedDistance = 30;





		//------------PLASMA SWORD
		arrayToSend[12] = new playerWeapon("Plasma Sword", 12);	
		// The sword is given a projectile, ammo and fire rate like the guns; clip and reserve are
		// both 100.
		arrayToSend[12].weapModel = SwordModel;
		arrayToSend[12].Projectile = SwordProjectile;
	
		
		arrayToSend[12].weapClipSize = 100;
		arrayToSend[12].weapMaxCarriedAmmo = 100;
		arrayToSend[12].weapisAuto = true;
		arrayToSend[12].ai_shotRate = 1;
		arrayToSend[12].weapFireRate = 1.0f;
		arrayToSend[12].weapDamage = 100.0f;
		arrayToSend[12].weapDefZoom = 0.75f;
		arrayToSend[12].weapNumProjectiles = 1;
		arrayToSend[12].respawnTime = 90;
		arrayToSend[12].sprintName = "SmlSprint";
		arrayToSend[12].Projectile = SwordProjectile;
		arrayToSend[12].weapNumProjectiles = 1;
		arrayToSend[12].WeapShotSfx = SwordShotSfx;

		arrayToSend[12].isOptimized = false;
		// Laser color is fully transparent, alpha 0, unlike the green used by slots 3 and 4.
		arrayToSend[12].laserColor = new Color(0,0,0,0);
		arrayToSend[12].isOptimized = false;
		arrayToSend[12].sprintName = "SmlSprint";
		arrayToSend[12].weapRecoilAnim = "SwrdMelee";
		
		arrayToSend[12].ai_accessoryType = 28;

		//ai info
		arrayToSend[12].ai_eliteColor = new Vector2(18,1);
		// The only slot using the melee carry state, value 4; both AI distances are 5.
		arrayToSend[12].WeapCarryAnimState = anmStateUpper_SmlMelee;
		
		//ai
		arrayToSend[12].ai_MaxUseageRange = 5;

		arrayToSend[12].ai_prefferedDistance = 5;

		//-----------------------------------------FRAG NADE-------------------
		arrayToSend[13] = new playerWeapon("Frag grenade", 13);		
		
		// userCanSelect false; this slot sets only selection, ammo, fire rate, damage and
		// projectile count, with no model or projectile.
		arrayToSend[13].userCanSelect = false;
		
		arrayToSend[13].weapClipSize = 1;
		arrayToSend[13].weapMaxCarriedAmmo = 4;
		arrayToSend[13].weapisAuto = true;
		arrayToSend[13].weapFireRate = 50.0f;
		arrayToSend[13].weapDamage = 120.0f;
		arrayToSend[13].weapNumProjectiles = 1;


		//-----------------------------------------EMP NADE-------------------
		arrayToSend[14] = new playerWeapon("Emp Nade", 14);		


		// Same shape as slot 13: one per clip, four in reserve, not selectable, with damage 10
		// instead of 120.
		arrayToSend[14].userCanSelect = false;
		
		arrayToSend[14].weapClipSize = 1;
		arrayToSend[14].weapMaxCarriedAmmo = 4;
		arrayToSend[14].weapisAuto = true;
		
		arrayToSend[14].weapFireRate = 50.0f;
		
		arrayToSend[14].weapDamage = 10.0f;
		
		arrayToSend[14].weapNumProjectiles = 1;
		//#16
		arrayToSend[15] = new playerWeapon("Melee", 15);		
		// No clip or reserve ammo is set for this slot; only selection, auto flag, fire rate 1.0
		// and damage 60.
		arrayToSend[15].userCanSelect = false;
		arrayToSend[15].weapisAuto = false;
		arrayToSend[15].weapFireRate = 1.0f;
		arrayToSend[15].weapDamage = 60.0f;
		
		// All sixteen slots are filled by this point, so no entry in the returned array is null.
		return arrayToSend;
	}

	/// <summary>
	/// Replaces weapArray with a freshly built table; code reading weapArray before this runs sees
	/// the array from the field initializer or the inspector instead.
	/// </summary>
	void Start()
	{
		//----(This seems to only need to be executed once)-----
		//WEAPON PARAMS
		weapArray = getNewWeapArray();
	}

}
