/*
 * Runs the boot-camp tutorial as a chain of timed stages: a movement-key check, a weapon-key
 * check, four target stages, a tier-2 delay and a control-pad stage. A finished stage has its time
 * slot set to the DONE sentinel. A one-second tick advances eventTimer only while isTimeRunning is
 * true. Update moves to the next stage once eventTimer passes the current slot and, for target
 * stages, ActiveDummies is zero. OnGUI picks the hint for the current stage, pauses the timer
 * while the player is not ready, and slides the tip banner in. Trigger and door scripts report
 * progress through changeTutorialText, issueMedal and the tier flags, and medal progress is stored
 * with PlayerPrefsX.
 */
using UnityEngine;

public class BootCampManager : MonoBehaviour {
	
	bool playerReady = false;
	GUIStyle tmpGUIStyle;
	
	public PlayerScript_main tmpPlayerScript;
	
	//other Objects
	public _globalGameSetup GAMEManagement_Script;
	
	public int doorUseageAmount = 0; //used to measure the amount of times the door was used
	/// <summary>
	/// Set by the "jumpFail" message or right after the jump medal is issued; once true, the jump
	/// medal is not issued again.
	/// </summary>
	public bool jumpFailed = false;
	/// <summary>
	/// Set once the ability medal has been issued, so the "modTest" message awards it at most once.
	/// </summary>
	public bool moduleTestFailed = false;
    /// <summary>
    /// Raised by the frag trigger zone; the bridge issues the frag medal only when this equals 1.
    /// </summary>
    public int fragsTossed = 0;
	/// <summary>
	/// Points earned from shooting-range rank upgrades, added to the player's bonus in EndBootCamp.
	/// </summary>
	public int BC_Bonus = 0;

    /// <summary>
    /// Gates the one-second tick; Update rewrites it every frame, and OnGUI rewrites it during
    /// target stages 1 to 3.
    /// </summary>
    bool isTimeRunning = true;

    /// <summary>
    /// 0 until StartTut sets it to 1, then DONE after all four movement keys; each flag below
    /// records one accepted key.
    /// </summary>
    float movePhaseTime;
    bool doFrwrd = false;
    bool doBckwrd = false;
    bool doLeft = false;
    bool doRight = false;

    /// <summary>
    /// Set to 1 when the move phase ends, and to DONE once shoot, reload and switch have all been
    /// pressed.
    /// </summary>
    float weapPhaseTime;
    bool doSwitch = false;
    bool doPri = false;
    bool doLoad = false;
    bool doSec = false;

    string tipStr = string.Empty;
    /// <summary>
    /// Left edge of the banner in pixels. Setting it to ScreenWidth slides the banner in from the
    /// right; setting it and bannerSTAMP both to DONE parks it off screen, because OnGUI moves it
    /// only while the two differ.
    /// </summary>
    float bannerPosX = 999999f;
    float bannerSTAMP;

    /// <summary>
    /// Runs once, on the first player initialization. It registers with the global setup, zeroes
    /// the match clock that the time medals read, and schedules StartTut 7 s later. It also
    /// restores saved medals and starts the one-second tick.
    /// </summary>
    void Init()
    {	
			GAMEManagement_Script = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
			GAMEManagement_Script.BCMScript = this;
			tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
			
			GAMEManagement_Script.MATCH_MatchTime = 0;
			
			Invoke("StartTut",7f);
			
			load_BootCampData();

            InvokeRepeating("TimeUpdate", 1, 1f);

            doAnnoucement(15);
    }
	
    /// <summary>
    /// With movePhaseTime at 1, the move phase ends once all four keys are done and eventTimer
    /// passes 1.
    /// </summary>
    void StartTut()
    {
        movePhaseTime = 1;
        bannerPosX = ScreenWidth;
        doAnnoucement(16);
    }
	
	/// <summary>
	/// Completion medal 13 is issued before saving, so its perfection flag is stored. Disabling the
	/// component stops Update and OnGUI before the network layer is told.
	/// </summary>
	public void EndBootCamp()
	{
        issueMedal(13);
		tmpPlayerScript.SCRIPTplayerData.playerBonus += BC_Bonus;
		save_BootCampData();
		ForcedText = string.Empty;
		tipStr = string.Empty;
		this.enabled = false;
		GAMEManagement_Script.NETManagement_Script.NET_endBootCamp();
	}

    /// <summary>
    /// Announcement ids 0 to 39; each is queued at most once per session.
    /// </summary>
    public bool[] BCAnnounced = new bool[40];
    public AudioClip[] BCAnnouncerAudioClips = new AudioClip[40];
	
    /// <summary>
    /// Always keeps the latest player script, but runs Init only on the first call, guarded by
    /// Started.
    /// </summary>
    void OnMyPlayerInitialized(PlayerScript_main pScript)
    {
        tmpPlayerScript = pScript;

        if (Started)
            return;

        Started = true;

        Init();
        playerReady = true;
    }

    bool Started = false;

    /// <summary>
    /// Indexed by medal type 0 to 13: 0 to 2 are time, 3 to 5 accuracy, and 6 to 13 the perfection
    /// medals that issueMedal stores at savedBC_perfections 0 to 7.
    /// </summary>
    [System.NonSerialized]
    public string[] BC_MedalNames = new string[] { "time\nperfection", "time\nsilver", "time\nbronze", "accuracy\nperfection", "accuracy\nsilver", "accuracy\nbronze", "sprint test\nperfection", "jump test\nperfection", "camo\nperfection", "aegis\nperfection", "flash\nperfection", "impulse\nperfection", "frag Test\nperfection", "bootcamp\ncompletion"};
    public Texture2D[] BC_Medal_IconImages = new Texture2D[14];

    float eventTimer = 0;

    /// <summary>
    /// Invoked every second from Init; eventTimer counts only ticks while isTimeRunning is true,
    /// and each stage change resets it to 0.
    /// </summary>
    void TimeUpdate()
    {
        if (isTimeRunning)
            eventTimer = eventTimer + 1;
    }
	
	
	
	/// <summary>
	/// Sentinel for finished stages and for the parked banner. Comparing it with == works because
	/// it is only ever assigned, never computed.
	/// </summary>
	float DONE = 9999999f;

    /// <summary>
    /// Stage slots: 0 to 3 are the target stages and 4 the tier-2 delay. Slot 5 holds 99 while the
    /// control-pad stage is active and DONE once tier 3 starts. A value of 1 lets a stage end once
    /// eventTimer exceeds one second.
    /// </summary>
    float[] phaseTime = new float [30];
	
	
	public GameObject pickupPrefab;
	
	
	/// <summary>
	/// Spawns a map weapon pickup with a freshly allocated network view id and 999 extra ammo, on
	/// layer 23.
	/// </summary>
	void createPickupWeapon(Vector3 Pos, int typeOfWeap)
	{
		GameObject OBJnewWeapPickup = Instantiate( pickupPrefab , Pos , Quaternion.identity) as GameObject;
		WeaponPickupScript WPN = OBJnewWeapPickup.GetComponent<WeaponPickupScript>();
		WPN.networkView.viewID = Network.AllocateViewID();
		WPN.typeOfWeapon = typeOfWeap;
        WPN.extraAmmo = 999;
		OBJnewWeapPickup.layer = 23;
		WPN.isMapWeap = true;
	}


    /// <summary>
    /// Sends the medal message, then records progress. Types 0 to 2 (time) and 3 to 5 (accuracy)
    /// keep the best rank in BC_shootingRangeMedals, where lower is better, and each rank gained
    /// adds 20 to BC_Bonus. Example: the stored rank is 4 and time medal 1 arrives, so the bonus
    /// grows by (4-1)*20 = 60 and 1 is stored; a later medal 2 adds nothing. Types 6 to 13 map to
    /// perfection slots 0 to 7 and add 25 player bonus only the first time.
    /// </summary>
    public void issueMedal(int Type)
    {
        GAMEManagement_Script.MESSAGEManagementScript.msg_SendGameMessage(Network.player, false, Type, 1);//send the message

        if (Type <= 5)//target scores & time
        {
            if (Type == 0 || Type == 1 || Type == 2)//perfect, silver , bronze
            {
                if (Type < BC_shootingRangeMedals[0])
                {
                    BC_Bonus = BC_Bonus + ((BC_shootingRangeMedals[0] - Type) * 20);
                    BC_shootingRangeMedals[0] = Type;
                }
            }
            else
            {
                int accType = Type - 3;
                if (accType < BC_shootingRangeMedals[1])
                {
                    BC_Bonus = BC_Bonus + ((BC_shootingRangeMedals[1] - accType) * 20);
                    BC_shootingRangeMedals[1] = accType;
                }
            }
        }
        else //assume perfection type medal
        {
            Type = Type - 6;
            if (!savedBC_perfections[Type])
            {
                tmpPlayerScript.SCRIPTplayerData.playerBonus += 25;
            }
            savedBC_perfections[Type] = true;
        }
    }
	
	/// <summary>
	/// Queues the announcement only if it has not played yet; type must lie in 0 to 39.
	/// </summary>
	public void doAnnoucement(int type)
	{
		if (!BCAnnounced[type])
		{
			GAMEManagement_Script.MESSAGEManagementScript.AddGameMessageToQue(type, 0);
			BCAnnounced[type] = true;
		}
	}
	
	public bool tier3Started = false;
	
	/// <summary>
	/// Text from a trigger zone; when it is not empty, it replaces tipStr in the banner.
	/// </summary>
	string ForcedText = string.Empty;
	
	/// <summary>
	/// Entry point for trigger zones. An empty msg parks the banner. "jumpFail" and "modTest" are
	/// keywords that change flags instead of showing text. Any other msg is shown as ForcedText
	/// with a sliding banner and a sound. annouce -1 skips the announcement.
	/// </summary>
	public void changeTutorialText(string msg, int annouce)
	{
		if (annouce != -1) doAnnoucement(annouce);
		
		if (msg == string.Empty)
		{
            bannerPosX = DONE;
            bannerSTAMP = bannerPosX;
		}
		else if (msg == "jumpFail")
		{
			jumpFailed = true;
		}
		else if (msg == "modTest")
		{
			if (!moduleTestFailed)
			{
				// The medal type is abilityType + 8, so issueMedal stores it at perfection slot
				// abilityType + 2.
				issueMedal(tmpPlayerScript.SCRIPTplayerData.abilityType + 8 );
				moduleTestFailed = true;
			}
		}
		else
		{
			ForcedText = msg;
			bannerPosX = ScreenWidth;
			GAMEManagement_Script.uiSnd_bttnNotif();
		}
			
	}

    /// <summary>
    /// Called when the tier-2 door closes. Setting phaseTime[5] to DONE ends the control-pad hint,
    /// and tier3Started stops the door from clearing tier2DoorActive.
    /// </summary>
    public void initializeTier3()
    {
        tier3Started = true;
        phaseTime[5] = DONE; //skip weapons stage
        bannerPosX = DONE;
        bannerSTAMP = bannerPosX;
    }


    private bool tier2Started = false;
    /// <summary>
    /// True while the tier-2 door is held open on its timer; it swaps the control-pad hint for the
    /// sprint hint.
    /// </summary>
    public bool tier2DoorActive = false;
	/// <summary>
	/// Targets still standing in the current stage; a target stage ends only when this reaches 0.
	/// </summary>
	public int ActiveDummies = 0;
    void initializeTier2()
    {
        tier2Started = true;
    }
	
	/// <summary>
	/// Where the combat rifle pickup is spawned when stage 2 ends.
	/// </summary>
	public Vector3 tier1WeapPos;
	
	
	/// <summary>
	/// Broadcasts EnableDummies with the stage range to every GameObject in the scene; objects
	/// without that handler ignore it. The stages use ranges 1, 2, 3 and finally 0.
	/// </summary>
	void enableDummies(int Range)
	{
		GameObject[] gArray = FindObjectsOfType(typeof (GameObject)) as GameObject[];//get all game objects on the scene
		foreach (GameObject gObjects in gArray)
		{
			gObjects.SendMessage( "EnableDummies", Range, SendMessageOptions.DontRequireReceiver);
		}
	}
	void disableDummies()
	{
		GameObject[] gArray = FindObjectsOfType(typeof (GameObject)) as GameObject[];//get all game objects on the scene
		foreach (GameObject gObjects in gArray)
		{
			gObjects.SendMessage( "DisableDummies",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Each weapon-phase starter runs one second after Update ends the previous stage. It slides
	/// the banner in, plays the notify sound and raises its set of targets.
	/// </summary>
	void startWeaponPhase1()
    {
        bannerPosX = ScreenWidth;
        GAMEManagement_Script.uiSnd_bttnNotif();
		enableDummies(1);
    }
    void startWeaponPhase2()
    {
        bannerPosX = ScreenWidth;
        GAMEManagement_Script.uiSnd_bttnNotif();
		enableDummies(2);
    }
    void startWeaponPhase3()
    {
        bannerPosX = ScreenWidth;
        GAMEManagement_Script.uiSnd_bttnNotif();
		enableDummies(3);
    }
    void startWeaponPhase4()
    {
        bannerPosX = ScreenWidth;
        GAMEManagement_Script.uiSnd_bttnNotif();
		enableDummies(0);
    }
	
    /// <summary>
    /// Runs one second after stage 4 ends. It arms the tier-2 delay, opens the tier-1 door and
    /// grades the range. Example: a match time of 100 s gives medal 1, and 200 shots gives medal 4.
    /// Over 150 s or over 260 shots earns no medal of that kind.
    /// </summary>
    void startTier2Phase1()
    {
        phaseTime[4] = (1f);//Join the tier2 door after a second
		
		GameObject tmpGObj = GameObject.Find("_tier1_door");
		tmpGObj.SendMessage("Open",SendMessageOptions.RequireReceiver);
		
			if (GAMEManagement_Script.MATCH_MatchTime <= 90)
			{
				issueMedal(0);
			}
			else if (GAMEManagement_Script.MATCH_MatchTime <= 120)
			{
				issueMedal(1);
			}
			else if (GAMEManagement_Script.MATCH_MatchTime <= 150)
			{
				issueMedal(2);
			}
			
			if (GAMEManagement_Script.BOOTCAMP_ShotsFired <= 180)
			{
				issueMedal(3);
			}
			else if (GAMEManagement_Script.BOOTCAMP_ShotsFired <= 220)
			{
				issueMedal(4);
			}
			else if (GAMEManagement_Script.BOOTCAMP_ShotsFired <= 260)
			{
				issueMedal(5);
			}

    }
	void startTier2Phase2()
	{
		ForcedText = string.Empty;
		// 99 is the value OnGUI checks to show the control-pad hint.
		phaseTime[5] = 99;//next stage is get the modules
	}
	
    // Update is called once per frame
    void Update() {
		// The weapon intro ends once shoot, reload and switch have all been pressed and eventTimer
		// passes weapPhaseTime.
		if (doSwitch && doPri && doLoad)
		{
			isTimeRunning = true;
		
	//_GET WEAPONS
	        if (movePhaseTime == (DONE) && weapPhaseTime != (DONE) && eventTimer > weapPhaseTime)
	        {
	            eventTimer = (0);
	            phaseTime[0] = (1f);//start the stage
				
				weapPhaseTime = (DONE);//end this stage
	            Invoke("startWeaponPhase1", 1); 
	            
				
	            bannerPosX = DONE;
	            bannerSTAMP = bannerPosX;
	        }
		}
		else isTimeRunning = false;

        //stage 1
        if (weapPhaseTime == (DONE) && eventTimer > phaseTime[0] && phaseTime[0] != DONE && ActiveDummies == 0)
        {
			
            // A target stage ends when eventTimer passes its slot and ActiveDummies is 0. The next
            // slot is then armed and its starter invoked a second later, with the banner parked in
            // between.
            eventTimer = (0);
            phaseTime[0] = DONE;//End the stage
            phaseTime[1] = (1f);//begin the next stage
            Invoke("startWeaponPhase2", 1); 
			
            bannerPosX = DONE;
            bannerSTAMP = bannerPosX;
        }


        //stage 2
        if (phaseTime[0] == (DONE) && eventTimer > phaseTime[1] && phaseTime[1] != DONE && ActiveDummies == 0)
        {
			
            eventTimer = (0);
            phaseTime[1] = (DONE);//End the stage
			
			createPickupWeapon(tier1WeapPos, (int)WeaponType.CombatRifle);//create the combat rifle
			
            phaseTime[2] = (1f);//begin the next stage
            Invoke("startWeaponPhase3", 1); 
			
			
            bannerPosX = DONE;
            bannerSTAMP = bannerPosX;
        }
		


        //stage 3
        if (phaseTime[1] == (DONE) && eventTimer > phaseTime[2] && phaseTime[2] != DONE && ActiveDummies == 0)
        {
            eventTimer = (0);
            phaseTime[2] = (DONE);//End the stage
			phaseTime[3] = (1f);//begin the next stage
            Invoke("startWeaponPhase4", 1); 
            bannerPosX = DONE;
            bannerSTAMP = bannerPosX;
        }

        //stage 4
        if (phaseTime[2] == (DONE) && eventTimer > phaseTime[3] && phaseTime[3] != DONE && ActiveDummies == 0)
        {
            // Stage 4 shows a forced message instead of parking the banner, then hands over to
            // startTier2Phase1.
            changeTutorialText("Proceed to next area", 26);
            Invoke("startTier2Phase1", 1); 
            phaseTime[3] = (DONE);//End the stage
        }

        // a second later after putting up this message but going through tier2, wait for a timer set here showing the following message
        if (phaseTime[3] == (DONE) && eventTimer > phaseTime[4] && phaseTime[4] != DONE)
        {
            // Tier-2 delay: once eventTimer passes phaseTime[4], the control-pad stage starts a
            // second later.
            eventTimer = (0);
            phaseTime[4] = (DONE);//End the stage
            Invoke("startTier2Phase2", 1);
			

        }
		
		
		
//_GET WEAPONS  END
		

        //START MOVE PHASE
        if (doFrwrd && doBckwrd && doLeft && doRight)
        {
			// This write comes after the one at the weapon-key check, so within Update the
			// movement flags decide isTimeRunning. OnGUI, which runs later in the frame, may
			// override it during target stages.
			isTimeRunning = true;
		
	        if (movePhaseTime != (DONE) && eventTimer > movePhaseTime)
	        {
	            eventTimer = (0);
	            weapPhaseTime = (1f);//start the weapon stage
	            movePhaseTime = (DONE);//end this stage
	            bannerPosX = ScreenWidth;
	            GAMEManagement_Script.uiSnd_bttnNotif();
	        }
        }
		else isTimeRunning = false;

        // Key checks run only for the phase in progress, and a key counts only after OnGUI has
        // asked for it, which forces the order forward, back, left, right. The last key parks the
        // banner instead of sliding in a new one.
        if (movePhaseTime != (DONE))
        {
            if (Input.GetKeyDown(PlayerConfiguration.KeyUP) && !doFrwrd && requestingFrwrd)
            {
                doFrwrd = true;
                bannerPosX = ScreenWidth;
                GAMEManagement_Script.uiSnd_bttnNotif();
            }

            if (Input.GetKeyDown(PlayerConfiguration.KeyDOWN) && !doBckwrd && requestingBckwrd)
            {
                doBckwrd = true;
                bannerPosX = ScreenWidth;
                GAMEManagement_Script.uiSnd_bttnNotif();
            }

            if (Input.GetKeyDown(PlayerConfiguration.KeyLEFT) && !doLeft && requestingLeft)
            {
                doLeft = true;
                bannerPosX = ScreenWidth;
                GAMEManagement_Script.uiSnd_bttnNotif();
            }

            if (Input.GetKeyDown(PlayerConfiguration.KeyRIGHT) && !doRight && requestingRight)
            {
                doRight = true;
                bannerPosX = DONE; ;
                bannerSTAMP = bannerPosX;
            }

        }
        //END MOVE PHASE


		
        //START WEAPON PHASE
        else if (weapPhaseTime != (DONE))
        {
            // Weapon keys use GetKey, so a held key counts as well. The requesting flags enforce
            // the order shoot, reload, switch.
            if (Input.GetKey(PlayerConfiguration.KeyPRI) && !doPri && requestingPri)
            {
                doPri = true;
                bannerPosX = ScreenWidth;
                GAMEManagement_Script.uiSnd_bttnNotif();
            }

            if (Input.GetKey(PlayerConfiguration.KeyRELOAD) && !doLoad && requestingSec)
            {
                doLoad = true;
                bannerPosX = ScreenWidth;
                GAMEManagement_Script.uiSnd_bttnNotif();
            }

            if (Input.GetKey(PlayerConfiguration.KeyCYCLEWEAP) && !doSwitch && requestingSwitch)
            {
                doSwitch = true;
                bannerPosX = DONE; ;
                bannerSTAMP = bannerPosX;
            }
        }//END WEAPON PHASE
		
    }
	
	/// <summary>
	/// Each request flag is raised by OnGUI when its key becomes the current prompt, and it stays
	/// raised.
	/// </summary>
	private bool requestingFrwrd = false;
    void request_forwardKey()
    {
        tipStr = "[" + PlayerConfiguration.KeyUP + "] - to move Forward";
    }
	private bool requestingBckwrd = false;
    void request_backwardKey()
    {
        tipStr = "[" + PlayerConfiguration.KeyDOWN + "] - to move Backward";
    }
	private bool requestingLeft = false;
    void request_Left()
    {
        tipStr = "[" + PlayerConfiguration.KeyLEFT + "] - to move Left";
    }
	private bool requestingRight = false;
    void request_Right()
    {
        tipStr = "[" + PlayerConfiguration.KeyRIGHT + "] - to move Right";
    }
	private bool requestingPri = false;
    void request_weapPri()
    {
        doAnnoucement(17);
        tipStr = "Press [" + PlayerConfiguration.KeyPRI + "] to Shoot";
    }
	private bool requestingSec = false;
    void request_weapLoad()
    {
        doAnnoucement(18);
        tipStr = "[" + PlayerConfiguration.KeyRELOAD + "] - to Reload";
    }
	private bool requestingSwitch = false;
    void request_switchWeap()
    {
        doAnnoucement(19);
        tipStr = "Press [" + PlayerConfiguration.KeyCYCLEWEAP + "] to Switch weapons";
    }

    float ScreenHeight;
    float ScreenWidth;
	/// <summary>
	/// Best time and accuracy ranks; both stay 4 until a medal is earned.
	/// </summary>
	public int[] BC_shootingRangeMedals = new int[2]{4, 4};
	/// <summary>
	/// Perfection medals 6 to 13, stored at indices 0 to 7.
	/// </summary>
	public bool[] savedBC_perfections = new bool[8];
	
    /// <summary>
    /// Reads the screen size, picks tipStr from the first unfinished stage, then draws the banner.
    /// In target stages 1 to 3 it stops the timer while the wrong weapon is held or the clip is
    /// empty, and in stage 3 also while the zoom key is not held. This way only ready time counts.
    /// </summary>
    void OnGUI()
    {
        if (!playerReady) return;
        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
		
        //Move Phase
        if (movePhaseTime != DONE)
        {
            if (!doFrwrd)
            {
                requestingFrwrd = true;
                request_forwardKey();
            }
            else if (!doBckwrd)
            {
                requestingBckwrd = true;
                request_backwardKey();
            }
            else if (!doLeft)
            {
                requestingLeft = true;
                request_Left();
            }
            else if (!doRight)
            {
                requestingRight = true;
                request_Right();
            }
        }

        
        //Weapon intro
        else if (movePhaseTime == DONE && weapPhaseTime != DONE)
        {
            if (!doPri)
            {
                requestingPri = true;
                request_weapPri();
            }
            else if (!doLoad)
            {
                requestingSec = true;
                request_weapLoad();
            }
            else if (!doSwitch)
            {
                requestingSwitch = true;
                request_switchWeap();
            }
        }
		
		
		
				//stage1
        else if (weapPhaseTime == DONE && phaseTime[0] != DONE)
        {
            doAnnoucement(20);
            tipStr = "Shoot the targets";
			
						if (tmpPlayerScript.currentWeapon != (int)WeaponType.Shotgun)
						{
							tipStr = "Switch to your Shotgun";
							isTimeRunning = false;
						}
						else if (tmpPlayerScript.weaponSysScript.weapArray[tmpPlayerScript.currentWeapon].inclipAmmo <= 0)
						{
							tipStr = "Pick up ammo and Reload";
							isTimeRunning = false;
						}
						else
						{
							isTimeRunning = true;
						}
        }
				//stage2
        else if (phaseTime[0] == DONE && phaseTime[1] != DONE)
        {
			tipStr = "Shoot the targets below";
			
						if (tmpPlayerScript.currentWeapon != (int)WeaponType.AssaultRifle)
						{
							tipStr = "Switch to your Assault Rifle";
							isTimeRunning = false;
							doAnnoucement(21);
						}
						else if (tmpPlayerScript.weaponSysScript.weapArray[tmpPlayerScript.currentWeapon].inclipAmmo <= 0)
						{
							tipStr = "Pick up ammo and Reload";
							isTimeRunning = false;
						}
						else
						{
							isTimeRunning = true;
						}
						
						if (tmpPlayerScript.currentWeapon == (int)WeaponType.AssaultRifle) doAnnoucement(22);

        }
				//stage3
        else if (phaseTime[1] == DONE && phaseTime[2] != DONE)
        {
			
			tipStr = "Shoot the distant targets";
			
						// Ownership is checked first, because the rifle comes from the pickup
						// spawned when stage 2 ended.
						if (tmpPlayerScript.weaponSysScript.weapArray[(int)WeaponType.CombatRifle].Owned != true)
						{
							tipStr = "Grab the combat Rifle";
							isTimeRunning = false;
							doAnnoucement(23);
						}
						else if (tmpPlayerScript.currentWeapon != (int)WeaponType.CombatRifle)
						{
							tipStr = "Switch to your Combat Rifle";
							isTimeRunning = false;
						}
						else if (tmpPlayerScript.weaponSysScript.weapArray[tmpPlayerScript.currentWeapon].inclipAmmo <= 0)
						{
							tipStr = "Pick up ammo and Reload";
							isTimeRunning = false;
						}
						else if (!Input.GetKey(PlayerConfiguration.KeySEC))
						{
							tipStr = "Zoom [" + PlayerConfiguration.KeySEC.ToString().belnetecCorrectInputStrings() + "] to find distant targets";
							isTimeRunning = false;
						}
						else
						{
							isTimeRunning = true;
						}
						
						if (tmpPlayerScript.currentWeapon == (int)WeaponType.CombatRifle) doAnnoucement(24);
        }
		
		
					//stage4
        else if (phaseTime[2] == DONE && phaseTime[3] != DONE)
        {
            doAnnoucement(25);
            tipStr = "Destroy all targets";
        }
		
		//stage5 - activate terminal
        else if (phaseTime[3] == DONE && phaseTime[5] == 99)
        {
            tipStr = "Activate the control pad";
            doAnnoucement(27);
			
            // While the door is open on its timer and tier 3 has not started, the hint changes to
            // sprint.
            if (tier2DoorActive && !tier3Started)
            {
                
                tipStr = "Sprint[" + PlayerConfiguration.KeySPRINT + "] to next door";
            }
			
		}
		
	
		// Both texts pass through belnetecCorrectInputStrings before drawing.
		tipStr = tipStr.belnetecCorrectInputStrings();
		ForcedText = ForcedText.belnetecCorrectInputStrings();
		
		//DISPLAY TOP TEXT
		Rect tmpRect = new Rect(0,ScreenHeight*0.7f,0f,0f);
		// Banner height is 4.5% of the screen width, and the width keeps the texture's aspect.
		// Example: 1920 px wide with a 4:1 texture gives 86.4 by 345.6, centred at x = 960 - 172.8
		// = 787.2.
		tmpRect.width = ((ScreenWidth*0.045f) * ((float)GAMEManagement_Script.BANNERtip.width/(float)GAMEManagement_Script.BANNERtip.height));
		tmpRect.height = ScreenWidth*0.045f;
		
		//Move up
		if (bannerPosX != bannerSTAMP)
		{
			// Slides at 750 px/s toward the centred x, and stays still once parked, because DONE
			// then equals bannerSTAMP.
			bannerPosX = Mathf.MoveTowards(bannerPosX, ScreenWidth / 2 - tmpRect.width / 2, Time.deltaTime*750);
		}
		
		tmpRect.x = bannerPosX;

        tmpGUIStyle.alignment = TextAnchor.MiddleCenter;
        // The banner texture is drawn only when there is some text.
        if (tipStr.Length + ForcedText.Length != 0) GUI.DrawTexture(tmpRect, GAMEManagement_Script.BANNERtip, ScaleMode.StretchToFill, true, 1f);
		
		// The text area is inset by 2.9% of the screen width, and the font size is 1.8% of the
		// screen height, which is 19 at 1080.
		tmpRect.x += ScreenWidth*0.029f;
		tmpRect.width -= ScreenWidth*0.029f;
		if (ForcedText == string.Empty) tmpRect.customLabel(tipStr, Mathf.FloorToInt(0.018f*ScreenHeight), tmpGUIStyle);
		else tmpRect.customLabel(ForcedText, Mathf.FloorToInt(0.018f*ScreenHeight), tmpGUIStyle);
    }

    /// <summary>
    /// Writes both medal arrays and logs an error for each write that fails.
    /// </summary>
    public void save_BootCampData()
    {
        if (!PlayerPrefsX.SetIntArray("BC_shootingRangeMedals", BC_shootingRangeMedals))
            UnityEngine.Debug.LogError("Could not save BC_shootingRangeMedals.");

        if (!PlayerPrefsX.SetBoolArray("savedBC_perfections", savedBC_perfections))
            UnityEngine.Debug.LogError("Could not save savedBC_perfections.");
    }

    /// <summary>
    /// Replaces the defaults only with non-empty stored arrays, so a first run keeps {4, 4} and
    /// all-false perfections.
    /// </summary>
    public void load_BootCampData()
    {
        int[] saveBuffer;
        bool[] saveBuffer2;

        saveBuffer = PlayerPrefsX.GetIntArray("BC_shootingRangeMedals");

        if (saveBuffer.Length != 0)
            BC_shootingRangeMedals = saveBuffer;

        saveBuffer2 = PlayerPrefsX.GetBoolArray("savedBC_perfections");

        if (saveBuffer2.Length != 0)
            savedBC_perfections = saveBuffer2;
    }
}
