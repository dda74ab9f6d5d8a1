/*
 * A persistent game-wide hub that holds match settings, menu layout and vote state, UI textures
 * and sounds, graphics and audio options, and references to the sibling manager components. Awake
 * keeps the object alive across scene loads and branches on platform for start-up settings. It
 * then fills the vote lists, fetches each manager from the same GameObject and hands them
 * references to this hub and to each other. The order matters: a manager must be fetched before
 * any later manager receives its reference. Small helpers toggle the menu list variant, lay out
 * sub-menu rectangles, switch the cursor and play UI sounds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class _globalGameSetup : MonoBehaviour {

public bool ALPHABUILD;
/// <summary>
/// NonSerialized keeps Unity from saving this public field, so the initializer value is what
/// runtime code sees, not an inspector value.
/// </summary>
[System.NonSerialized] public float GAME_CurrentVersion = 0.81f;
public float plCombatRelaxTime = 5f;

public bool GAME_isDEDICATED;

[System.NonSerialized] public string[] GAME_commandLineArgs;
[System.NonSerialized] public bool GAME_isOFFLINE = false;
[System.NonSerialized] public bool GAME_isCOOP = false;
[System.NonSerialized] public bool GAME_isDEV = false;

public bool cam_isInZone;
public GameObject cam_crrntZoneNode;


public GUIText MatchInfoText;
public GUIText ActionText;


public GUIStyle GUIstyle_Main;
public GUIStyle GUIstyle_Sub;
public GUIStyle GUIstyle_Empty;
public GUISkin belnetecGUIskin;

public Texture2D tex_roots_title;
public Texture2D tex_Load_image;
public Texture2D tex_icn_loading;
public Texture2D tex_defBttn_nrm;
public Texture2D tex_defBttn_out;
public Texture2D tex_moduleBox;
public Texture2D tex_BttnOvr_empty;
public Texture2D tex_BttnOvr_fade;
public Texture2D tex_chckbox_on;
public Texture2D tex_chckbox_off;
public Texture2D tex_bttnLockd_nrm;
public Texture2D tex_labelButtn;
public Texture2D tex_CheckboxOff;
public Texture2D tex_CheckboxOn;
public Texture2D tex_StoreFree;
public Texture2D tex_StoreNew;
public Texture2D tex_StoreSelectd;
public Texture2D tex_initBttn_nrm;
public Texture2D tex_infobg;
public Texture2D tex_menStyle_gear;
public Texture2D tex_squarePopup;
public Texture2D tex_bgDarkEdges;
public Texture2D tex_bgNoiseOverlay;
public GameObject men_backgroundPlane;


public Texture2D tex_profileDisplay; 
public Texture2D tex_gameInfoBg;
public Texture2D tex_mapTrainGrounds;
public Texture2D BANNERbackground;
public Texture2D BANNERtip;

ArrayList MenuListOptions;

[System.NonSerialized]  public float menVoteBttnX;
[System.NonSerialized]  public float menVoteBttnY;

Rect menuVote_GameMode;
float menuVoteMode_posX;
float menuVoteMode_posY;

Rect menuVote_MapWeap;
float menuVoteMapWeap_posX;
float menuVoteMapWeap_posY;

Rect menuVote_PriWeap;
float menuVotePri_posX;
float menuVotePri_posY;

Rect menuVote_SecWeap;
float menuVoteSec_posX;
float menuVoteSec_posY;

Rect menuVote_Map;
float menuVoteMap_posX;
float menuVoteMap_posY;

float InitBttnPosX;
float InitBttnPosY;

Rect menuSub_Bttn;
Rect menuSub_Label;

Rect menuInit_Bttn;

float defSubBttnPosX;
float defSubBttnPosY;

CS_menuListEntry menuListEntry;

float defBttnHeight = 35;
float defBttnWidth = 300;
float defBttnPosX;
float defBttnPosY;

/// <summary>
/// Menu identifiers are compared against currentGameMenu. GameMenu_Login has no initializer and so
/// is 0, and currentGameMenu starts at 1, the value of GameMenu_Register. The static identifiers
/// are shared by every instance and never serialized.
/// </summary>
public int GameMenu_Login;
public int GameMenu_Register = 1;
public int GameMenu_Serial = 12;
public int GameMenu_Forgotten = 13;
public int GameMenu_ChangePass = 14;
public int currentGameMenu = 1;
public static int GameMenu_HostGame = 3;
public static int GameMenu_JoinGame = 4;
public static int GameMenu_Character = 5;
public static int GameMenu_Unlocks = 6;
[System.NonSerialized] public int GameMenu_TeamSelect = 7;
public static int GameMenu_Preferences = 8;
[System.NonSerialized] public int GameMenu_Ingame = 9;
[System.NonSerialized] public int GameMenu_playing = 10;
[System.NonSerialized] public int GameMenu_EndGame = 11;
int men_PreviousMenu = 1;
[System.NonSerialized] public int GameMenu_MainMenu = 2;

int menStamp_ingameMenu = -1;

[System.NonSerialized] public string GameMenu_MenuLevelName = "MainMenu";

float serverList_serverBttnSizeY = 30;
Rect serverList_scrollMenuRect;
Rect serverList_serverBttnRect;
Vector2 serverList_scrollPosition=Vector2.zero;

//////

public static int subMenu_keysconfig = 1;
/// <summary>
/// Sub-menu identifiers reuse the values 1 to 6 across groups, so a value only has meaning together
/// with the menu that is open; currentSubMenu starts at 5.
/// </summary>
public static int subMenu_graphicsConfig = 2;
public static int subMenu_audioConfig = 3;
public static int currentSubMenu = 5;

public static int subMenu_serveropts = 1;
public static int subMenu_playeropts = 2;
public static int subMenu_teamopts = 3;
public static int subMenu_vehicleopts = 4;
public static int subMenu_gamemodeopts = 5;

public static int subMenu_playrToChangeTeamOpts = 1;
public static int subMenu_playrNewTeamOpts = 2;
public static int subMenu_playrToKickOpts = 3;
public static int subMenu_playrKickReasonOpts = 4;
public static int subMenu_clientPlayrToKickOpts = 5;
public static int subMenu_clientPlayrToKickReasonOpts = 6;

//////

public Texture2D tex_gotoCharMen;
string hoveringButton=string.Empty;

public Texture2D tex_CharOptBox;

public Texture2D tex_voteOpt;
float menVoteBttnHeight = 32;
[System.NonSerialized] public float menVoteBttnWidth = 220;
/// <summary>
/// The five vote arrays have fixed lengths of 6, 6, 5, 5 and 2. Each element starts null until
/// Awake fills every slot.
/// </summary>
[System.NonSerialized] public cs_gameMode[] voteList_gameModes = new cs_gameMode [6];

float menVoteBttnXPos = 0.5f;
float menVoteBttnYPos = 0.5f;

[System.NonSerialized] public cs_mapWeaps[]   voteList_mapWeaps = new cs_mapWeaps[6];
[System.NonSerialized] public cs_priWeaps[]   voteList_priWeap = new cs_priWeaps[5];
[System.NonSerialized] public cs_secWeaps[]   voteList_secWeap  = new cs_secWeaps[5];
[System.NonSerialized] public cs_Maps[]       voteList_maps     = new cs_Maps[2];

float InitBttnHeight    = 128;
float InitBttnWidth     = 128;

float men_bttnOffsetY = 0.1f;

float defSubBttnHeight  = 30;
float defSubBttnWidth   = 400;
float subVerticalPos    = 0.5f;

[UnityEngine.HideInInspector]      public int belnetecVar_Empty = 9999999;
/// <summary>
/// HideInInspector hides the field but still serializes it, so a value saved in the scene replaces
/// this initializer.
/// </summary>
[UnityEngine.HideInInspector] public float game_DamageOwnerResetTime = 1; 

[System.NonSerialized] public int currentSecondaryWeap =0;
[System.NonSerialized] public int currentGameMode      = 0;

[System.NonSerialized] public int currentStartWeap= 2; //default 2

[System.NonSerialized] public float startingMatchTime = 8;

public Transform GAMEManagerTrans;
public Transform MainCameraTrans;

//Management Scripts 
public _NetworkManagement        NETManagement_Script;
public _NetworkServerEvents_Script SERVERManagement_Script;
public weapons_manager               WEAPONManagement_Script;
public _Network_scoreList           SCOREManagement_Script;
public _Network_playerSpawn         SPAWNManagement_Script;
public GameObject weaponSystemPrefab;
public weaponCore weaponSysScript;
public _NetworkMessagesScript       MESSAGEManagementScript;
public dat_playerData               DATAManagementScript;
public MD5Encrypt                   ENCRYPTIONScript;
public pickupsManager               PICKUPSManagementScript;

public MusicManagementScript        MUSICProcessingScript;
public gamemodes_manager            MODESManagementScript;

public VFX_Manager                  VFXManagementScript;

public GameObjectDatabase           OBJECTSManagerScript;

public BootCampManager              BCMScript;
public ExtractionGameManager        EXTScript;

private string uiBttnIDStamp = string.Empty;

[System.NonSerialized] public bool GAMEState_ending = false;

private bool MENU_ACTIVE = true;

public AudioClip uiSfx_bttnOver;
public AudioClip uiSfx_bttnClick;
public AudioClip uiSfx_bttnOpen;
public AudioClip uiSfx_bttnNotif;
public AudioClip uiSfx_bttnError;

[System.NonSerialized] public bool GAME_isLOADING; 
float ScreenWidth;
float ScreenHeight;
[System.NonSerialized] public bool menuLoading;
float loadicn_RotAngle;
float menuRotAngle;
Vector2 pivotPoint;
float spinDelay;

float GearRotAngle;
float MainMenuRotAngle = 0;

bool DisplayHelp;
int helpDisplayStatus;
//1 display
//2 above screen
//3 hidden
float helpSlideHeight;

int buttonIDStamp;

float infoNewBttnUpdateDelay;
float infoNewBttnUpdateDelayTime = 0.2f;

//Login    
public string loadingMessage = "loading";
string Help_Login = "Enter your username and password.";
string reg_fullname = string.Empty;
string reg_serialkey1 = string.Empty;
string reg_serialkey2 = string.Empty;
string reg_serialkey3 = string.Empty;
string reg_serialkey4 = string.Empty;
string reg_serialkey5 = string.Empty;
string reg_username = string.Empty;
string reg_email = string.Empty;
string reg_oldpassword= string.Empty;
string reg_password = string.Empty;
string reg_gametag = string.Empty;
string Help_Registration = "Fill in the fields with accurate information.";

public Texture2D tex_iconAlert;
public Texture2D tex_YouTube;
public Texture2D tex_PayPal;
public Texture2D tex_GreenLight;
public Texture2D tex_ReportBug;

float flashPos;
float flashTime;

public Texture2D SelectdMapBG;
public Texture2D bttnThumb_bck;
public Texture2D bttnThumb_nxt;
public Texture2D bttnThumbShad_nxt;

public Texture2D bttnThumbOvr_bck;
public Texture2D bttnThumbOvr_nxt;

public string NET_DirectConnectIP = "203.0.113.26";

public int GAME_HostedMap;

public Texture2D ServerListIcon_BttnForeGrnd;

bool isEnteringIP;
string serverList_Search = string.Empty;
string serverList_minPing = "0";
string serverList_maxPing = "500";
bool serverList_showMap0 = true;
bool serverList_showMap1 = true;
bool serverList_showMap2 = true;

bool serverList_showMode0 = true;
bool serverList_showMode1 = true;
bool serverList_showMode2 = true;
bool serverList_showMode3 = true;
bool serverList_showMode4 = true;
bool serverList_showMode5 = true;

bool serverList_showFFA = true;
bool serverList_showTEAMS = true;
bool serverList_showPURE = true;

bool serverList_hideLockd;
bool serverList_lockdOnly;

string serverList_minPlayer = "0";
string serverList_maxPlayer = "10";

public Texture2D ServerListIcon_Locked;

/// <summary>
/// Favourite servers are kept as strings; ServerList_NumFavorites tracks a count separately rather
/// than reading the list length.
/// </summary>
List<string> ServerList_Favorites = new List<string>();

public static bool ServerList_displayFavorites; 
public ServerList_listCategories ServerList_listCategory;	
int ServerList_NumFavorites;
public Texture2D ServerListIcon_Favorite_y;
public Texture2D ServerListIcon_Favorite_n;

string ServerList_modeFilter = "ALL";
string ServerList_mapFilter = "ALL";
/// <summary>
/// The three lock-filter labels are chosen by sl_lockFilter_index, so valid indices are 0 to 2.
/// </summary>
string [] ServerList_lockFilter =  {"show locked",
	"hide locked",
	"locked only"};

int sl_modeFilter_index;
int sl_mapFilter_index;
int sl_lockFilter_index;

public float tmpX_ = 0.01f;
public float tmpY_ = 0.01f;

//End

PlayerData playerSelectedForProcessing;
 
 [System.NonSerialized] public string lastMatchStatus = "Victory";

public Texture2D tex_egChatBckgrnd; 

float anmOffset = 0;

public bool displayCampStats = false;
[System.NonSerialized] public bool displayMatchStats = false;
public Texture2D tex_statsbg;
public Texture2D tex_pixelWhite;

public float KD_ratio;
public float totalKills;
public float totalDeaths;
public float totalGames;
public float totalAccuracy;
public float totalFired;
public float totalHits;
public string PLAYERplayStyle;

public NetworkViewID selectedPlayerCardID;

[System.NonSerialized] public float statsPosX;
[System.NonSerialized] public float STATS_popInTime;

[System.NonSerialized] public float tmp_EXPERIENCE;
[System.NonSerialized] public float gainedEXP;

Vector2 medalList_scrollPosition;
Vector2 awardList_scrollPosition;

int stats_index = 0;

int medalList_popinCount = 0;

float statsTargetPos;
float stats_popin_rate;

float stats_LvlMsgSlidePerc;
bool stats_RepIncreased = false;

bool stats_LvlBarReady;

int autopage_switch;

float statsTargetPosCenter;
float statsTargetPosRight;
float statsTargetPosLeft;

float StatsBGWidth;

float listBackgroundYplacement;

bool WAITINGONKEY;
public string NET_ServerPassword = string.Empty;
public string NET_ClientPassword = string.Empty;

Event CurrentInputEvent;

int KEYTOCHANGE_ID = -1;

float mappingTime = 0.1f;
float mappingDelay;
bool killMapping = false;

 public float gfxOpt_Shadow;
 public float gfxOpt_Aliasing;
 public float gfxOpt_Anisotropy;
 public float gfxOpt_texQuality;
 public float gfxOpt_modelDetail;
 public float gfxOpt_vfxDetail;
float TMPgfxOpt_vfxDetail;

/// <summary>
/// The shadow, aliasing, anisotropy and texture-quality temporaries start at -1, like the audio
/// temporaries below. Model detail starts at 1, and vfx and world detail start at 0.
/// </summary>
float TMPgfxOpt_Shadow=-1f;
float TMPgfxOpt_Aliasing = -1f;
float TMPgfxOpt_Anisotropy=-1f;
float TMPgfxOpt_texQuality=-1f;
float TMPgfxOpt_modelDetail = 1f;
float TMPgfxOpt_worldDetail;

public float gfxOpt_ScreenWidth=1280f;
public float gfxOpt_ScreenHeight=720f;
public float gfxOpt_worldDetail;  //internally, 2 is full detail, 0 is no detail - human numbers are reverse
bool gfxSelctMen_resSelect;
Resolution[] possibleScreenResolutions;

public string gfxOptStr_WinModeState= "Fullscreen";
public string gfxOptStr_CamModeState = "Top down";
public string gfxOptStr_VsyncState= "Disabled";
bool gfxOptTmp_WinModeChanged;

public float audOpt_SfxVol = 100;
public float audOpt_MusicVol = 100;

/// <summary>
/// Unlike its music counterpart this temporary is public, so other code can set it back to -1.
/// </summary>
public float TMPaudOpt_SfxVol = -1;
float TMPaudOpt_MusicVol = -1;  // -1 signals to update this variable during the OnGui call

int menuListVariant = 0;

int charScreenButtonMenu_SelectedButton;
 
public int GAME_playerSelectedEquipment;
[System.NonSerialized] public int GAME_playerSelectedChallenge;

public Texture2D tex_CharColrPrev;
public Texture2D tex_CharLogoPrev;
public Texture2D tex_MenBckGround;

AnimationState charScrn_anmJump;
AnimationState charScrn_anmIdle;

public GameObject menuScenePREFAB;
public GameObject charScrn_AvatarPREFAB;
public GameObject charScrn_AvatarPrevGO;
public Transform charScrn_AvatarPrevMDL;
public GameObject charScrn_AvatarPrevACCESS;

float charScrn_AvatarPAN=180f;

int characterSelectdMenuOpt;
int accessorySelectdMenuOpt;

public Texture2D prompt_tex_bg;

string promptScriptType = string.Empty;
string promptScriptToCallOnAccept = string.Empty;
string promptStringToSetOnAccept = string.Empty;

string promptTitle = string.Empty;
string promptMessage = string.Empty;

string PROMPT_string = string.Empty;

float promptSlidePosition;
bool promptActive;
bool prmpt_string_password=false;

bool isCRAFTING;
int ITEMtoCONVERT = -1;
public Texture2D tex_ResourceIcon;

int LastPreviewedSTAMP;
/// <summary>
/// Starts at -1, while LastPreviewedSTAMP starts at 0.
/// </summary>
int lastAccessoryPreviewedSTAMP = -1;

Vector2 charScrn_scrollPosition;

List<Material>  prevGO_MaterialList = new List<Material>();

/// <summary>
/// The icon, accessory and player-colour tables hold 30 entries each, and the selection arrays hold
/// 2. Indices kept in the selection arrays must stay inside these lengths.
/// </summary>
public Texture2D[] GAME_IconsForeGrnd = new Texture2D[30];
public Texture2D[] GAME_IconsBackGrnd = new Texture2D[30];
public Texture2D[] GAME_IMGplayerAccessoryArr = new Texture2D[30];
public GameObject[] GAME_MDLplayerAccessoryArr = new GameObject[30];
public int[] GAME_playerSelectedColorArr = new int[2];
public int GAME_playerSelectedAbility = 2;
public int[] GAME_playerSelectedAccessory = new int[2];
public int[] GAME_playerSelectedIconArr = new int[2];
public Texture2D[] GAME_weaponIcons = new Texture2D[20];

public int[] logoPrev_Arr = new int[2];
float teamSelectionButtonSize = 250;
public Texture2D[] GAME_teamICONSArr=new Texture2D[4];
/// <summary>
/// The names line up by index with GAME_teamICONSArr and GAME_teamColorArr, which also have 4
/// entries, so index 0 is Red in all three. MATCH_NumberOfTeams defaults to 2 of them.
/// </summary>
[System.NonSerialized]  public string[] GAME_teamNAMESArr =  {"Red","Blue","Green","Gold"};


public UnityEngine.Color [] GAME_teamColorArr =  new UnityEngine.Color [4];

public UnityEngine.Color[] GAME_playerColorArr =new UnityEngine.Color[30];

public bool MATCH_VoteKicking = true;
public bool MATCH_ModeVoting = true;
public bool MATCH_WeaponsVoting = true;

[System.NonSerialized] public bool MATCH_MapVoting = true;
public int MATCH_TeamKillPenalty;
public int MATCH_NumOfLives = 9999999;
/// <summary>
/// Several match rules are stored as text ("true", "off", "double", "yes") rather than as bools or
/// numbers, so code that reads them must compare against these exact strings.
/// </summary>
public string MATCH_SuicidePointLoss = "true";
public int MATCH_SuicideSpawnPenalty = 5;
public int MATCH_RespawnTime = 5;
public int MATCH_NumberOfTeams = 2;
string [] TKPenalty=    {"none",
	"kick on third offence"};

public string MATCH_FriendlyFire = "off";
public int MATCH_vehicleRespawnTime = 30;
public float MATCH_VehicleSpawnTime = 5;

public float GAME_streakTimeDelay = 4;

public int MATCH_pointsLimit = 10;

float GMList_VrtclBttnPosY;
float GMList_BttnSizeY = 20;
int GMList_selectdSubList;

/// <summary>
/// An index of 0 selects the first entry of itemsOnMap_Groups, "map default", which matches the
/// MATCH_ItemsOnMap string. There are 9 groups, so valid indices are 0 to 8.
/// </summary>
[System.NonSerialized] public int MATCH_ItemsOnMapLAST=0;  
[System.NonSerialized] public string MATCH_ItemsOnMap = "map default";  
[System.NonSerialized] public string [] itemsOnMap_Groups =  { "map default",
	"light weapons",
	"shotguns",	
	"plasma swords",
	"combat rifles",
	"sniper rifles",
	"rifles",
	"rockets",
	"random"};

public string MATCH_NumOfFlags = "double";
public string MATCH_EasyCapture = "yes";

public float ActionTextOffsetX = 0.45f;
public float ActionTextOffsetY = 0.85f;
string ActionText_text= string.Empty;

public float MatchInfoTextOffsetX = 0.45f;
public float MatchInfoTextOffsetY = 0.8f;
string MatchInfoText_text=string.Empty;

bool GAME_startFunctionRan;

/// <summary>
/// Starts at 3, the value of GameState_MatchStarting. GameState_MainMenu is -1, so it cannot clash
/// with the positive state values.
/// </summary>
public int GAMEcurrentState = 3;

public int GameState_MainMenu = -1;
public int GameState_Playing = 1;
public int GameState_Lobby = 2;
int GameState_MatchStarting = 3;
int GameState_MatchEnding = 4;

float timerStamp=0;

GameObject GAME_menuScene;
Animation charScrn_AvatarAnim;

float slowMo_timer = 1;

public bool Game_isBOOTCAMP = false;
bool BOOTCAMP_Completed;
public int BOOTCAMP_ShotsFired=0;
public bool BOOTCAMP_NoDeath=true;

public float MATCH_MatchTime;

float GAME_LobbyTime;
float GAME_defaultLobbyTime=60;

List<int> voteList_GameModesPool;
List<int> voteList_MapWeaponsPool;
List<int> voteList_MapsPool;
List<int> voteList_playerWeaponsPool;
 
/// <summary>
/// Acts as a toggle. Pressing the button that is already active resets the variant to 0, and any
/// other button switches to it. For example, from variant 2, bttnVal 2 gives 0 and bttnVal 3 gives
/// 3. A bttnVal of 0 always leaves the variant at 0. The open sound plays in every case.
/// </summary>
void TOGGLEmenuListVariant(int bttnVal)
{
	if(menuListVariant == bttnVal)
	{
		menuListVariant=0;
	}
	else
	{
		menuListVariant=bttnVal;
	}

	uiSnd_bttnOpen();

}

//Instanciate instances of global variables ad receive the settings based on the last game....
void Awake() 
{
 	// Keeping the GameObject across scene loads lets this hub and the manager components attached
 	// to it carry their state from menu scenes into matches.
 	DontDestroyOnLoad(gameObject);
 
	GAMEManagerTrans = transform;

	// Web player builds skip getCommandLines and call setWebPlayerDefaults instead.
	if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.OSXWebPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsWebPlayer)
		{
			getCommandLines();
		}
		else
		{
		setWebPlayerDefaults();
		} 

   // Caches the transform of the camera found as the main camera at Awake time. A camera tagged
   // MainCamera must exist by then, or this line throws and the wiring below never runs.
   MainCameraTrans = Camera.mainCamera.transform;

 //voteList
 
   voteList_gameModes[0] = new cs_gameMode(0,0);
   // Every game-mode slot is created with the same (0,0) arguments. The weapon and map slots below
   // instead get a first argument equal to their index.
   voteList_gameModes[1] = new cs_gameMode(0,0);
   voteList_gameModes[2] = new cs_gameMode(0,0);
   voteList_gameModes[3] = new cs_gameMode(0,0);
   voteList_gameModes[4] = new cs_gameMode(0,0);
   voteList_gameModes[5] = new cs_gameMode(0,0);  

   // The map-weapon slots also all start as (0,0), filling all 6 entries of the array.
   voteList_mapWeaps[0] = new cs_mapWeaps(0,0);
   voteList_mapWeaps[1] = new cs_mapWeaps(0,0);
   voteList_mapWeaps[2] = new cs_mapWeaps(0,0);
   voteList_mapWeaps[3] = new cs_mapWeaps(0,0);
   voteList_mapWeaps[4] = new cs_mapWeaps(0,0);
   voteList_mapWeaps[5] = new cs_mapWeaps(0,0);
	 
   // Primary and secondary weapon slots get first arguments 0 to 4 matching their index, which
   // fills each 5-element array exactly. Adding a slot at index 5 would throw unless the array
   // length grows too.
   voteList_priWeap[0] = new cs_priWeaps(0,0);
   voteList_priWeap[1] = new cs_priWeaps(1,0);
   voteList_priWeap[2] = new cs_priWeaps(2,0);
   voteList_priWeap[3] = new cs_priWeaps(3,0);
   voteList_priWeap[4] = new cs_priWeaps(4,0);
	  	
   voteList_secWeap[0] = new cs_secWeaps(0,0);
   voteList_secWeap[1] = new cs_secWeaps(1,0);
   voteList_secWeap[2] = new cs_secWeaps(2,0);
   voteList_secWeap[3] = new cs_secWeaps(3,0);
   voteList_secWeap[4] = new cs_secWeaps(4,0);  

   voteList_maps[0] = new cs_Maps(0,0);
   voteList_maps[1] = new cs_Maps(1,0);

   // The score list is fetched first because the network and server managers receive it below.
   // Every GetComponent here must find its component on this GameObject, or the member assignment
   // after it throws a NullReferenceException.
   SCOREManagement_Script = gameObject.GetComponent<_Network_scoreList>();	
   
   // Network management is wired early because the spawn, message, data, pickup and server
   // managers all take its reference.
   NETManagement_Script = gameObject.GetComponent<_NetworkManagement>();
   NETManagement_Script.GAMEManagement_Script = this;   	  
   NETManagement_Script.SCOREManagement_Script = SCOREManagement_Script;

   // The component is read from weaponSystemPrefab, whatever object that field references, and
   // initializeWeaponVariables is called on it before any manager is wired.
   weaponSysScript=weaponSystemPrefab.GetComponent<weaponCore>();
   weaponSysScript.initializeWeaponVariables();

   SPAWNManagement_Script = gameObject.GetComponent<_Network_playerSpawn>();
   SPAWNManagement_Script.NETManagement_Script=NETManagement_Script;
   SPAWNManagement_Script.GAMEManagement_Script=this;
   
   MESSAGEManagementScript = gameObject.GetComponent<_NetworkMessagesScript>();
   MESSAGEManagementScript.GAMEManagement_Script=this;
   MESSAGEManagementScript.NETManagement_Script=NETManagement_Script;
   
   // The data manager is linked both ways: it gets the hub and network references, and the network
   // manager gets a reference back to it.
   DATAManagementScript = gameObject.GetComponent<dat_playerData>();
   DATAManagementScript.GAMEManagement_Script=this;
   DATAManagementScript.NETManagement_Script=NETManagement_Script;
   NETManagement_Script.DATAManagementScript=DATAManagementScript;
   
   
   PICKUPSManagementScript = gameObject.GetComponent<pickupsManager>();
   PICKUPSManagementScript.GAMEManagement_Script=this;
   PICKUPSManagementScript.NETManagement_Script=NETManagement_Script;
    
   // Unlike the other managers, music lives on a separate object found by name. GameObject.Find
   // only returns active objects, so that object must be active in the loaded scene when Awake
   // runs.
   MUSICProcessingScript = GameObject.Find("SubSytemsManager").GetComponent<MusicManagementScript>();
   MUSICProcessingScript.GAMEManagement_Script = this;
   
   // The mode manager needs the message script, so it must come after the message script is
   // fetched.
   MODESManagementScript = GetComponent<gamemodes_manager>();
   MODESManagementScript.GAMEManagement_Script=this;
   MODESManagementScript.MESSAGEManagementScript=MESSAGEManagementScript;
    
    
   // The server events manager is wired last because it takes the score, network, mode and message
   // references fetched above.
   SERVERManagement_Script = gameObject.GetComponent<_NetworkServerEvents_Script>();
   SERVERManagement_Script.GAMEManagement_Script = this;
   SERVERManagement_Script.NETManagement_Script=NETManagement_Script;
   SERVERManagement_Script.SCOREManagement_Script=SCOREManagement_Script;
   SERVERManagement_Script.MODESManagementScript=MODESManagementScript;
   SERVERManagement_Script.MESSAGEManagementScript=MESSAGEManagementScript;
   // Awake never assigns WEAPONManagement_Script, so this passes along whatever the field holds at
   // this point.
   SERVERManagement_Script.WEAPONManagement_Script=WEAPONManagement_Script;
   
}

/// <summary>
/// Both rectangles share one y, which is defSubBttnPosY plus defSubBttnHeight times subVerticalPos.
/// With the defaults that offset is 30 × 0.5 = 15, so a posY of 100 gives a top of 115. The label's
/// x is fixed at 420 + defBttnWidth/2 = 570, while the button's x follows defSubBttnPosX. Both are
/// 400 wide and 30 high.
/// </summary>
void getSubBttn()
{
	menuSub_Bttn    = new Rect(defSubBttnPosX,  defSubBttnPosY+(defSubBttnHeight*subVerticalPos),  defSubBttnWidth,defSubBttnHeight );
menuSub_Label = new Rect(420+ defBttnWidth/2,  defSubBttnPosY+(defSubBttnHeight*subVerticalPos),  defSubBttnWidth,defSubBttnHeight );
}      
 
//USER INTERFACE MECHANINCS ---------

public void enableMouse()
{
		// Shows the cursor and releases the lock so the player can click UI; disableMouse does the
		// reverse.
		Screen.showCursor = true;
		Screen.lockCursor = false;
}

public void disableMouse()
{
		// Hides the cursor and locks it to the centre of the game view, the state used while the
		// player is in control.
		Screen.showCursor = false;
		Screen.lockCursor = true;
}

/// <summary>
/// Each uiSnd helper passes its matching inspector-assigned clip to ScriptExtensions.PlayGuiAudio,
/// so callers pick a sound by method name instead of holding clip references.
/// </summary>
public void uiSnd_bttnOver()
{
	ScriptExtensions.PlayGuiAudio(uiSfx_bttnOver);
}

public void uiSnd_bttnClick()
{
	ScriptExtensions.PlayGuiAudio(uiSfx_bttnClick);
}

public void uiSnd_bttnOpen()
{
	ScriptExtensions.PlayGuiAudio(uiSfx_bttnOpen);
}

public void uiSnd_bttnNotif()
{
	ScriptExtensions.PlayGuiAudio(uiSfx_bttnNotif);
}

public void uiSnd_bttnError()
{
	ScriptExtensions.PlayGuiAudio(uiSfx_bttnError);
}

}
