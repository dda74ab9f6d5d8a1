/*
 * Drives one player's weapons: it keeps a table of per-weapon settings and live ammo, swaps the
 * held model when the selected weapon changes, turns local input into shots, reloads and weapon
 * cycling, and moves the camera helper for aiming or spectating. Awake fills weapArray from
 * inspector assets, and Start, once the owning player script is found, adds the animation data;
 * Update then runs every frame. The *_Global methods spend clip ammo on the owner or the server,
 * spawn projectiles and play effects on each peer. The trigger path and the flamethrower drain
 * share one timer, currntfiretime.
 */
using UnityEngine;
using System.Collections.Generic;

public class weaponCore : MonoBehaviour 
{
	/// <summary>
	/// The owner references are resolved from transform.root in Start, so this component must sit
	/// under a root object that carries PlayerScript_main, a collider and a NetworkView.
	/// </summary>
	private GameObject ownerGO;
	private Transform ownerTrans;
    private PlayerScript_main ownerScript;
	private Collider ownerCollider;
	/// <summary>
	/// Crosshair target set in the inspector; the local player caches its SphereCollider, and the
	/// fixed-tilt camera measures aiming distance from this transform to the owner.
	/// </summary>
	public Transform ownerTargetTrans;
	private SphereCollider ownerCrosshairCol;
	private NetworkView ownerNetview;	
	
	private Transform myTrans;
    /// <summary>
    /// LineRenderer on this object that serves as the aiming laser, drawn from the muzzle to the
    /// first surface hit or to the crosshair.
    /// </summary>
    private LineRenderer myLaser;
    

	//-------------------------------------------------------------		

	//------------------------------------------------------------------
    public bool playerCanShoot = true;

    public GameObject pickupPrefab;
    private GameObject pickupClone;
	/// <summary>
	/// Time.time before which no new shot is allowed; each shot sets it to Time.time plus that
	/// weapon's weapFireRate, and the flamethrower ammo drain reads and writes the same value.
	/// </summary>
	private float currntfiretime = 0;

	public GameObject standardBulletPREF;

	public GameObject sniperBulletPREF;

	public GameObject rifleBulletPREF;  
	//------------------------------------------------------------------
    public Texture2D Magnum2Dpreview;
    public GameObject MagnumModel;
    public AudioClip MagnumShotSfx;
    public GameObject MagnumMuzzle;
    public GameObject MagnumMuzVfx;
    public Color MagnumTracerColor;
    public GameObject MagnumEmptyShell;
    public AudioClip MagnumReloadSfx;
    //------------------------------------------------------------------
    public Texture2D Smg2Dpreview;
    public GameObject SmgModel;
    public AudioClip SmgShotSfx;
    public GameObject SmgMuzzle;
    public GameObject SmgMuzVfx;
    public Color SmgTracerColor;
    public GameObject SmgEmptyShell;
    public AudioClip SmgReloadSfx;
    //------------------------------------------------------------------
    public Texture2D Arifle2Dpreview;
    public GameObject ArifleModel;
    public AudioClip ArifleShotSfx;
    public GameObject ArifleMuzzle;
    public GameObject ArifleMuzVfx;
    public Color ArifleTracerColor;
    public GameObject ArifleEmptyShell;
    public AudioClip ArifleReloadSfx;
    //------------------------------------------------------------------
    public Texture2D Sniper2Dpreview;
    public GameObject SniperModel;
    public AudioClip SniperShotSfx;
    public GameObject SniperMuzzle;
    public GameObject SniperMuzVfx;
    public Color SniperTracerColor;
    public GameObject SniperEmptyShell;
    public AudioClip SniperReloadSfx;
    //------------------------------------------------------------------
    public Texture2D Bolt2Dpreview;
    public GameObject BoltModel;
    public GameObject BoltProjectile;
    public AudioClip BoltShotSfx;
    public GameObject BoltMuzzle;
    public GameObject BoltMuzVfx;
    //------------------------------------------------------------------
    public Texture2D Shotgun2Dpreview;
    public GameObject ShotgunModel;
    public AudioClip ShotgunShotSfx;
    public GameObject ShotgunMuzVfx;
    public GameObject ShotgunMuzzle;
    public Color ShotgunTracerColor;
    public GameObject ShotgunEmptyShell;
    public AudioClip ShotgunReloadSfx;
    //------------------------------------------------------------------
    public Texture2D ChemGun2Dpreview;
    public GameObject ChemGunModel;
    public GameObject ChemGunProjectile;
    public GameObject ChemGunStreamObject;
    public AudioClip ChemGunShotSfx;
    private GameObject avatar_ChemGunStream;
    public GameObject ChemGunMuzzle;
    //------------------------------------------------------------------
    public Texture2D CR2Dpreview;
    public GameObject CRModel;
    public AudioClip CRShotSfx;
    public GameObject CRMuzzle;
    public GameObject CRMuzVfx;
    public Color CRTracerColor;
    public GameObject CREmptyShell;
	public AudioClip CrifleReloadSfx;
    //------------------------------------------------------------------
    public GameObject PlasmaSGModel;
    public GameObject PlasmaSG_Projectiles;
    public AudioClip PlasmaSG_ShotSfx;
    //------------------------------------------------------------------
    public GameObject LightningModel;
    public GameObject LightningProjectiles;
    public AudioClip LightningShotSfx;
    //------------------------------------------------------------------
    public GameObject NadeModel;
    public GameObject NadeProjectile;
    public AudioClip NadeShotSfx;
    public GameObject NadeMuzzle;
    public GameObject NadeMuzVfx;
    //------------------------------------------------------------------
    public Texture2D Sword2Dpreview;
    public GameObject SwordModel;
    public GameObject SwordProjectile;
    public AudioClip SwordShotSfx;
    private MeleeWeaponTrail SwordTrail;
    //------------------------------------------------------------------
    public Texture2D Frag2Dpreview;
    public GameObject FragModel;
    public GameObject FragProjectile;
    public AudioClip FragShotSfx;
    //------------------------------------------------------------------
    public Texture2D Rpg2Dpreview;
    public GameObject RpgModel;
    public GameObject RpgProjectile;
    public AudioClip RpgShotSfx;
    public GameObject RpgMuzzle;
    public GameObject RpgMuzVfx;



    //------------------------------------------------------------------
    public GameObject MeleeModel;
    public GameObject MeleeProjectile;
    public AudioClip MeleeShotSfx;
    //------------------------------------------------------------------
    public GameObject GameObject_FlagObj;
    public GameObject GameObject_FlagClothObj;

    public GameObject GameObject_SmokeObj;
    //------------------------------------------------------------------
    private Quaternion projectileAccuracy;
    //------------------------------------------------------------------
    public AudioClip dryFireSfx;
    public AudioClip getAmmoSfx;
    //------------------------------------------------------------------
    private float camShakeAmnt = 0;
    //------------------------------------------------------------------
    public GameObject GameManagement_Object;
    private _NetworkManagement NETManagement_Script;	
	private _globalGameSetup GAMEManagerScript;
    public weapons_manager WEAPONmanager;
    public GameObject CameraHelper;
    public cam_CameraDynamics CAMManager;
	public _NetworkServerEvents_Script SERVERManagement_Script;
    //------------------------------------------------------------------
    private bool ForceReload = false;
    //------------------------------------------------------------------

    //------------------------------------------------------------------
    //-- ORGANIZATIONAL VARIABLES, array for all of the weapons in the game
    public playerWeapon[] weapArray = new playerWeapon[16];
    //-- CURRENT WEAPON VARIABLES
    private Light weapLightTrans;
    private int weaponSelection_Indexer = 0;
    private GameObject currentWeaponModel = null;
    private Material currentWeaponMat;
    public GameObject currentWeaponModel_muzzFlash;
    private Transform currentWeaponModel_shellTrans;
    //-- TRANS USED NOW FOR CANISTER WEAPON FIRE
    public Transform crrntWeap_muzTransform;
    private CompoundParticleEmitter crrntWeap_muzSystem;

    //-- LASER THAT VISUALLY MIMICS WEAPON FIRE
    public LayerMask laserLayerMask;
    private RaycastHit laserHit;
    
    //-- WEAPON PROPERTIES THAT THE PLAYER IS CURRENTLY USING
    private bool weapon_CanFire = true;
    public int currentWeap = 0;
    //
    public int currentAmmo = 0;
    //--
    private int previousWeaponsStamp = -99;
    //--
    private bool disableFlamethrow = false;
    /// <summary>
    /// Last clip count the server pushed to other clients; -1 differs from the initial 0, so the
    /// first server Update sends one.
    /// </summary>
    private int STAMP_crrntAmmo = -1;
    /// <summary>
    /// Bow draw position written into the pull animation's time each frame; it grows at 0.5 per
    /// second while drawing and falls at 1.5 per second otherwise.
    /// </summary>
    private float BowPullAmount = 0;
    /// <summary>
    /// Automatic release deadline; refreshed to now plus 3 seconds on every frame the bow is not
    /// being drawn, so it ends up 3 seconds after the draw began.
    /// </summary>
    private float BowPullTime = 0;
    //------------------------------------------------------------------

    //--- AIMING AND CAMERA CONTROL VARIABLES
    private List<cs_Projectile> List_projectilePool = new List<cs_Projectile>();
    /// <summary>
    /// Ring position in the pool; weaponActivate_Global increments it before each use and wraps it
    /// to 0 once it reaches the pool size.
    /// </summary>
    private int projectileCounter = 0;
    private GameObject projectileClone;
    private float weaponMaxAimRange;
    /// <summary>
    /// Base aim range for the fixed-tilt camera; sniping weapons multiply it by weapDefZoom while
    /// zooming, so 17 times 4 gives 68 for the sniper rifle.
    /// </summary>
    private float weaponDefaultAimingRange = 17;
    private float weaponAimingRange = 0;
    private Vector3 camToPlayerOffset;
    public float zoomControlOffset = 2;
    public float zoomingOffset;
    private bool isInZoom = false;
    private Vector3 targetPosition;
    /// <summary>
    /// Selects the mouse-orbit branch of doCameraControlAndAiming; Start sets it when the camera
    /// option string equals "Third person".
    /// </summary>
    [System.NonSerialized] public bool doFPS = false;
    private float playerPAN = 0;
    private float playerTILT = 0;
    public Vector3 playerRotation;    
    public bool CrosshairZoom_Reset = true;
    private float vehicleDefZoom = 4;
    /// <summary>
    /// Added to the camera target's z so it sits behind the player; Start raises it to 15 in co-op
    /// together with a 60 degree tilt.
    /// </summary>
    private float CamVerticalBalance = 8.6f;
    /// <summary>
    /// How far the orbit camera backs off from its pivot; eased each frame toward
    /// currentCamTargetDist, or while zooming toward currentCamTargetDist times the weapon's zoom
    /// factor.
    /// </summary>
    [System.NonSerialized] public float currentCamDist = 0;
    [System.NonSerialized] public float defaultCameraHeight = 19;
    [System.NonSerialized] public float defaultCameraTilt = 75;
    [System.NonSerialized] public float currentCamTargetDist = 4.5f;
    [System.NonSerialized] public float CameraDefaultDist = 4.5f;
    [System.NonSerialized] public PlayerData spectatedPlayer;
    
	public float tmpx = 0;
	public float tmpy = 0;
	public float tmpz = 0;

    /// <summary>
    /// Spectator view toggle flipped with the use-equipment key; true follows behind the spectated
    /// avatar, false hangs the camera above it.
    /// </summary>
    [System.NonSerialized] public bool specCam_topDown = true;

    //------------------------------------------------------------------
    //------------------------------------------------------------------

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private int currentEquipment = -99;
    /// <summary>
    /// Highest weapon index the cycle key can reach; cycling wraps to 0 once the index passes this
    /// value.
    /// </summary>
    [System.NonSerialized]
    public int numOfWeaps = 12;
    [System.NonSerialized]
    public float FragTossForce = 250;
    private float shakeDecreaseFactor = 5;

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    void Awake() 
	{
		// Awake runs before any Start, so the weapon table already exists when other components
		// start; the global setup object is looked up by name and must be present in the scene.
		GameManagement_Object = GameObject.Find ("_GlobalGameSetup");
		NETManagement_Script = GameManagement_Object.GetComponent<_NetworkManagement> ();
		GAMEManagerScript = GameManagement_Object.GetComponent<_globalGameSetup> ();
        WEAPONmanager = GAMEManagerScript.WEAPONManagement_Script;
		SERVERManagement_Script = GAMEManagerScript.SERVERManagement_Script;
        // Only the asset half of the table can be filled here; the animation half needs
        // ownerScript, which Start resolves, so setupWeaponVariables waits for Start.
        initializeWeaponVariables();
	}

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    void Start() 
	{
		myTrans = transform;

		// Co-op uses a shallower camera tilt and a larger backward offset.
		if (GAMEManagerScript.GAME_isCOOP) 
		{
			defaultCameraTilt = 60;
            CamVerticalBalance = 15;
		}


        if (GAMEManagerScript.gfxOptStr_CamModeState == "Third person") 
		{
            doFPS = true;
		}
		// Removes this object's own Renderer; the visible weapon is a separate model instantiated
		// and parented under it.
		Destroy (renderer);
		
		ownerGO = transform.root.gameObject;
		ownerTrans = ownerGO.transform;
        ownerScript = ownerGO.GetComponent<PlayerScript_main>();
		ownerCollider = ownerGO.collider;	
		ownerNetview = ownerGO.networkView;
		
        // Only the locally controlled player gets a camera helper and crosshair collider; remote
        // copies never need them because Update runs the camera code only when
        // ownerNetview.isMine.
        if (ownerScript.networkView.isMine == true) 
		{
			ownerCrosshairCol = ownerTargetTrans.gameObject.GetComponent<SphereCollider>();
            // The prefab reference is replaced by the spawned instance, so from here on
            // CameraHelper points at the scene object.
            CameraHelper = Instantiate(CameraHelper, Vector3.zero, myTrans.rotation) as GameObject;
            CAMManager = CameraHelper.GetComponent <cam_CameraDynamics>();
            CameraHelper.name = "CameraHelper";
		} 
		myLaser = GetComponent<LineRenderer>();
        // Must run after ownerScript is assigned, because it reads animation states and clips from
        // it.
        setupWeaponVariables();
	}

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void initializeWeaponVariables() 
	{
	
		//-- MAGNUM
        weapArray[0] = new playerWeapon("Magnum pistol", 0, false);
		// Each entry starts unowned with an empty clip and reserve; the setters below hold its
		// balance values. weapFireRate is the delay in seconds between shots, since shots set
		// currntfiretime to Time.time plus it, and weapAccuracyMIN and MAX bound the random spread
		// per axis in degrees.
		weapArray[0].weapisAuto = false;              																
		weapArray[0].weapFireRate = 0.05f;       																
		weapArray[0].weapAccuracyMAX = 5;    																	
        weapArray[0].weapDefZoom = 6;
        weapArray[0].weapDamage = 15;
        weapArray[0].weap2Dpreview = Magnum2Dpreview;
        weapArray[0].weapModel = MagnumModel;
        weapArray[0].Projectile = standardBulletPREF;
		// Size, length and speed are copied onto the tracer script at every shot by
		// weaponActivate_Global.
		weapArray[0].ProjectileSize = 3;   
		weapArray[0].ProjectileLength = 85;
		weapArray[0].ProjectileSpeed = 160;
        weapArray[0].WeapShotSfx = MagnumShotSfx;
        weapArray[0].muzzleFlash = MagnumMuzzle;
        weapArray[0].muzzleVfx = MagnumMuzVfx;
        // muzForce is the camera shake radius a shot starts with.
        weapArray[0].muzForce = 0.7f;
        weapArray[0].tracerColor = MagnumTracerColor;
        weapArray[0].emptyShell = MagnumEmptyShell;
        weapArray[0].reloadSfx = MagnumReloadSfx;
        weapArray[0].reloadName = "SmlReload";
        weapArray[0].reloadSpd = 0.5f;


		//-- SMG
        weapArray[1] = new playerWeapon("SubMachine Gun", 1, false);
		weapArray[1].weapisAuto = true;
		weapArray[1].weapFireRate = 0.06f;  
		weapArray[1].weapAccuracyMAX = 15;
		weapArray[1].weapDefZoom = 6;
		weapArray[1].weapDamage = 8.5f;
        weapArray[1].weap2Dpreview = Smg2Dpreview;
		weapArray[1].weapModel = SmgModel;
		weapArray[1].Projectile = standardBulletPREF;
		weapArray[1].ProjectileSize = 1.8f;
		weapArray[1].ProjectileLength = 85;
		weapArray[1].ProjectileSpeed = 150;
        weapArray[1].WeapShotSfx = SmgShotSfx;
        weapArray[1].muzzleFlash = SmgMuzzle;
        weapArray[1].muzzleVfx = SmgMuzVfx;
        weapArray[1].muzForce = 0.1f;
        weapArray[1].tracerColor = SmgTracerColor;
        weapArray[1].emptyShell = SmgEmptyShell;
        weapArray[1].reloadSfx = SmgReloadSfx;
        weapArray[1].reloadName = "SmlReload";
        weapArray[1].reloadSpd = 0.6f;

		//-- ASSAULT RIFLE
        weapArray[2] = new playerWeapon("Assault Rifle", 2, false);
		weapArray[2].weapisAuto = true;
		weapArray[2].weapFireRate = 0.08f;
		weapArray[2].weapAccuracyMAX = 3;
		weapArray[2].weapDefZoom = 0;
		weapArray[2].weapDamage = 8;
        weapArray[2].weap2Dpreview = Arifle2Dpreview;
		weapArray[2].weapModel = ArifleModel;
		weapArray[2].Projectile = standardBulletPREF;
		weapArray[2].ProjectileSize = 2.2f;  
		weapArray[2].ProjectileLength = 150;
		weapArray[2].ProjectileSpeed = 150;
        weapArray[2].WeapShotSfx = ArifleShotSfx;
        weapArray[2].muzzleFlash = ArifleMuzzle;
        weapArray[2].muzzleVfx = ArifleMuzVfx;
        weapArray[2].muzForce = 0.35f;
        weapArray[2].tracerColor = ArifleTracerColor;
        weapArray[2].emptyShell = ArifleEmptyShell;
        weapArray[2].reloadSfx = ArifleReloadSfx;
        weapArray[2].reloadName = "MedReload";
        weapArray[2].reloadSpd = 0.7f;

		//-- SNIPER RIFLE
        weapArray[3] = new playerWeapon("Sniper Rifle", 3, false);
		weapArray[3].weapisAuto = false;        																
		weapArray[3].weapFireRate = 1;    																		
		weapArray[3].weapAccuracyMAX = 0;
		// weapCanSnipe lets the zoom key stretch the aim range and narrow the field of view toward
		// snipeFOV, and makes each shot tint its tracer with tracerColor.
		weapArray[3].weapCanSnipe = true;																	
		weapArray[3].weapDefZoom = 4;
		weapArray[3].snipeFOV = 40;
		weapArray[3].weapDamage = 45; 
        weapArray[3].weap2Dpreview = Sniper2Dpreview;
		weapArray[3].weapModel = SniperModel;
		weapArray[3].Projectile = sniperBulletPREF;
		weapArray[3].ProjectileSize = 4;   
		weapArray[3].ProjectileLength = 300;
		weapArray[3].ProjectileSpeed = 500;
        weapArray[3].WeapShotSfx = SniperShotSfx;
        weapArray[3].muzzleFlash = SniperMuzzle;
        weapArray[3].muzzleVfx = SniperMuzVfx;
        weapArray[3].muzForce = 1.2f;
        weapArray[3].tracerColor = SniperTracerColor;
        weapArray[3].emptyShell = SniperEmptyShell;
        weapArray[3].reloadSfx = SniperReloadSfx;
        weapArray[3].reloadSpd = 0.4f;
        weapArray[3].reloadName = "MedReload";
        // isOptimized false makes this weapon instantiate a fresh projectile per shot instead of
        // reusing the 10-entry pool; entries that never set it keep the true default and use the
        // pool.
        weapArray[3].isOptimized = false;
        weapArray[3].laserColor = Color.green;



        //-- BOLT RIFLE
        weapArray[4] = new playerWeapon("Bolt Rifle", 4, false);
        weapArray[4].weapisAuto = false;                                        //not auto firing
        weapArray[4].weapFireRate = 2;                                          //weapon's fire rate (0 is instant)                            
        weapArray[4].weapAccuracyMAX = 0;                                       //maximum shot accuracy 
        weapArray[4].weapDefZoom = 0;
        weapArray[4].weapDamage = 15;
        weapArray[4].weap2Dpreview = Bolt2Dpreview;
        weapArray[4].weapModel = BoltModel;
        weapArray[4].Projectile = BoltProjectile;
        weapArray[4].WeapShotSfx = BoltShotSfx;
        weapArray[4].muzzleFlash = BoltMuzzle;
        weapArray[4].muzzleVfx = BoltMuzVfx;
        weapArray[4].muzForce = 0.8f;
        weapArray[4].reloadSpd = 0.8f;
        weapArray[4].reloadName = "BowShot";
        // isChargeWeap keeps this weapon out of the normal trigger path; handleChargeWeapons fires
        // it when the drawn bow is released or times out.
        weapArray[4].isChargeWeap = true;

        weapArray[4].isOptimized = false;
        weapArray[4].laserColor = Color.green;

        //-- SHOTGUN
        weapArray[5] = new playerWeapon("Shotgun", 5, false);
		weapArray[5].weapisAuto = false;
		weapArray[5].weapFireRate = 1.25f;
		// With MIN 10 and MAX 15, each pellet's pitch and yaw offsets are independently either 0
		// or 10 to 15 degrees in either direction.
		weapArray[5].weapAccuracyMIN = 10;
		weapArray[5].weapAccuracyMAX = 15;
		weapArray[5].weapDefZoom = 5;
		weapArray[5].weapDamage = 21.5f;
        weapArray[5].weap2Dpreview = Shotgun2Dpreview;
		weapArray[5].weapModel = ShotgunModel;
		weapArray[5].Projectile = standardBulletPREF;
		// Six pellets per trigger pull, each spawned by one pass of the pellet loop in
		// weaponActivate_Global.
		weapArray[5].weapNumProjectiles = 6;
		weapArray[5].ProjectileSize = 3;      
		weapArray[5].ProjectileLength = 125;
		weapArray[5].ProjectileSpeed = 150;									
        weapArray[5].WeapShotSfx = ShotgunShotSfx;
        weapArray[5].muzzleFlash = ShotgunMuzzle;
        weapArray[5].muzzleVfx = ShotgunMuzVfx;
        weapArray[5].muzForce = 2;
        weapArray[5].tracerColor = ShotgunTracerColor;
        weapArray[5].emptyShell = ShotgunEmptyShell;
        weapArray[5].reloadSfx = ShotgunReloadSfx;
		weapArray[5].reloadSpd = 0.45f;
		weapArray[5].reloadName = "MedReload";


		//-- FLAMETHROWER 
        weapArray[6] = new playerWeapon("Flamethrower", 6, false);
		weapArray[6].weapisAuto = true;
		weapArray[6].weapFireRate = 0.06f;
		weapArray[6].weapAccuracyMAX = 0;
		weapArray[6].weapDefZoom = 0;
		weapArray[6].weapDamage = 5;
        weapArray[6].weap2Dpreview = ChemGun2Dpreview;
		weapArray[6].weapModel = ChemGunModel;
		weapArray[6].Projectile = ChemGunProjectile;
        weapArray[6].WeapShotSfx = MagnumShotSfx;
        weapArray[6].muzzleFlash = ChemGunMuzzle;
        weapArray[6].muzForce = 0.1f;
		weapArray[6].reloadSpd = 0.45f;
		weapArray[6].reloadName = "MedReload";
		// isStreamWeap hands this weapon to handleStreamWeapons, which drains one clip round per
		// weapFireRate while the trigger is held.
		weapArray[6].isStreamWeap = true;

        weapArray[6].isOptimized = false;

		//-- CR
        weapArray[7] = new playerWeapon("Combat Rifle", 7, false);
		weapArray[7].weapisAuto = false;        																//not auto firing
		weapArray[7].weapFireRate = 0.25f;    																	//weapon's fire rate (0 is instant)														
		weapArray[7].weapAccuracyMAX = 0;																		//maximum shot accuracy 
		weapArray[7].weapCanSnipe = true;																	
		weapArray[7].weapDefZoom = 2;
		weapArray[7].snipeFOV = 50;
		weapArray[7].weapDamage = 10;
        weapArray[7].weap2Dpreview = CR2Dpreview;
		weapArray[7].weapModel = CRModel;
		weapArray[7].Projectile = rifleBulletPREF;
		weapArray[7].ProjectileSize = 3;        																//projectile object size
		weapArray[7].ProjectileLength = 250;																	//the length of the visual tracer
		weapArray[7].ProjectileSpeed = 325;																		//the speed of the projectile										
        weapArray[7].WeapShotSfx = CRShotSfx;
        weapArray[7].muzzleFlash = CRMuzzle;
        weapArray[7].muzzleVfx = CRMuzVfx;
        weapArray[7].muzForce = 0.7f;
        weapArray[7].tracerColor = CRTracerColor;
        weapArray[7].emptyShell = CREmptyShell;
        weapArray[7].reloadSfx = CrifleReloadSfx;
		weapArray[7].reloadSpd = 0.6f;
		weapArray[7].reloadName = "MedReload";

        weapArray[7].isOptimized = false;
//-------------------------------------------------------

		//-- "PLASMA SHOTGUN"
        weapArray[8] = new playerWeapon("Plasma Shotgun", 8, false);
        weapArray[8].weapisAuto = true;
        weapArray[8].weapFireRate = 0.75f;
        weapArray[8].weapAccuracyMAX = 6;
        weapArray[8].weapDefZoom = 0;
        weapArray[8].weapDamage = 6;
        weapArray[8].weapModel = ShotgunModel;
        weapArray[8].Projectile = PlasmaSG_Projectiles;
        weapArray[8].weapNumProjectiles = 5;
        weapArray[8].WeapShotSfx = MagnumShotSfx;
        weapArray[8].reloadSpd = 0.45f;
        weapArray[8].reloadName = "MedReload";

		//-- "LIGHTNING GUN"
        weapArray[9] = new playerWeapon("Electric Canon", 9, false);
        weapArray[9].weapisAuto = true;
        // With weapFireRate 50, the fire gate allows one shot every 50 seconds even though the
        // weapon is automatic.
        weapArray[9].weapFireRate = 50;
        weapArray[9].weapAccuracyMAX = 2;
        weapArray[9].weapDefZoom = 0;
        weapArray[9].weapDamage = 80;
        weapArray[9].weapModel = LightningModel;
        weapArray[9].Projectile = LightningProjectiles;
        weapArray[9].WeapShotSfx = MagnumShotSfx;
		weapArray[9].reloadSpd = 0.45f;
		weapArray[9].reloadName = "MedReload";


		//-- GRENADE LAUNCHER
        weapArray[10] = new playerWeapon("Grenade Launcher", 10, false);
		weapArray[10].weapisAuto = false;
		weapArray[10].weapFireRate = 0.15f;  
		weapArray[10].weapAccuracyMAX = 0.75f;
		weapArray[10].weapDefZoom = 0;
		weapArray[10].weapDamage = 25;
        weapArray[10].weapModel = NadeModel;
		weapArray[10].Projectile = NadeProjectile;
        weapArray[10].WeapShotSfx = NadeShotSfx;
        weapArray[10].muzzleFlash = NadeMuzzle;
        weapArray[10].muzzleVfx = NadeMuzVfx;
        weapArray[10].reloadSpd = 0.4f;
        weapArray[10].reloadName = "MedReload";

        weapArray[10].isOptimized = false;

		//-- ROCKET LAUNCHER
        weapArray[11] = new playerWeapon("Rocket Launcher", 11, false);
		weapArray[11].weapisAuto = false;
		weapArray[11].weapFireRate = 0.8f;  
		weapArray[11].weapAccuracyMAX = 0;
		weapArray[11].weapDefZoom = 0;
		weapArray[11].weapDamage = 150;
        weapArray[11].weap2Dpreview = Rpg2Dpreview;
        weapArray[11].weapModel = RpgModel;
		weapArray[11].Projectile = RpgProjectile;
        weapArray[11].WeapShotSfx = RpgShotSfx;
        weapArray[11].muzzleFlash = RpgMuzzle;
        weapArray[11].muzzleVfx = RpgMuzVfx;
		weapArray[11].muzForce = 0.5f;
		weapArray[11].reloadSpd = 0.3f;
		weapArray[11].reloadName = "MedReload";

        weapArray[11].isOptimized = false;

		//-- "MELEE" ;D
        weapArray[12] = new playerWeapon("Plasma Sword", 12, false);
		weapArray[12].weapisAuto = false;
		weapArray[12].weapFireRate = 1;  
		weapArray[12].weapAccuracyMAX = 0;
		weapArray[12].weapDefZoom = 8;
        weapArray[12].weap2Dpreview = Sword2Dpreview;
		weapArray[12].weapDamage = 100;
		weapArray[12].weapModel = SwordModel;
		weapArray[12].Projectile = SwordProjectile;
        weapArray[12].WeapShotSfx = SwordShotSfx;
        weapArray[12].isOptimized = false;
		// An all-zero color, alpha included, makes the aiming laser invisible while the sword is
		// held.
		weapArray[12].laserColor = new Color (0, 0, 0, 0);

        weapArray[12].isOptimized = false;

    }


    /// <summary>
    /// Adds the data that needs ownerScript: upper-body carry state, recoil animation name and
    /// sprint clip name for entries 0 to 12. updateCurrentWeaponModel looks up sprintName in the
    /// avatar's Animation, so each name must exist there, and a null weapRecoilAnim makes
    /// weaponActivate_Global skip the recoil call.
    /// </summary>
    private void setupWeaponVariables()
    {
        //------------------- PISTOL SETUP -------------------
        weapArray[0].WeapCarryAnimState = ownerScript.anmStateUpper_SmlEquip;
        weapArray[0].weapRecoilAnim = ownerScript.anm_SmlRecoil.name;
        weapArray[0].sprintName = "SmlSprint";
        //------------------- SUBMACHINEGUN SETUP -------------------
        weapArray[1].WeapCarryAnimState = ownerScript.anmStateUpper_SmlEquip;
        weapArray[1].weapRecoilAnim = ownerScript.anm_SmlRecoil.name;
        weapArray[1].sprintName = "SmlSprint";
        //------------------- ASSAULT_RIFLE SETUP -------------------
        weapArray[2].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[2].weapRecoilAnim = "MedShot";
        weapArray[2].sprintName = "GlblSprint";
        //------------------- SNIPER SETUP -------------------
        weapArray[3].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[3].weapRecoilAnim = ownerScript.anm_SniperRecoil.name;
        weapArray[3].sprintName = "GlblSprint";
        //------------------- BOLT ACTION RIFLE -------------------
        weapArray[4].WeapCarryAnimState = ownerScript.anmStateUpper_BowEquip;
        weapArray[4].weapRecoilAnim = ownerScript.anm_SniperRecoil.name;
        weapArray[4].sprintName = "SmlSprint";
        //------------------- SHOTGUN SETUP -------------------
        weapArray[5].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[5].weapRecoilAnim = ownerScript.anm_ShotgunRecoil.name;
        weapArray[5].sprintName = "GlblSprint";
        //------------------- CHEMICAL GUN SETUP -------------------
        weapArray[6].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[6].weapRecoilAnim = null;
        weapArray[6].sprintName = "GlblSprint";
        //------------------- CR SETUP -------------------
        weapArray[7].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[7].weapRecoilAnim = "MedShot";
        weapArray[7].sprintName = "GlblSprint";

        //------------------- PLASMA SG SETUP -------------------
        weapArray[8].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[8].weapRecoilAnim = ownerScript.anm_ShotgunRecoil.name;
        weapArray[8].sprintName = "GlblSprint";
        //------------------- LIGHTNING SETUP -------------------
        weapArray[9].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[9].weapRecoilAnim = "MedShot";
        weapArray[9].sprintName = "GlblSprint";

        //------------------- GRENADE LAUNCHER SETUP -------------------
        weapArray[10].WeapCarryAnimState = ownerScript.anmStateUpper_MedEquip;
        weapArray[10].weapRecoilAnim = "MedShot";
        weapArray[10].sprintName = "GlblSprint";
        //------------------- ROCKET LAUNCHER SETUP -------------------

        weapArray[11].WeapCarryAnimState = ownerScript.anmStateUpper_LrgEquip;
        weapArray[11].weapRecoilAnim = null;
        weapArray[11].sprintName = "GlblSprint";
        
        //------------------- MELEE SETUP -------------------
        weapArray[12].WeapCarryAnimState = ownerScript.anmStateUpper_SwrdIdle;
        weapArray[12].weapRecoilAnim = ownerScript.anm_SwordSlash.name;
        weapArray[12].sprintName = "SmlSprint";
    }




    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void setupWeaponBullets(int weap) 
	{
		//-- first delete the existing ones in the projectile pool
		for (int i = 0; i < List_projectilePool.Count; i++) 
		{
			// Old pool objects are destroyed before the list is cleared, so the previous weapon's
			// tracers disappear, including any still active.
			Destroy(List_projectilePool[i].GO);
		}
		List_projectilePool.Clear();

		//-- now make new projectiles to fill up this array
		for (int j = 0; j < 10; j ++) 
		{
			cs_Projectile newProj = new cs_Projectile();
			// Ten copies of the new weapon's prefab start inactive at the origin;
			// weaponActivate_Global moves one into place per pellet. A shotgun shot uses six
			// consecutive entries, so the ring wraps and reuses earlier tracers within a couple of
			// shots.
			newProj.GO = Instantiate(weapArray[weap].Projectile, Vector3.zero, Quaternion.identity) as GameObject;
			newProj.GO.active = false;
			newProj.pTrans = newProj.GO.transform;
			newProj.pRenderer = newProj.GO.renderer;
			// The prefab must carry stndrd_tracerRayshotScript, because every pooled shot is
			// configured through it.
			newProj.proj_Script = newProj.GO.GetComponent<stndrd_tracerRayshotScript>();
			
			// Only the local owner's projectiles get the server events reference; copies fired for
			// remote players are switched to isEnabled false at fire time.
			if (ownerNetview.isMine) 
			{
				newProj.proj_Script.SERVERManagement_Script = SERVERManagement_Script;
			}
			
			List_projectilePool.Add(newProj);
			// The counter is not reset; since it is at least 10 after this loop, the next shot's
			// increment always wraps it, so the first pooled shot after a rebuild uses entry 0.
			projectileCounter += 1;
		}
	}

 
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void WeapCamo() 
	{
		//-- as long as the camo is still enabled, have the weapon fade out
        if (ownerScript.abilityArray[0].type == "camo" && ownerScript.charAbilityEnabled[0] == true) 
		{
            // Runs every frame from Update: while ability slot 0 is an active camo, the held
            // model's alpha cutoff follows the ability percentage, fading the weapon with the
            // player.
            currentWeaponMat.SetFloat("_Cutoff", ownerScript.ability_PercentageValue);
		}
	}
	//------------------------------------------------------------------	
    private void WeapCamo_camoBreak() 
	{
		//-- when the player shoots, reset the weapon material cutoff value
		//-- to give the illusion of the weapon being re-materialized
        if (ownerScript.abilityArray[0].type == "camo" && ownerScript.charAbilityEnabled[0] == true) 
		{
            // Every firing method calls this first, so shooting while cloaked drops the camo
            // percentage to 0.2 and WeapCamo makes the weapon reappear from that value.
            ownerScript.ability_PercentageValue = 0.2f;
		}
    }
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void handleAimingLaser() 
	{
		//-- control the laser
		myLaser.enabled = true;
        // A sphere of radius 0.175 is cast from the muzzle toward the crosshair, limited to the
        // muzzle-to-crosshair distance and laserLayerMask, so the beam ends at the first surface
        // in the way, or at the crosshair when nothing is hit.
        myLaser.SetPosition(0, crrntWeap_muzTransform.position);
        if (Physics.SphereCast(crrntWeap_muzTransform.position, 0.175f, ownerScript.my_CrosshairPosition - crrntWeap_muzTransform.position,out laserHit, Vector3.Distance(crrntWeap_muzTransform.position, ownerScript.my_CrosshairPosition), laserLayerMask)) 
		{
			myLaser.SetPosition(1, laserHit.point);
		} 
		else 
		{
            myLaser.SetPosition(1, ownerScript.my_CrosshairPosition);
		}
    }
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void doServer_updateAmmoGlobal() 
	{
		//-- the server will send RPC's to the clients to force
		//-- the client to download new ammo from the server - "sync the ammo"
        if (Network.isServer) 
		{
            foreach (NetworkPlayer netPlayer in Network.connections) 
			{						
                // Skips the player who owns this weapon and the server itself, so only third-party
                // clients receive the current weapon ID and its clip count.
                if (netPlayer != ownerNetview.owner && netPlayer != Network.player) 
				{
                    ownerNetview.RPC("global_updateCurrentAmmo", netPlayer, ownerScript.currentWeapon, weapArray[ownerScript.currentWeapon].inclipAmmo);
                }
            }
        }		
	}

    public void doCanisterDrop() {
        // A new view ID is allocated here and sent to every peer, this one included, so all copies
        // of the dropped canister share one network identity; it appears at this object's position
        // and rotation.
        NetworkViewID newCanisterID = Network.AllocateViewID();
        GAMEManagerScript.networkView.RPC("GLOBAL_dropResourceCanister", RPCMode.All, newCanisterID, myTrans.position, myTrans.rotation);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void updateCurrentWeaponModel() 
	{
		//-- rebuild the visible weapon model for the player's current weapon
        if (ownerScript == null) { return; }
		
		// The previous model is destroyed first so only one held model stays parented here; Update
		// calls this whenever the selected weapon ID changes.
		if (currentWeaponModel != null) 
		{
			Destroy(currentWeaponModel);
		}
		
		// Any weapon other than the bolt rifle stops a bow pull still playing, so the draw pose
		// does not carry over.
		if (ownerScript.currentWeapon != 4) 
		{
            if (ownerScript.AnimEnt.animation.IsPlaying(ownerScript.anm_BowPull.name))
			{
                ownerScript.AnimEnt.animation.Stop(ownerScript.anm_BowPull.name);
			}
		}
		
        if (ownerScript.playerHasCanister == false) 
		{
            // The pool is rebuilt only for optimized weapons; the others instantiate per shot and
            // leave the last pool untouched.
            if (weapArray[ownerScript.currentWeapon].isOptimized) 
			{
				setupWeaponBullets(ownerScript.currentWeapon);		
			}
		
            if (ownerScript.currentWeapon != -1) 
			{
                currentWeaponModel = Instantiate(weapArray[ownerScript.currentWeapon].weapModel, myTrans.position, myTrans.rotation) as GameObject;
                // Each weapon model needs a "visualObject" child with a renderer; its material is
                // kept so WeapCamo can fade it.
                currentWeaponMat = currentWeaponModel.transform.Find("visualObject").renderer.material;
                currentWeaponModel.transform.parent = myTrans;
			
                // The model's collider is removed so the held weapon takes no part in physics
                // around the player.
                Destroy(currentWeaponModel.collider);
				
                ownerScript.currentUpperBody_AnimState = weapArray[ownerScript.currentWeapon].WeapCarryAnimState;
                // The sprint clip named by the weapon is mixed from the avatar root down and
                // looped on layer 4 at double speed.
                ownerScript.anm_Sprint = ownerScript.AnimEnt.animation[weapArray[ownerScript.currentWeapon].sprintName];
                ownerScript.anm_Sprint.AddMixingTransform(ownerScript.AnimEnt.transform);
                ownerScript.anm_Sprint.speed = 2;
                ownerScript.anm_Sprint.layer = 4;
                ownerScript.anm_Sprint.wrapMode = WrapMode.Loop;
				
				Color laserColor = weapArray[ownerScript.currentWeapon].laserColor;
				// The laser fades along its length: the end alpha is the start alpha divided by
				// 1.5, so the default 0.3 becomes 0.2.
				myLaser.SetColors(laserColor, new Color(laserColor.r, laserColor.g, laserColor.b, laserColor.a/1.5f));
				
                if (weapArray[ownerScript.currentWeapon].isStreamWeap) 
				{
                    // Stream weapons need a "stream" child whose emitter starts off;
                    // handleStreamWeapons turns it on only while firing, and the WaterStreamScript
                    // receives the owner's view and both managers.
                    avatar_ChemGunStream = currentWeaponModel.transform.Find("stream").gameObject;
                    avatar_ChemGunStream.particleEmitter.emit = false;
					
					WaterStreamScript wss = avatar_ChemGunStream.GetComponent<WaterStreamScript>();
					wss.ownerNetview = ownerNetview;
					wss.SERVERManagement_Script = GAMEManagerScript.SERVERManagement_Script;
					wss.WEAPONSManagerScript = WEAPONmanager;
                }
				
                if (weapArray[ownerScript.currentWeapon].emptyShell != null) 
				{
                    // The shell eject point is looked up only for weapons that have an empty shell
                    // prefab.
                    currentWeaponModel_shellTrans = currentWeaponModel.transform.Find("shelleject");
                }
				
                // The muzzle transform is the spawn point for shots and the laser's start; its
                // CompoundParticleEmitter is what each doEmit call fires.
                crrntWeap_muzTransform = currentWeaponModel.transform.Find("muz_fireEffect");
                if (crrntWeap_muzTransform != null) 
				{
                    crrntWeap_muzSystem = crrntWeap_muzTransform.GetComponent<CompoundParticleEmitter>();
                }
            }
		
            if (ownerScript.currentWeapon == 12) 
			{
                // The trail is found only for the sword; Update switches its emission on during
                // the slash window.
                SwordTrail = currentWeaponModel.GetComponent<MeleeWeaponTrail>();
            }
        } 
		else //-- The player is carrying the reactor canister
		{
            // While carrying the canister the weapon is replaced by the canister visual, which
            // borrows the rocket launcher's carry and sprint animations.
            currentWeaponModel = Instantiate(WEAPONmanager.ext_CanisterVisObj, myTrans.position, myTrans.rotation) as GameObject;
            currentWeaponModel.transform.parent = myTrans;
            Destroy(currentWeaponModel.collider);					
		
            ownerScript.currentUpperBody_AnimState = weapArray[11].WeapCarryAnimState;
            ownerScript.anm_Sprint = ownerScript.AnimEnt.animation[weapArray[11].sprintName];
            ownerScript.anm_Sprint.AddMixingTransform(ownerScript.AnimEnt.transform);
            ownerScript.anm_Sprint.speed = 2;
            ownerScript.anm_Sprint.layer = 4;
            ownerScript.anm_Sprint.wrapMode = WrapMode.Loop;

            if (ownerNetview.isMine) 
			{
				// Only the local player's objective text changes.
				GAMEManagerScript.MESSAGEManagementScript.currentObjective = "Take [canister] to Checkpoint";
            }
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    void Update() 
	{
		//-- handle the laser pointer
		if (ownerScript.playerHealth > 0 && ownerScript.canUseWeaps == true && 
            ownerScript.isSprinting == false && crrntWeap_muzTransform != null && 
            ownerScript.charAbilityEnabled[0] == false && ownerScript.currentWeapon != 4)
        {
			// The laser shows only for a living, armed, non-sprinting player with a muzzle and no
			// active ability in slot 0; the bolt rifle draws its own laser in handleChargeWeapons
			// once fully drawn.
			handleAimingLaser();
		}
		else 
		{
            myLaser.enabled = false;
		}
		

		
		//-- server will handle updating clients with the current ammo of the weapon after weapon activation
        if (Network.isServer && STAMP_crrntAmmo != weapArray[ownerScript.currentWeapon].inclipAmmo)
		{
            // The stamp tracks the current weapon only, so switching to a weapon with a different
            // clip count also triggers a push.
            doServer_updateAmmoGlobal();
            STAMP_crrntAmmo = weapArray[ownerScript.currentWeapon].inclipAmmo;
        }
		
		//-- reset the weapon's material gradually, used in cloak
        WeapCamo();
		


        if (weapLightTrans != null && weapLightTrans.enabled) 
		{
            // The weapon light loses a random 8 to 20 intensity per second; at zero it switches
            // off and hides the muzzle flash renderer.
            weapLightTrans.intensity -= Random.Range(8f, 20f) * Time.deltaTime;
			if (weapLightTrans.intensity <= 0) 
			{
                weapLightTrans.enabled = false;
				if (currentWeaponModel_muzzFlash != null) 
				{					
                    currentWeaponModel_muzzFlash.renderer.enabled = false;
				}
            }
		}
		

		
		
		
		//-- handle the trail of the melee weapon (sword)
        if (ownerScript.currentWeapon == 12 && SwordTrail != null) 
		{
            // The trail emits only inside the slash window of the sword animation, 0.08 to 0.25
            // seconds, or of the pistol melee animation, 0.08 to 0.2 seconds.
            if (ownerScript.anm_SwordSlash.time > 0.08f && ownerScript.anm_SwordSlash.time < 0.25f || ownerScript.anm_PistolMelee.time > 0.08f && ownerScript.anm_PistolMelee.time < 0.2f) 
			{
                SwordTrail.Emit = true;  //slash weapon
            } 
			else 
			{
                SwordTrail.Emit = false;  //don't slash weapon
            }
        }
		
		
		
        if (ownerScript.currentUpperBody_AnimState == ownerScript.anmStateUpper_FlagEquip) 
		{
            if (currentWeaponModel.name.StartsWith("modeObject")) 
			{
            }
        } 
		else 
		{
            // A change of weapon ID while carrying the canister drops the canister through the
            // owner script instead of rebuilding the model.
            if (previousWeaponsStamp != ownerScript.currentWeapon) 
			{
                previousWeaponsStamp = ownerScript.currentWeapon;
                if (ownerScript.playerHasCanister) 
				{
                    ownerScript.ext_CanisterDrop();
                } 
				else 
				{
                    updateCurrentWeaponModel();
                }
            }
        }
		//------------------------------------------------------------------------------
		
        if (GAMEManagerScript.GAMEcurrentState == GAMEManagerScript.GameState_Playing) 
		{
            // currentEquipment is refreshed each playing frame and is the index the auto-fire and
            // fire-rate reads below use.
            currentEquipment = ownerScript.currentWeapon;
			if (ownerNetview.isMine == true) 
			{
				if (ownerScript.playerHealth > 0) 
				{
                    // Living local players aim; dead ones spectate other players.
                    doCameraControlAndAiming();
				} 
				else 
				{
					doSpectatorCameraControl();
				}

				// Firing waits for currntfiretime, so shots are at least weapFireRate seconds
				// apart; a trigger pull on an empty clip also sets the delay.
				if (ownerScript.playerHealth > 0 && Time.time >= currntfiretime) 
				{
                    if (weapArray[currentEquipment].weapisAuto == true) 
					{
                        weapon_CanFire = true;
                    }
					
                    // Semi-auto weapons re-arm only on a frame with the trigger up.
                    if (weapArray[currentEquipment].weapisAuto == false && !Input.GetKey(PlayerConfiguration.KeyPRI)) 
					{
                        weapon_CanFire = true;
                    }
					
					// The sword may swing while sprinting; every other weapon needs the player not
					// sprinting and allowed to use weapons.
					if ((Input.GetKey(PlayerConfiguration.KeyPRI) && ownerScript.canUseWeaps == true && ownerScript.isSprinting == false)
						|| (Input.GetKey(PlayerConfiguration.KeyPRI) && ownerScript.currentWeapon == 12 && ownerScript.isSprinting == true)) 
					{
						if (weapon_CanFire) 
						{
							// Grenade launcher, rocket launcher and sword each have their own
							// trigger call; other weapons fire from the muzzle through
							// clientTriggeredWeapon unless they are stream or charge weapons,
							// which are handled later in Update.
							if (ownerScript.currentWeapon == 10) //-- GL
							{
								if (weapArray[10].inclipAmmo > 0) 
								{
									ownerScript.clientTriggeredGL();
								} 
								else 
								{
									ownerScript.triggerEmptyWeap();
								}
								currntfiretime = Time.time + weapArray[10].weapFireRate;
							} 
							else if (ownerScript.currentWeapon == 11) //-- ROCKET LAUNCHER
							{
								if (weapArray[11].inclipAmmo > 0) 
								{
                                    ownerScript.clientTriggeredRocket();
								} 
								else 
								{
									ownerScript.triggerEmptyWeap();
	                            }
                                currntfiretime = Time.time + weapArray[currentEquipment].weapFireRate;
							} 
							else if (ownerScript.currentWeapon == 12) //-- SWORD
							{
                                ownerScript.clientTriggeredSword();
								currntfiretime = Time.time + weapArray[currentEquipment].weapFireRate;
							} 
							else if (weapArray[ownerScript.currentWeapon].isStreamWeap == false && weapArray[ownerScript.currentWeapon].isChargeWeap == false) 
							{
								if (weapArray[ownerScript.currentWeapon].inclipAmmo > 0) 
								{
									ownerScript.clientTriggeredWeapon(crrntWeap_muzTransform.position);
								} 
								else 
								{
									ownerScript.triggerEmptyWeap();
								}
								currntfiretime = Time.time + weapArray[currentEquipment].weapFireRate;
							}
							
							if (weapArray[currentEquipment].weapisAuto == false && Input.GetKey(PlayerConfiguration.KeyPRI)) 
							{
								weapon_CanFire = false;
							}
						}
					}
                }
				
				// Weapon cycling and reloading are disabled in game modes whose type is "GUN".
				if (ownerScript.playerHealth > 0 && GAMEManagerScript.MODESManagementScript.gameModeArray[GAMEManagerScript.currentGameMode].Type != "GUN") 
				{
					// Only the cycle key or scrolling up advances; the hold animations are rewound
					// so the next weapon's idle starts from its first frame.
					if (Input.GetKeyDown(PlayerConfiguration.KeyCYCLEWEAP) || (Input.GetAxis ("Mouse ScrollWheel") > 0f)) 
					{
                        ownerScript.secondaryWeapon = ownerScript.currentWeapon;
						CrosshairZoom_Reset = true;
						//-- stop the weapon idle animation so that it can be forced to the beginning of the animation
                        ownerScript.anm_PistolHold.time = 0;
                        ownerScript.anm_RifleHold.time = 0;
                        ownerScript.anm_HeavyHold.time = 0;
						ownerScript.anm_SwordHold.time = 0;
                        //------
                        int nextWeapon = ownerScript.currentWeapon + 1;
                        // Starting at current plus one, the search wraps past 12 to 0 and stops at
                        // the first owned weapon: from 11 with only 0 and 11 owned it tries 12,
                        // then 0. Twelve tries cover every index except the current one, so owning
                        // nothing else leaves the selection unchanged.
                        for (int xxx = 0; xxx < numOfWeaps; xxx++) 
						{
							if (nextWeapon > numOfWeaps) 
							{
								nextWeapon = 0;
							}
							if (weapArray[nextWeapon].Owned) 
							{
                                ownerScript.currentWeapon = nextWeapon;
								break;
							}
							nextWeapon++;
						}
					}
					
					
					//----------------------------------------------------
					
                    bool carrying_Ammo_forCurrentWeapon = false;
                    // A reload needs carried rounds for this weapon, permission to use weapons,
                    // and a manager entry that allows carried ammo at all.
                    if (weapArray[ownerScript.currentWeapon].carriedAmmo > 0 && ownerScript.canUseWeaps == true && WEAPONmanager.weapArray[ownerScript.currentWeapon].weapMaxCarriedAmmo > 0) 
					{
                        carrying_Ammo_forCurrentWeapon = true;
					}
					
                    // Manual reload only while the clip is below the manager's clip size.
                    if (Input.GetKeyDown(PlayerConfiguration.KeyRELOAD) && carrying_Ammo_forCurrentWeapon && weapArray[ownerScript.currentWeapon].inclipAmmo < WEAPONmanager.weapArray[ownerScript.currentWeapon].weapClipSize) 
					{
                        ownerScript.clientTriggeredReload();
                    }
					
                    // An empty clip reloads automatically when the trigger is released;
                    // ForceReload, set after a bolt shot, requests a reload regardless of the
                    // other conditions and is cleared here.
                    if ((Input.GetKeyUp(PlayerConfiguration.KeyPRI) && weapArray[ownerScript.currentWeapon].inclipAmmo <= 0 && carrying_Ammo_forCurrentWeapon) || ForceReload) 
					{
                        ownerScript.clientTriggeredReload();
                        ForceReload = false;
                    }
                }
			}
        } 
		else 
		{
            // Outside the playing state the primary key state is zeroed, so the stream and charge
            // handlers see the trigger as released.
            ownerScript.PrimaryFire_KeyState = 0;
        }

        // Reset every frame before the handlers run; only an active spray clears it, and the check
        // below shuts the stream off otherwise.
        disableFlamethrow = true;
        if (ownerScript.playerHealth > 0) 
		{
            // These handlers run for every copy of the player, not only the local one, because
            // they read the owner script's key states rather than Input.
            if (weapArray[ownerScript.currentWeapon].isStreamWeap) 
			{
                handleStreamWeapons();
            } 
			else if (weapArray[ownerScript.currentWeapon].isChargeWeap) 
			{
                handleChargeWeapons();
			}
		}
        //-- the player's visible weapon is a stream weapon (flamethrower) and
        //--    the player's triggers are not pressed, disable the firethrower
        if (avatar_ChemGunStream != null && disableFlamethrow == true) 
		{
            disableFlamethrower();
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void handleChargeWeapons() 
	{
		//-- control the weapon and animation for the chargable weapons 
		//-- 		(in this case just the bolt gun, but could do other chargable wep like a laser ray eye beam thing)	
        ownerScript.anm_BowPull.time = BowPullAmount;
        ownerScript.AnimEnt.animation.CrossFade(ownerScript.anm_BowPull.name);
		
        // Drawing requires the secondary key held, a living player with a bolt in the clip, the
        // bolt rifle selected, no sprint or reload playing, and not sitting in vehicle seat 1.
        if (ownerScript.SecondaryFire_KeyState == 1 && ownerScript.playerHealth > 0 && weapArray[4].inclipAmmo > 0 &&
            ownerScript.currentWeapon == 4 && !ownerScript.anm_Sprint.enabled && ownerScript.playerInVehicle_seat != 1 && !ownerScript.anm_Reload.enabled) 
		{
			//-- only do something once the pull animation has been played through
            if (ownerScript.anm_BowPull.time >= ownerScript.anm_BowPull.length) 
			{
                handleAimingLaser();
				//------------------------
				//-- deploy the projectile if the shot trigger is still pulled or it has been pulled for 3 seconds
                if (ownerNetview.isMine) 
				{
                    // BowPullTime was last set 3 seconds ahead on the final undrawn frame, so the
                    // timeout counts the drawing time as well as the time held at full draw.
                    if (ownerScript.PrimaryFire_KeyState == 1 || Time.time > BowPullTime) 
					{
                        ownerScript.clientTriggeredBolter(myTrans.position);
                        // The next Update requests a reload for the following bolt.
                        ForceReload = true;
                    }
                }
            }
			
			// The draw advances toward bowPullAnimLength at half a unit per second; the release
			// check above compares the animation's own time with its length.
			BowPullAmount = Mathf.MoveTowards(BowPullAmount, ownerScript.bowPullAnimLength, Time.deltaTime/2);
        } 
		else 
		{
            // Letting go relaxes the draw three times faster than drawing and keeps the
            // auto-release deadline pushed 3 seconds ahead.
            BowPullAmount = Mathf.MoveTowards(BowPullAmount, 0, Time.deltaTime*1.5f);
            BowPullTime = Time.time + 3;
            if (doFPS) 
			{
                myLaser.enabled = false;
            }
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void handleStreamWeapons() 
	{
		//-- control the weapon and animation for the streaming weapons 
		//- 		(in this case just the flamethrower, but could do other streaming wep like a laser ray eye beam thing)
        if (ownerScript.PrimaryFire_KeyState == 1 && ownerScript.playerHealth > 0 && !ownerScript.anm_Sprint.enabled && 
            ownerScript.playerInVehicle_seat != 1 && !ownerScript.anm_Reload.enabled && ownerScript.currentWeapon == 6) 
		{
            // Same gating as the charge weapon but on the primary key, and only with the
            // flamethrower (ID 6) selected.
            if (weapArray[6].inclipAmmo > 0) 
			{
                if (!avatar_ChemGunStream.audio.isPlaying) 
				{
                    avatar_ChemGunStream.audio.Play();
                }
				
                // Clearing the flag stops Update from shutting the stream off this frame.
                disableFlamethrow = false;
                if (!avatar_ChemGunStream.particleEmitter.emit) 
				{
                    avatar_ChemGunStream.particleEmitter.emit = true;
                }
				
                // The stream is re-aimed from this object toward the owner's crosshair every
                // frame.
                projectileAccuracy = Quaternion.LookRotation(ownerScript.my_CrosshairPosition - myTrans.position);
                avatar_ChemGunStream.transform.rotation = projectileAccuracy;
				
                if (Time.time > currntfiretime) 
				{
                    // One round drains per weapFireRate, 0.06 seconds for the flamethrower or
                    // about 17 per second, counted only on the owner and the server.
                    currntfiretime = Time.time+(weapArray[currentEquipment].weapFireRate);
                    if (Network.isServer || ownerNetview.isMine) 
					{
                        weapArray[6].inclipAmmo -= 1;
					}
                }
            } 
			else if (weapArray[6].inclipAmmo <= 0) 
			{
                // With an empty clip the dry-fire sound starts again on each frame the trigger
                // stays held.
                weaponEmpty_Global();
            }
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void disableFlamethrower() 
	{
        // Both checks make repeated calls harmless, so Update can call this on every idle frame.
        if (avatar_ChemGunStream.particleEmitter.emit) 
		{
            avatar_ChemGunStream.particleEmitter.emit = false;
        }
        if (avatar_ChemGunStream.audio.isPlaying) 
		{
            avatar_ChemGunStream.audio.Stop();
        }
    }


    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void PlayAudio(AudioClip clip, float volume, int priority, float distance) 
	{
        // Replaces the clip on the shared AudioSource, cutting off whatever it was playing;
        // volume, priority and range stay set on the source for later sounds.
        audio.clip = clip;
        audio.volume = volume;
        audio.priority = priority;
        audio.minDistance = 0;
        audio.maxDistance = distance;
        audio.Play();
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void PlayAudioOneShot(AudioClip clip, float volume, int priority, float distance) 
	{
        // PlayOneShot scales the source volume by its own argument and both get volume, so the
        // heard level is its square: 0.7 becomes 0.49 and the dry-fire 0.25 becomes 0.0625.
        // One-shots overlap instead of interrupting.
        audio.volume = volume;
        audio.priority = priority;
        audio.minDistance = 0;
        audio.maxDistance = distance;
        audio.PlayOneShot(clip, volume);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void pickupAmmo() 
	{
        // Half volume with 50 units of range, which the one-shot path turns into 0.25.
        PlayAudioOneShot(getAmmoSfx, 0.5f, 225, 50);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void dolocal_ReloadSound(int equipmentID) 
	{
        // Weapons without a reload clip stay silent; PlayAudio cuts off any clip-based sound
        // already playing on the source.
        if (weapArray[equipmentID].reloadSfx != null) 
		{
            PlayAudio(weapArray[equipmentID].reloadSfx, 0.3f, 225, 50);
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void ReloadCurrentWeapon() 
	{
        //-- modify the values in the currentWeapon arrays
        int weaponMaxCapacity = WEAPONmanager.weapArray[ownerScript.currentWeapon].weapClipSize;
        int currentWeaponClip = weapArray[ownerScript.currentWeapon].inclipAmmo;
        // Worked example: clip size 30, 12 in the clip and 10 carried gives a need of 18, clamped
        // to 10, leaving 22 in the clip and 0 carried.
        int calcClipNeeded = weaponMaxCapacity - currentWeaponClip;
        int currentWeaponCarried = weapArray[ownerScript.currentWeapon].carriedAmmo;
		
        // The clamp caps the refill at what is carried and turns a negative need into 0; clip and
        // reserve change by the same amount.
        weapArray[ownerScript.currentWeapon].inclipAmmo += Mathf.Clamp(calcClipNeeded, 0, currentWeaponCarried);
        weapArray[ownerScript.currentWeapon].carriedAmmo -= Mathf.Clamp(calcClipNeeded, 0, currentWeaponCarried);
		
        // The server (the only caller, PlayerScript_main's reload timer) sends the new counts to the other peers, the
        // owner among them, whose firing is gated on its own clip.
        ownerScript.networkView.RPC("global_GetAmmoFromServer", RPCMode.Others, ownerScript.currentWeapon, weapArray[ownerScript.currentWeapon].inclipAmmo, weapArray[ownerScript.currentWeapon].carriedAmmo);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void createInHand_FLAG(GameObject flagObject, int flagsTeam) 
	{
        // The flag prefab needs a "flagPoint" child where the cloth spawns and a collider the
        // cloth hangs from; the cloth is then parented to the flag.
        Destroy(currentWeaponModel);
        currentWeaponModel = Instantiate(flagObject, myTrans.position, Quaternion.identity) as GameObject;
        Transform flagPoint = currentWeaponModel.transform.Find("flagPoint");
        GameObject flagClothObj = Instantiate(GameObject_FlagClothObj, flagPoint.position, Quaternion.identity) as GameObject;
        InteractiveCloth flagCloth = flagClothObj.GetComponent<InteractiveCloth>();
        flagCloth.AttachToCollider(currentWeaponModel.collider);
        currentWeaponModel.transform.rotation = flagObject.transform.rotation;
        // The prefab's rotation is applied first and then turned by this object's rotation, so the
        // flag keeps its modeled tilt relative to the player.
        currentWeaponModel.transform.rotation = myTrans.rotation * currentWeaponModel.transform.rotation;
        flagClothObj.transform.parent = currentWeaponModel.transform;
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void createInHand_SMOKE(GameObject smokeObject, int smokesTeam) 
	{
        Destroy(currentWeaponModel);
        // The smoke object keeps its prefab rotation turned by the player's, is parented here, and
        // is scaled to 40 on each axis.
        currentWeaponModel = Instantiate(smokeObject, myTrans.position, smokeObject.transform.rotation) as GameObject;
        currentWeaponModel.transform.rotation = myTrans.rotation * currentWeaponModel.transform.rotation;
        currentWeaponModel.transform.parent = myTrans;
        currentWeaponModel.transform.localScale = new Vector3(40, 40, 40);
    }


    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void playSfx_swordSlash() 
	{
        // Clip-based playback interrupts any sound on the source and inherits the volume and range
        // the last call left there.
        audio.clip = weapArray[12].WeapShotSfx;
        audio.Play();
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void swordUse_Global(NetworkViewID requestID) 
	{
        WeapCamo_camoBreak();
        if (ownerScript.networkView.viewID == requestID) 
		{	
            playSfx_swordSlash();
            // The slash projectile faces the owner's look direction turned 4 degrees in yaw and
            // ignores the owner's collider.
            projectileAccuracy = ownerScript.pl_lookDirection;
            projectileAccuracy.eulerAngles += new Vector3(0, 4, 0);
            projectileClone = Instantiate(weapArray[12].Projectile, myTrans.position, projectileAccuracy) as GameObject;
            Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
            SwordShotScript proj_Script = projectileClone.GetComponent<SwordShotScript>();
			
            // Only the local owner's copy is enabled and stamped with the requester's view ID;
            // copies on other peers keep isEnabled false.
            if (ownerScript.networkView.isMine) 
			{
                proj_Script.isEnabled = true;
                proj_Script.enabled = true;
                proj_Script.shot_ownerViewID = requestID;
            } 
			else 
			{
                proj_Script.isEnabled = false;
            }
        }
		
		// The server counts shots fired for player stats outside co-op.
		if (Network.isServer && GAMEManagerScript.GAME_isCOOP == false) 
		{
			ownerScript.SCRIPTplayerData.dat_totFIRED += 1;
		}
    }
	//-------------
    public void meleeUse_Global(NetworkViewID requestID) 
	{
        WeapCamo_camoBreak();
        if (ownerScript.networkView.viewID == requestID) 
		{
            // Holding the sword plays the slash sound; any other weapon plays the generic melee
            // clip. Unlike swordUse_Global, no shot is added to the stats.
            if (ownerScript.currentWeapon == 12) 
			{
                playSfx_swordSlash();
            } 
			else 
			{
                audio.clip = MeleeShotSfx;
                audio.Play();
            }
            
			projectileAccuracy = ownerScript.pl_lookDirection;
            projectileAccuracy.eulerAngles += new Vector3(0, 4, 0);
            projectileClone = Instantiate(MeleeProjectile, myTrans.position, projectileAccuracy) as GameObject;
            
			Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
            MeleeShotScript proj_Script = projectileClone.GetComponent<MeleeShotScript>();
            
			if (ownerScript.networkView.isMine) 
			{
                proj_Script.isEnabled = true;
                proj_Script.enabled = true;
                proj_Script.shot_ownerViewID = requestID;
            }
			else 
			{
                proj_Script.isEnabled = false;
            }
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void equipmentToss_Global(NetworkViewID equipmentViewID, int equipmentID, Vector3 sourcePos, Quaternion sourceRot, float nadeTossForces) 
	{
		WeapCamo_camoBreak();

        // The spawned object always comes from equipment slot 0; equipmentID and the toss force
        // reach it through initData.
        projectileClone = Instantiate(ownerScript.equipmentArray[0].equipmentObject, sourcePos, sourceRot) as GameObject;
        equipmentObject nadeScript = projectileClone.GetComponent<equipmentObject>();
        nadeScript.initData(GAMEManagerScript, equipmentViewID, equipmentID, ownerGO, nadeTossForces);
        Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
		
		// Random.Range with ints excludes the upper bound, giving 0, 1 or 2, so one co-op toss in
		// three gets an AI avoidance zone, IDs 4, 6 and 8 excepted; the zone is parented so it
		// moves with the object.
		if (GAMEManagerScript.GAME_isCOOP && Random.Range(0, 3) < 1)
		{
			if (equipmentID != 4 && 
				equipmentID != 6 &&
				equipmentID != 8)
			{
				GameObject zoneObj = Instantiate(GAMEManagerScript.OBJECTSManagerScript.ai_ObjectAvoidanceZone, projectileClone.transform.position, Quaternion.identity) as GameObject;
				//--
				zoneObj.transform.parent = projectileClone.transform;
			}
		}
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void createWeaponFireEffects(int equipmentID) 
	{
        // Passing audio.maxDistance keeps the range the source already has; the shake starts at
        // muzForce and the muzzle emitter fires once.
        PlayAudioOneShot(weapArray[equipmentID].WeapShotSfx, 0.7f, 100, audio.maxDistance);
        camShakeAmnt = weapArray[equipmentID].muzForce;
        crrntWeap_muzSystem.doEmit();
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void rocketUse_Global(NetworkViewID rocketViewID, Vector3 sourcePos, Quaternion sourceRot) 
	{
			NetworkViewID ownerNetview_COMPARISON = this.ownerNetview.viewID;
			int equipmentID = 11;
			WeapCamo_camoBreak();

			// Clip ammo is spent only on the owner and the server and never drops below 0; other
			// clients get clip counts from doServer_updateAmmoGlobal.
			if (ownerNetview_COMPARISON.isMine || Network.isServer) 
			{
				if (weapArray[11].inclipAmmo > 0) 
				{
					weapArray[11].inclipAmmo -= 1;
				}
			}
			if (ownerScript.networkView.viewID == ownerNetview_COMPARISON) 
			{
				if (GAMEManagerScript.GAME_isCOOP == false) 
				{
					ownerScript.showOnRadar(5, false);
				}
				// Remote copies play the shot effects here; this method plays none for the local
				// owner.
				if (ownerScript.networkView.isMine == false) 
				{
					createWeaponFireEffects(equipmentID);
				}
			}
			//projectile
            sourceRot.eulerAngles += new Vector3(5, 0, 0);
            projectileClone = Instantiate(weapArray[equipmentID].Projectile, sourcePos, sourceRot) as GameObject;
            // The projectile takes the view ID sent with the RPC, so every peer's copy shares one
            // network identity.
            projectileClone.networkView.viewID = rocketViewID;
			
            Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
            RocketShotScript NS = projectileClone.GetComponent<RocketShotScript>();
            NS.damageDealingOwner = ownerScript;
            // The projectile gets the damage owner, the game manager, and the latency value
            // divided by 1000.
            NS.NetworkLatency = NETManagement_Script.myNetworkLatency / 1000;
            NS.GAMEManagement_Script = GAMEManagerScript;

			if (Network.isServer && GAMEManagerScript.GAME_isCOOP == false) 
			{
				ownerScript.SCRIPTplayerData.dat_totFIRED += 1;
			}
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    public void createWeaponMuzzleEffects(int equipmentID) 
	{
        // Same effects as createWeaponFireEffects in a different order; the grenade launcher RPC
        // uses this one for remote copies.
        camShakeAmnt = weapArray[equipmentID].muzForce;
        crrntWeap_muzSystem.doEmit();
        PlayAudioOneShot(weapArray[equipmentID].WeapShotSfx, 0.7f, 100, audio.maxDistance);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void GLUse_Global(NetworkViewID rocketViewID, Vector3 sourcePos, Quaternion sourceRot) 
	{
		NetworkViewID ownerNetview_COMPARISON = this.ownerNetview.viewID;
		int equipmentID = 10;
		WeapCamo_camoBreak();

		if (ownerNetview_COMPARISON.isMine || Network.isServer) 
		{
			if (weapArray[10].inclipAmmo > 0)
			{
				weapArray[10].inclipAmmo -= 1;
			}
		}
		if (ownerScript.networkView.viewID == ownerNetview_COMPARISON) 
		{
			if (GAMEManagerScript.GAME_isCOOP == false) 
			{
				ownerScript.showOnRadar(5, false);
			}
			if (ownerScript.networkView.isMine == false) 
			{
				createWeaponMuzzleEffects(equipmentID);
			}
		}


                //-- projectile
        sourceRot.eulerAngles += new Vector3(5, 0, 0);
        projectileClone = Instantiate(weapArray[equipmentID].Projectile, sourcePos, sourceRot) as GameObject;
        projectileClone.networkView.viewID = rocketViewID;

        Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
        GL_nadeScript NS = projectileClone.GetComponent<GL_nadeScript>();
        NS.getDamageOwner(ownerScript);
        NS.NetworkLatency = NETManagement_Script.myNetworkLatency / 1000;
        NS.GAMEManagement_Script = GAMEManagerScript;

        proj_globalHit_request globalHitScript = projectileClone.GetComponent<proj_globalHit_request>();
        // The hit-request component receives the owner's view ID, weapon ID 10 and the server
        // events script, so the grenade carries this player's identity.
        globalHitScript.setOwnerValues(ownerNetview_COMPARISON, 10, SERVERManagement_Script);
		
		if (Network.isServer && GAMEManagerScript.GAME_isCOOP == false) 
		{
			ownerScript.SCRIPTplayerData.dat_totFIRED += 1;
		}
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void bolterActivate_Global(NetworkViewID boltShotViewID, Vector3 sourcePos, Vector3 my_CrosshairPosition) 
	{
		NetworkViewID ownerNetview_COMPARISON = this.ownerNetview.viewID;
		// The bolt's direction is computed on each peer from the sent source and crosshair
		// positions, where the rocket and grenade RPCs receive a ready rotation.
		Quaternion sourceRot = Quaternion.LookRotation(my_CrosshairPosition - sourcePos);
		int equipmentID = 4;		
		WeapCamo_camoBreak();

		if (ownerNetview_COMPARISON.isMine || Network.isServer) 
		{
			if (weapArray[4].inclipAmmo > 0) 
			{
				weapArray[4].inclipAmmo -= 1;
			}
		}
		if (ownerScript.networkView.viewID == ownerNetview_COMPARISON) 
		{
			if (GAMEManagerScript.GAME_isCOOP == false) 
			{
				ownerScript.showOnRadar(5, false);
			}
			// Unlike rocket and grenade, the bolt's muzzle effect, shake and sound play on every
			// peer, the owner included.
			crrntWeap_muzSystem.doEmit();
			camShakeAmnt = weapArray[4].muzForce;
			PlayAudioOneShot(weapArray[4].WeapShotSfx, 0.7f, 100, audio.maxDistance);

			//projectile
			projectileAccuracy = sourceRot;
			projectileClone = Instantiate(weapArray[equipmentID].Projectile, sourcePos, projectileAccuracy) as GameObject;
			
			projectileClone.networkView.viewID = boltShotViewID;
			Physics.IgnoreCollision(ownerCollider, projectileClone.collider);
			BolterShotScript proj_Script = projectileClone.GetComponent<BolterShotScript>();
			
			// Only the local owner's bolt is enabled and tagged with the owner's view ID; other
			// peers' copies keep isEnabled false.
			if (ownerScript.networkView.isMine) 
			{
				proj_Script.isEnabled = true;
				proj_Script.enabled = true;
				proj_Script.shot_ownerViewID = ownerNetview_COMPARISON;
			} 
			else 
			{
				proj_Script.isEnabled = false;
			}
		}

		if (Network.isServer && GAMEManagerScript.GAME_isCOOP == false) 
		{
			ownerScript.SCRIPTplayerData.dat_totFIRED += 1;
		}
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void weaponEmpty_Global() 
	{
        // Dry-fire click with 40 units of range; as an RPC target other peers can play it too.
        PlayAudioOneShot(dryFireSfx, 0.25f, 255, 40);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    [RPC]
    public void weaponActivate_Global(int equipmentID, Vector3 sourcePos, Vector3 my_CrosshairPosition) 
	{
		// An ID that matches no filled table entry is ignored, so nothing below runs for it.
		if (equipmentID < 0 || equipmentID >= weapArray.Length || weapArray[equipmentID] == null) 
		{
			return;
		}
		NetworkViewID ownerNetview_COMPARISON = this.ownerNetview.viewID;
		WeapCamo_camoBreak();

		// Clip ammo is spent only on the owner and the server, never below 0.
		if (ownerNetview_COMPARISON.isMine || Network.isServer) 
		{
			if (weapArray[equipmentID].inclipAmmo > 0) 
			{
				weapArray[equipmentID].inclipAmmo -= 1;
			}
		}
		if (weapArray[equipmentID].weapRecoilAnim != null) 
		{
			// Recoil plays on every peer for weapons that have a recoil animation.
			ownerScript.doRecoilAnim(weapArray[equipmentID].weapRecoilAnim);
		}

		if (ownerScript.networkView.viewID == ownerNetview_COMPARISON) 
		{
			if (GAMEManagerScript.GAME_isCOOP == false) 
			{
				ownerScript.showOnRadar(5, false);
			}
			// The flamethrower gets no muzzle flash or shot sound; other weapons use a fixed
			// 140-unit range.
			if (equipmentID != 6) 
			{
				crrntWeap_muzSystem.doEmit();
				PlayAudioOneShot(weapArray[equipmentID].WeapShotSfx, 0.7f, 100, 140);
			}
			// Every peer aims from the sent source position at the sent crosshair position.
			Quaternion sourceRot = Quaternion.LookRotation(my_CrosshairPosition - sourcePos);
			//------------------------
			if (weapArray[equipmentID].weapNumProjectiles > 1) 
			{
				// A fixed seed makes every multi-pellet shot draw the same sequence of random
				// values, so each peer running this code builds the same pellet pattern.
				UnityEngine.Random.seed = 7;
			}
			for (int pellets_created = 0; pellets_created < weapArray[equipmentID].weapNumProjectiles; pellets_created += 1) 
			{
				projectileAccuracy = sourceRot;
                // Random.Range(-1, 2) with ints yields -1, 0 or 1, so each axis gets a spread of 0
                // or a MIN-to-MAX value of either sign; the Magnum's 0 to 5 gives -5 to 5 degrees.
                projectileAccuracy.eulerAngles += new Vector3(Random.Range(weapArray[equipmentID].weapAccuracyMIN, weapArray[equipmentID].weapAccuracyMAX)*Random.Range(-1, 2), Random.Range(weapArray[equipmentID].weapAccuracyMIN, weapArray[equipmentID].weapAccuracyMAX)*Random.Range(-1, 2), 0);
                //--
                #region OPTIMIZED
                cs_Projectile projObject = null;
                // Pool path: the counter is advanced and wrapped first, so with the counter at 7 a
                // six-pellet shot uses entries 8, 9, 0, 1, 2 and 3.
                if (weapArray[equipmentID].isOptimized) 
				{
                    projectileCounter += 1;
                    if (projectileCounter >= List_projectilePool.Count) 
					{
                        projectileCounter = 0;
					}
                    projObject = List_projectilePool[projectileCounter];
                    projObject.pTrans.position = sourcePos;
                    projObject.pTrans.rotation = projectileAccuracy;
                    // Pooled tracers are tinted with the weapon's tracer color each time they are
                    // reused.
                    projObject.pRenderer.material.SetColor("_TintColor", weapArray[equipmentID].tracerColor);
                }
                #endregion
                #region LEGACY
                else 
				{
                    // The per-shot path fills only GO and proj_Script, so the code below must not
                    // rely on pTrans or pRenderer.
                    projObject = new cs_Projectile();
                    projObject.GO = Instantiate(weapArray[equipmentID].Projectile, sourcePos, projectileAccuracy) as GameObject;
					projObject.proj_Script = projObject.GO.GetComponent<stndrd_tracerRayshotScript>();
                }
                #endregion
				
                if (weapArray[equipmentID].weapCanSnipe) 
				{
                    // Sniping weapons tint their tracer through the instantiated object's own
                    // material.
                    projObject.GO.renderer.material.SetColor("_TintColor", weapArray[equipmentID].tracerColor);
                }
				
				//-- change projectiles to standard tracerray projectiles
				
                if (equipmentID != 4 && equipmentID != 6 && equipmentID != 10 && equipmentID != 13) 
				{
                    // Bolt, flamethrower, grenade launcher and ID 13 skip this setup; other
                    // weapons copy size, length and speed from the table, activate the object and
                    // reset it from this object's position.
                    projObject.proj_Script.projectile_Size = weapArray[equipmentID].ProjectileSize;
                    projObject.proj_Script.projectile_ScaleMax = weapArray[equipmentID].ProjectileLength;
                    projObject.proj_Script.projectile_ShotSpeed = weapArray[equipmentID].ProjectileSpeed;
					
					projObject.GO.active = true;
					projObject.proj_Script.reset(myTrans.position);
					

                    // Only the owner's tracer is live and reports through the server events
                    // script; peers' copies are visual only with isEnabled false.
                    if (ownerScript.networkView.isMine) 
					{
                        projObject.proj_Script.isEnabled = true;
                        projObject.proj_Script.enabled = true;
                        projObject.proj_Script.shot_ownerViewID = ownerNetview_COMPARISON;
                        projObject.proj_Script.SERVERManagement_Script = SERVERManagement_Script;
                    } 
					else 
					{
                        projObject.proj_Script.isEnabled = false;
                    }
                }
            }
        }


        // Outside co-op the server counts the shot, into the bootcamp counter when in bootcamp,
        // otherwise into the player's stats.
        if (Network.isServer && GAMEManagerScript.GAME_isCOOP == false) 
		{
            if (GAMEManagerScript.Game_isBOOTCAMP == false) 
			{
                ownerScript.SCRIPTplayerData.dat_totFIRED += 1;
            } 
			else 
			{
                GAMEManagerScript.BOOTCAMP_ShotsFired += 1;
            }
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    void doCameraControlAndAiming() 
	{
		//-- PERSPECTIVE SET TO FIRST-PERSON
		if (doFPS) 
		{
			if (ownerScript.player_inMenu == false) 
			{
				// Mouse input is ignored in menus; pan accumulates without limit while tilt is
				// clamped to plus or minus 80 degrees, at 75 degrees per second per unit of axis.
				playerPAN += Input.GetAxis("Mouse X") * 75 * Time.deltaTime;
				playerTILT = Mathf.Clamp(playerTILT - Input.GetAxis("Mouse Y") * 75 * Time.deltaTime, -80, 80);
			}
			
			Quaternion rotation = Quaternion.Euler(playerTILT, playerPAN, 0);
			// The player body turns with pan only; the camera helper takes both pan and tilt.
			ownerScript.plTrans.eulerAngles = new Vector3(0, playerPAN, 0);
            CAMManager.camHelperTrans.eulerAngles = new Vector3(playerTILT, playerPAN, 0);
			
            // The pivot sits 0.6 above the head along the camera's up and 1.5 to the player's
            // right; the camera then backs off by currentCamDist along the view, giving an
            // over-the-shoulder view.
            Vector3 tmpVector = ownerScript.pl_headTrans.position + CAMManager.camHelperTrans.up*0.6f + ownerScript.plTrans.right*1.5f;
			tmpVector -= rotation * Vector3.forward * currentCamDist;
			
            CAMManager.camHelperTrans.position = tmpVector;

            if (Input.GetKey(PlayerConfiguration.KeySEC)) 
			{
                // Zoom distance uses WEAPONmanager's zoom factor: with the 4.5 default a factor of
                // 6 would ease toward 27, and a factor of 0 pulls the camera into the pivot.
                float tmp_CDState = currentCamTargetDist * WEAPONmanager.weapArray[ownerScript.currentWeapon].weapDefZoom;
                currentCamDist = Mathf.Lerp(currentCamDist, tmp_CDState, Time.deltaTime * 10);

                // Sniping weapons also ease the field of view toward snipeFOV once the distance
                // passes 95 percent of the zoom target.
                if (weapArray[ownerScript.currentWeapon].weapCanSnipe && currentCamDist > tmp_CDState * 0.95f) 
				{
                    CAMManager.CameraRef.fieldOfView = Mathf.Lerp(CAMManager.CameraRef.fieldOfView, WEAPONmanager.weapArray[ownerScript.currentWeapon].snipeFOV, Time.deltaTime * 15);
                }
            } 
			else 
			{
                // Releasing zoom eases both distance and field of view back to their defaults.
                currentCamDist = Mathf.Lerp(currentCamDist, currentCamTargetDist, Time.deltaTime * 10);
                CAMManager.CameraRef.fieldOfView = Mathf.Lerp(CAMManager.CameraRef.fieldOfView, CAMManager.defaultFieldOfView, Time.deltaTime * 15);
            }
        }
		//-- PERSPECTIVE SET TO THIRD-PERSON
		else 
		{
            // This branch uses a fixed tilt looking down with yaw 180.
            CAMManager.camHelperTrans.eulerAngles = new Vector3(defaultCameraTilt, 180.0f, 0.0f);

            // Not zooming, a crosshair 10 away (under the 17 default) sets the aim range to 5;
            // zooming with a sniping weapon allows the full crosshair distance up to the zoomed
            // maximum.
            float crosshairDistance = Vector3.Distance(ownerTargetTrans.position, ownerTrans.position);
            weaponMaxAimRange = weaponDefaultAimingRange;
            targetPosition = ownerTrans.position;
            if (Input.GetKey(PlayerConfiguration.KeySEC)) 
			{
                if (weapArray[ownerScript.currentWeapon].weapCanSnipe) 
				{
                    weaponMaxAimRange = weaponDefaultAimingRange * weapArray[ownerScript.currentWeapon].weapDefZoom;
                    weaponAimingRange = weaponMaxAimRange;
                    if (crosshairDistance < weaponMaxAimRange) 
					{
                        weaponAimingRange = crosshairDistance;
                    }
                }
            } 
			else if (crosshairDistance < weaponMaxAimRange) 
			{
                weaponAimingRange = (crosshairDistance / 2);
            }
			
            // On zoom release or after a weapon switch the crosshair is snapped back to the player
            // and re-placed for the weapon's default zoom.
            if (Input.GetKeyUp(PlayerConfiguration.KeySEC) || CrosshairZoom_Reset) 
			{
                CrosshairZoom_Reset = false;
                weaponAimingRange = (weaponMaxAimRange / 2);
                ownerTargetTrans.position = ownerTrans.position;
                weaponMaxAimRange = weaponDefaultAimingRange * weapArray[ownerScript.currentWeapon].weapDefZoom;
                ownerScript.resetCrosshairPosition(weapArray[ownerScript.currentWeapon].weapDefZoom);
            }
			
            // The camera is shifted horizontally toward the crosshair by the aim range; y is
            // removed before normalizing so only the ground direction counts.
            camToPlayerOffset = ownerTargetTrans.position - ownerTrans.position;
            camToPlayerOffset.y = 0;
            camToPlayerOffset = camToPlayerOffset.normalized;
            camToPlayerOffset *= weaponAimingRange;
            
			targetPosition.x += camToPlayerOffset.x;
            targetPosition.z += (camToPlayerOffset.z + CamVerticalBalance); 
			
            // Height follows the crosshair's height difference: 4.5 above the player adds 2, and
            // the adjustment is clamped to -4..3.
            float _tmpCrosShrunc = (ownerTargetTrans.position.y - ownerTrans.position.y) / 2.25f;
            _tmpCrosShrunc = Mathf.Clamp(_tmpCrosShrunc, -4, 3);
            targetPosition.y += (defaultCameraHeight + _tmpCrosShrunc);
			
            // Zooming with a non-sniping weapon lowers the camera by the weapon's zoom factor; any
            // vehicle seat lowers it by another 4.
            if (Input.GetKey(PlayerConfiguration.KeySEC) && !weapArray[ownerScript.currentWeapon].weapCanSnipe) 
			{				
                targetPosition.y -= weapArray[ownerScript.currentWeapon].weapDefZoom;
            }
			
            if (ownerScript.playerInVehicle_seat != 0) 
			{
                targetPosition.y -= vehicleDefZoom;
            }
			
            // The helper moves 5 times the frame time of the way from the main camera toward the
            // target, jittered by a random point within the shake radius.
            CAMManager.camHelperTrans.position = Vector3.Slerp(Camera.mainCamera.transform.position, targetPosition + Random.insideUnitSphere * camShakeAmnt, 5 * Time.deltaTime);
            camShakeAmnt -= Time.deltaTime * shakeDecreaseFactor;
            camShakeAmnt = Mathf.Clamp(camShakeAmnt, 0, 5);
        }
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    private void spectator_getNewPlayer(int increment) 
	{
        int playerIndexer = 0;
        int currentPlayerIndex = 0;
		List<PlayerData> tmp_TargetPlayers = new List<PlayerData>();
		
		// Team games list only teammates; other modes list every player.
		foreach (PlayerData element in NETManagement_Script.playerList) 
		{
			if (GAMEManagerScript.MODESManagementScript.gameModeArray[GAMEManagerScript.currentGameMode].teamGame) 
			{
				if (element.playerTeam == ownerScript.playerTeam) 
				{
					tmp_TargetPlayers.Add(element);
					if (spectatedPlayer != null && spectatedPlayer.spectatorAvatar == element.spectatorAvatar) 
					{
						// The index is taken within tmp_TargetPlayers, so it points to the matching
						// teammate entry.
						currentPlayerIndex = tmp_TargetPlayers.Count - 1;
					}
				} 
			} 
			else 
			{
				// Every player is added in this branch, so playerIndexer equals the entry's list
				// position.
				tmp_TargetPlayers.Add(element);
				if (spectatedPlayer != null && spectatedPlayer.spectatorAvatar == element.spectatorAvatar) 
				{
					currentPlayerIndex = playerIndexer;
				}
			}
			playerIndexer += 1;
		}
		
		// The index wraps both ways: with 3 entries, stepping +1 from 2 gives 0 and -1 from 0
		// gives 2. If the current target is not listed, stepping starts from 0.
		int newSpectPlayer_Index = currentPlayerIndex + increment;
		if (newSpectPlayer_Index < 0) 
		{
			newSpectPlayer_Index = tmp_TargetPlayers.Count - 1;
		} 
		else if (newSpectPlayer_Index >= tmp_TargetPlayers.Count) 
		{
			newSpectPlayer_Index = 0;
		}
		spectatedPlayer = tmp_TargetPlayers[newSpectPlayer_Index];
	}

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
	private void doSpectatorCameraControl() 
	{
		//-- NEXT PLAYER TO SPECTATE
		if (Input.GetKeyDown(PlayerConfiguration.KeyPRI)) 
		{
			// Primary steps forward and secondary steps back through the players.
			spectator_getNewPlayer(1);
		}
		//-- PREV PLAYER TO SPECTATE
		if (Input.GetKeyDown(PlayerConfiguration.KeySEC)) 
		{
			spectator_getNewPlayer(-1);
		}
		
		//-- FLIP FALSE->True
        if (Input.GetKeyDown(PlayerConfiguration.KeyUSEEQUIP)) 
		{
            if (specCam_topDown) 
			{
                specCam_topDown = false;
            } 
			else 
			{
                specCam_topDown = true;
            }
        }
		
		if (spectatedPlayer != null) 
		{
            if (spectatedPlayer.playerScript.playerHealth > 0 && specCam_topDown == true) 
			{
                // Follow view: a point 3 right, 2.5 up and 4 behind the avatar in its local space,
                // turning toward that player's crosshair with pitch fixed at 30 degrees.
                targetPosition = spectatedPlayer.spectatorAvatar.transform.TransformPoint(new Vector3(3, 2.5f, -4));
                Quaternion newRot = Quaternion.LookRotation(spectatedPlayer.playerScript.my_CrosshairPosition - CAMManager.camHelperTrans.position);
                CAMManager.camHelperTrans.rotation = Quaternion.Lerp(CAMManager.camHelperTrans.rotation, newRot, 6 * Time.deltaTime);
                CAMManager.camHelperTrans.eulerAngles = new Vector3(30, CAMManager.camHelperTrans.eulerAngles.y, CAMManager.camHelperTrans.eulerAngles.z);
            } 
			else 
			{
                // Overhead view: fixed 75 degree pitch and 180 yaw, placed defaultCameraHeight
                // above the avatar; also used while the spectated player is dead.
                CAMManager.camHelperTrans.eulerAngles = new Vector3(75, 180, 0);
                if (spectatedPlayer != null) 
				{
                    targetPosition = spectatedPlayer.spectatorAvatar.transform.position;
                    targetPosition.y += defaultCameraHeight;
                }
            }
        }
        // With no spectated player, targetPosition keeps its last value and the camera keeps
        // drifting toward it.
        CAMManager.camHelperTrans.position = Vector3.Slerp(Camera.mainCamera.transform.position, targetPosition, 5 * Time.deltaTime);
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
    void FixedUpdate() 
	{
    }
	//-------------------
    void OnGUI() 
	{
    }

    //------------------------------------------------------------------
    //------------------------------------------------------------------
    //------------------------------------------------------------------
	public class playerWeapon 
	{
        /// <summary>
        /// Mutable per-weapon record: balance values set in initializeWeaponVariables, animation
        /// names set in setupWeaponVariables, and live ammo counts and ownership that change during
        /// play.
        /// </summary>
        public string weapName;
        public int weapID;
        public int inclipAmmo;
        public int carriedAmmo;
        public string weapRecoilAnim;
        public string reloadName = "SmlReload";
        public float reloadSpd;
        public bool weapisAuto;
        public float weapFireRate;
        public float weapAccuracyMIN;
        public float weapAccuracyMAX;
        public bool weapCanSnipe;
        public float weapDefZoom;
        public float snipeFOV;
        public float weapDamage;
        public Texture2D weap2Dpreview;
        public GameObject weapModel;
        public GameObject Projectile;
        /// <summary>
        /// One projectile per shot unless set; the pellet loop runs this many times.
        /// </summary>
        public int weapNumProjectiles = 1;
        public float ProjectileSize;
        public float ProjectileLength;
        public float ProjectileSpeed;
        public AudioClip WeapShotSfx;
        public GameObject muzzleFlash;
        public GameObject muzzleVfx;
        public float muzForce;
        public Color tracerColor;
        public GameObject emptyShell;
        public AudioClip reloadSfx;
        /// <summary>
        /// True by default, so a weapon uses the projectile pool unless initializeWeaponVariables
        /// turns this off.
        /// </summary>
        public bool isOptimized = true;
        public bool isStreamWeap;
        public bool isChargeWeap;
        public string sprintName;
        public int WeapCarryAnimState;
        /// <summary>
        /// Default laser is red at 0.3 alpha.
        /// </summary>
        public Color laserColor = new Color(1, 0, 0, 0.3f);
        /// <summary>
        /// Decides which weapons the cycle key can select.
        /// </summary>
        public bool Owned;

        /// <summary>
        /// Clip and reserve both start at zero; every entry built in initializeWeaponVariables
        /// passes owned as false.
        /// </summary>
        public playerWeapon(string name, int ID, bool owned) 
		{
            weapName = name;
            weapID = ID;
            inclipAmmo = 0;
            carriedAmmo = 0;
            Owned = owned;
        }
    }
}
