/*
 * Keeps the local player's profile (experience, reputation, resources, lifetime match totals,
 * unlocked cosmetics and shop prices) and moves it between three places: the web server,
 * PlayerPrefs on disk, and the match's networked PlayerData entries. Account actions (login,
 * registration, serial entry, password change, recovery, store purchases) each show a loading
 * prompt, then run a coroutine that sends a WWW GET request and reads the plain-text reply. A
 * reply starting with "mismatch:" is an error message, an empty reply means the connection failed,
 * and anything else is success. After a match, stats go to the server over RPC and come back as a
 * player card, which is merged into the local fields and saved. Items found during play are
 * grouped in a list that the player then either claims as unlocks or sells for resources.
 */
using UnityEngine;
using System.Collections;	
using System;
using System.Collections.Generic;


/// <summary>
/// A MonoBehaviour because it starts coroutines and sends RPCs through the networkView on its
/// GameObject; both manager references must be assigned before any request method is called.
/// </summary>
public class dat_playerData : MonoBehaviour 
{
    //Setup
    public _globalGameSetup GAMEManagement_Script;
    public _NetworkManagement NETManagement_Script;
    
    //Networking
    public int dat_EXPERIENCE, dat_RESOURCES,dat_REPUTATION = 1;
	public int dat_totKD, dat_totKILLS, dat_totDEATHS, dat_totGAMES, dat_totFIRED, dat_totHITS, dat_totCHALLENGES, dat_totWON;

    //Content Personalize
    public bool[] unlockedColors = new bool[30];
    public int colorCosts = 50;
    
    /// <summary>
    /// Sized to match the 30 accessory slots in the arrays below.
    /// </summary>
    public Texture2D[] GAME_AccessoryIcons = new Texture2D[30];
    /// <summary>
    /// Unlike the other unlock arrays this holds counts, not flags: claiming or finding an
    /// accessory adds to its slot, and ClearAll seeds free accessories with 5.
    /// </summary>
    public int[] unlockedAccessories = new int[30];
    /// <summary>
    /// Filled from the login reply's shop section; a cost of 0 marks an accessory as free in
    /// ClearAll, and the costs also set accessory sale values.
    /// </summary>
    public int[] AccessoryCosts = new int[30];
	
	public bool[] unlockedForeGrounds = new bool[30];
	/// <summary>
	/// A single price shared by backgrounds and foregrounds, both when selling found items and when
	/// valuing the reward list.
	/// </summary>
	public int emblemCosts = 50;
	public bool[] unlockedBackGrounds = new bool[30];

    //Equipment
    public bool[] unlockedEquipments = new bool[30];

    //Challenges = 4 initialy unlocked + 1 for every new challenge unlocked
    public int totalUnlockedChallengeMedals = 5;
    public bool[] unlockedChallenges = new bool[30];
   
    //Calculated
    public float REP_multiplier = 500;

    /// <summary>
    /// Set to true once the reward list has been claimed or sold, so the UI can tell the list was
    /// handled.
    /// </summary>
    public bool ITEMS_Processed;
    /// <summary>
    /// Holds CS_ReceivedItem entries, one per distinct type and variant pair, each with a running
    /// count.
    /// </summary>
    public ArrayList itemsGainedEntries = new ArrayList();
    /// <summary>
    /// Listed in the same order as item types 0 to 3 used by ITEMS_Claim: colours, backgrounds,
    /// foregrounds, accessories.
    /// </summary>
    public CS_GearListing[] Items_GearListing = { new CS_GearListing("colors"), new CS_GearListing("backgrounds"), new CS_GearListing("foregrounds"), new CS_GearListing("accessories") };
    /// <summary>
    /// Resource value of the current reward list; only ITEMS_calculateValueResource sets it, so it
    /// must run after the last AddItemToList for ITEMS_Sell to pay the right amount.
    /// </summary>
    public int ITEMS_Value;

    /// <summary>
    /// Each request method shows the menu loading prompt first and then starts the coroutine; the
    /// coroutine's reply handling later clears the prompt or shows an alert.
    /// </summary>
    public void requestLogin(string name, string pass)
    {
        GAMEManagement_Script.doMenuLoading("Attempting to login");
        StartCoroutine(gameLogin(name,pass));
    }
    public void requestRegistration(string fname, string uname, string email, string pass, string tag, string serial)
    {
         GAMEManagement_Script.doMenuLoading("Attempting to register");
         StartCoroutine(gameReg(fname, uname, email, pass, tag, serial));
    }

    public void requestForgottenData(string email)
    {
        GAMEManagement_Script.doMenuLoading("Processing");
        StartCoroutine(gameRequestForgotten(email));
    }
    public void requestChangePassword(string uname, string oldpass, string newpass)
    {
        GAMEManagement_Script.doMenuLoading("Processing");
        StartCoroutine(gameRequestPassChange(uname, oldpass, newpass));
    }
    public void requestSetSerial(string uname, string pass, string serial, string tag)
    {
        GAMEManagement_Script.doMenuLoading("Attempting to register");
        StartCoroutine(gameSetSerial(uname, pass, serial,tag));
    }
    
    /// <summary>
    /// Sends every registration field as an escaped query parameter. A mismatch reply shows the
    /// server's message with its prefix removed, and any other non-empty reply is shown as-is
    /// before returning to the login menu.
    /// </summary>
    private IEnumerator gameReg(string fname, string username, string email, string password,string gametag, string serial)
    {
        // The URL from the network manager is joined directly to the parameter text, so it must
        // already end in a way that lets "gameReg=true" start the query.
        string post_url = NETManagement_Script.regURL + "gameReg=true" + "&name=" +
                        WWW.EscapeURL(fname) + "&email=" + WWW.EscapeURL(email) + "&username=" + WWW.EscapeURL(username) +
                        "&password=" + WWW.EscapeURL(password) + "&gametag=" + 
                        WWW.EscapeURL(gametag) + "&serial=" + WWW.EscapeURL(serial);

        WWW hs_post = new WWW(post_url);
        // Yielding the WWW object suspends the coroutine until the request finishes; the text is
        // read only after that.
        yield return hs_post;
        
        var returnedstr = hs_post.text;
        
        if (returnedstr.StartsWith("mismatch:"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
        }
        else if (returnedstr == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;

            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else
        {
            GAMEManagement_Script.menuLoading = false;
            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
            
            GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_Login;
        }
    }
    
    /// <summary>
    /// Registers a serial key against an existing account. On success the tag that was sent becomes
    /// the player's tag locally and the menu goes straight to the main menu, not back to login.
    /// </summary>
    private IEnumerator gameSetSerial(string uname, string pass,string serial, string tag)
    {
        string post_url = NETManagement_Script.serialURL + "gameEnterSerial=true" + "&username=" + WWW.EscapeURL(uname) +
                        "&password=" + WWW.EscapeURL(pass) + "&serial_k=" + WWW.EscapeURL(serial) +
                        "&gametag=" + WWW.EscapeURL(tag);

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        var returnedstr = hs_post.text;

        if (returnedstr.StartsWith("mismatch:"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
        }
        else if (returnedstr == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;

            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else
        {
            // Stored only after the server accepts it, so a rejected serial leaves the current tag
            // untouched.
            NETManagement_Script.playerTag = tag;
            GAMEManagement_Script.menuLoading = false;
            GAMEManagement_Script.AlertPrompt_Create(returnedstr);

            GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_MainMenu;
        }
    }
    
    /// <summary>
    /// Same reply handling as registration: the server's text is shown, and success returns to the
    /// login menu so the player signs in with the new password.
    /// </summary>
    private IEnumerator gameRequestPassChange(string uname, string oldpass, string newpass )
    {
        string post_url = NETManagement_Script.changePassURL + "gameCP=true" + "&username=" + WWW.EscapeURL(uname) +
                        "&oldPass=" + WWW.EscapeURL(oldpass) + "&newPass=" + WWW.EscapeURL(newpass);

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        var returnedstr = hs_post.text;

        if (returnedstr.StartsWith("mismatch:"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
        }
        else if (returnedstr == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;

            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else
        {
            GAMEManagement_Script.menuLoading = false;
            GAMEManagement_Script.AlertPrompt_Create(returnedstr);

            GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_Login;
        }
    }
    
    /// <summary>
    /// Sends only the email address; a successful reply is displayed and the menu returns to login.
    /// </summary>
    private IEnumerator gameRequestForgotten(string email)
    {
        string post_url = NETManagement_Script.forgotURL + "gameRP=true" + "&email=" + WWW.EscapeURL(email);

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        var returnedstr = hs_post.text;
        
        if (returnedstr.StartsWith("mismatch:"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
        }
        else if (returnedstr == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;

            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else
        {
            GAMEManagement_Script.menuLoading = false;
            GAMEManagement_Script.AlertPrompt_Create(returnedstr);

            GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_Login;
        }        
    }
    /// <summary>
    /// Logs in and, on success, fills the whole local profile and the shop prices from one reply.
    /// The client version goes with the request so the server can refuse an old build.
    /// </summary>
    private IEnumerator gameLogin(string login,string pass)
    {
        string post_url = NETManagement_Script.loginURL + "gameLogin=true" + "&login=" + WWW.EscapeURL(login) + "&pass=" +
                        WWW.EscapeURL(pass) + "&gameVer=" + WWW.EscapeURL(("" + GAMEManagement_Script.GAME_CurrentVersion));
        
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
  
        var returnedstr = hs_post.text;
        
        // This check matches the prefix without the colon, while the Replace below removes it with
        // the colon.
        if (hs_post.text.StartsWith("mismatch"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            GAMEManagement_Script.AlertPrompt_Create(returnedstr);
            
            // When the server's message contains "outdated", a web page is also opened in the
            // browser alongside the alert.
            if (returnedstr.IndexOf("outdated") != -1) Application.OpenURL("http://game.example/");
        }
        else if (hs_post.text == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;
            
            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else 
        {
            // A successful reply has two parts separated by '_': the first holds the profile
            // fields separated by spaces, and the second holds the shop prices. Neither the player
            // tag nor any field may contain '_' or a space.
            var tmpSVLoginArrStr = hs_post.text.Split('_');

            // Fields 0 to 24 are read by fixed position, so the reply must hold at least 25 fields
            // in exactly this order or a parse or index exception stops the coroutine before
            // doLogin runs.
            var tmpSVDataArrStr = tmpSVLoginArrStr[0].Split(' ');
            
            //Personal Data
            NETManagement_Script.playerTag = tmpSVDataArrStr[0];
            dat_EXPERIENCE = int.Parse("" + tmpSVDataArrStr[1]);
            dat_REPUTATION = int.Parse("" + tmpSVDataArrStr[2]);
            dat_RESOURCES = int.Parse("" + tmpSVDataArrStr[3]);
            dat_totKILLS = int.Parse("" + tmpSVDataArrStr[4]);
            dat_totDEATHS = int.Parse("" + tmpSVDataArrStr[5]);
            dat_totGAMES = int.Parse("" + tmpSVDataArrStr[6]);
            dat_totFIRED = int.Parse("" + tmpSVDataArrStr[7]);
            dat_totHITS = int.Parse("" + tmpSVDataArrStr[8]);
            dat_totCHALLENGES = int.Parse("" + tmpSVDataArrStr[9]);
            dat_totWON = int.Parse("" + tmpSVDataArrStr[10]);

            int arrIdx = 0;

            // Fields 11 to 16 are strings of at least 30 single digits, one character per slot.
            // For example, a colour string beginning "101" unlocks slots 0 and 2. Accessory digits
            // are kept as counts, so one slot can hold 0 to 9.
            for(arrIdx = 0; arrIdx < 30; arrIdx++)
            {
                unlockedColors[arrIdx] = int.Parse("" + tmpSVDataArrStr[11][arrIdx]).intToBool();
                unlockedAccessories[arrIdx] = int.Parse("" + tmpSVDataArrStr[12][arrIdx]);
                unlockedBackGrounds[arrIdx] = int.Parse("" + tmpSVDataArrStr[13][arrIdx]).intToBool();
                unlockedForeGrounds[arrIdx] = int.Parse("" + tmpSVDataArrStr[14][arrIdx]).intToBool();
                unlockedChallenges[arrIdx] = int.Parse("" + tmpSVDataArrStr[15][arrIdx]).intToBool();
				unlockedEquipments[arrIdx] = int.Parse("" + tmpSVDataArrStr[16][arrIdx]).intToBool();
            }

			// Fields 17, 20 and 21 each hold two selections as zero-padded two-digit numbers; for
			// example "0312" gives 3 for index 0 and 12 for index 1. The target arrays must
			// already have at least two entries.
			for(arrIdx = 0; arrIdx < 2; arrIdx++)
            {
                GAMEManagement_Script.GAME_playerSelectedColorArr[arrIdx] = int.Parse(tmpSVDataArrStr[17].ToString().Substring(arrIdx*2,2));
				GAMEManagement_Script.GAME_playerSelectedAccessory[arrIdx] = int.Parse(tmpSVDataArrStr[20].ToString().Substring(arrIdx*2,2));
				GAMEManagement_Script.GAME_playerSelectedIconArr[arrIdx] = int.Parse(tmpSVDataArrStr[21].ToString().Substring(arrIdx*2,2));
			}

			GAMEManagement_Script.GAME_playerSelectedAbility = int.Parse(tmpSVDataArrStr[18]);
			GAMEManagement_Script.GAME_playerSelectedEquipment = int.Parse(tmpSVDataArrStr[19]);
			GAMEManagement_Script.GAME_playerSelectedChallenge = int.Parse(tmpSVDataArrStr[22]);

			// This hash is sent back with every store request in store_requestPurchase.
			NETManagement_Script.playerLoginHash = tmpSVDataArrStr[23];
            
            // Only the exact value 1 sets the developer flag; nothing here clears it if it was
            // already set.
            if(int.Parse(tmpSVDataArrStr[24]) == 1)
            {
               GAMEManagement_Script.GAME_isDEV = true; 
            }                  
            
            // The shop part is split on '|' into colour, equipment, accessory and emblem price
            // lists, each separated by spaces.
            var tmpSVShopDataArrStr = tmpSVLoginArrStr[1].Split('|');

            var colCosts = tmpSVShopDataArrStr[0].Split(' ');
            var equipCosts = tmpSVShopDataArrStr[1].Split(' ');
            var AccCosts = tmpSVShopDataArrStr[2].Split(' ');
            var embCosts = tmpSVShopDataArrStr[3].Split(' ');
            
            for(arrIdx = 0; arrIdx < 30; arrIdx++)
            {
                // Colour and emblem prices are single values taken from the first entry of their
                // lists.
                colorCosts = int.Parse(colCosts[0]); 
                
                // Equipment prices are copied only while both the reply list and the pickups
                // manager's array have room, so a shorter list leaves the later prices unchanged.
                if(arrIdx < equipCosts.Length && arrIdx < GAMEManagement_Script.PICKUPSManagementScript.equipmentCosts.Length )
                GAMEManagement_Script.PICKUPSManagementScript.equipmentCosts[arrIdx] = int.Parse(equipCosts[arrIdx]); 
                                                                                                                                    
                // Not guarded like equipment: the accessory list must hold at least 30 entries.
                AccessoryCosts[arrIdx] = int.Parse(AccCosts[arrIdx]); 
                emblemCosts = int.Parse(embCosts[0]);
            }

            // Called last, so the login only completes after every field above has parsed.
            GAMEManagement_Script.doLogin();
        }
    }
    
    //Store requests
    public void store_requestPurchase(int type, int _group, int index, bool isPurchase)
    {
        // Uses the name and password hash held by the network manager plus the login hash from
        // gameLogin. The same server call handles both buying and selecting, and isPurchase only
        // decides which local action follows success.
        StartCoroutine(onlineSvr_storeRequestPurchase(NETManagement_Script.playerName, NETManagement_Script.playerPassHash, NETManagement_Script.playerLoginHash, type, _group, index, isPurchase));
        GAMEManagement_Script.doMenuLoading("processing...");
    }

    /// <summary>
    /// Only the exact reply "success" applies the change locally; any other non-empty reply is
    /// shown as an alert, and the loading prompt is cleared in every case.
    /// </summary>
    private IEnumerator onlineSvr_storeRequestPurchase(string login, string hash, string loginhash, int type, int _group, int index, bool isPurchase)
    {
        string uploadURL = NETManagement_Script.storeURL + "shopBuy=true";
        // The parameters are appended in this order by the add_uploadValue string extension.
        uploadURL = uploadURL.add_uploadValue("login", "" + login);
        uploadURL = uploadURL.add_uploadValue("hash", hash);
        uploadURL = uploadURL.add_uploadValue("type", "" + type);
        uploadURL = uploadURL.add_uploadValue("variant", "" + _group);
        uploadURL = uploadURL.add_uploadValue("index", "" + index);
        uploadURL = uploadURL.add_uploadValue("loginHash", "" + loginhash);

        WWW SERVERPOST = new WWW(uploadURL);

        yield return SERVERPOST;

        var serverReplyStr = SERVERPOST.text;

        // The local purchase or selection runs only after the server confirms it, so a failed
        // request leaves the local state unchanged.
        if (serverReplyStr == "success")
        {         
            if (isPurchase)
            {
                GAMEManagement_Script.charScrn_doPurchase(type, _group, index);
       
            }
            else
            {
                GAMEManagement_Script.charScrn_doSelection(type,_group,index);
            }
        }
        else if (serverReplyStr == string.Empty)
        {
            GAMEManagement_Script.AlertPrompt_Create("Connection failed!");
        }
        else
        {
            // Any unexpected reply is shown; the prefix is removed when present and otherwise the
            // text is shown unchanged.
            serverReplyStr = serverReplyStr.Replace("mismatch:", string.Empty);
            GAMEManagement_Script.AlertPrompt_Create(serverReplyStr);
        }

        // Runs after every branch, so the prompt shown by store_requestPurchase is always
        // dismissed.
        GAMEManagement_Script.menuLoading = false;
    }

    /// <summary>
    /// Saves to PlayerPrefs at once so the new reputation survives a restart even without a server
    /// round trip.
    /// </summary>
    public void doLevelUp()
    {
        dat_REPUTATION++;

        save_PlayerData();
    }

    /// <summary>
    /// Checks the client version with the server. A non-empty reply that is not a mismatch is
    /// ignored, so nothing happens when the version is accepted.
    /// </summary>
    private IEnumerator gameRequestVersion()
    {
        string post_url = NETManagement_Script.getVersionURL + "gameVersion=true" + "&gameVer=" +
                      WWW.EscapeURL(("" + GAMEManagement_Script.GAME_CurrentVersion));
        

        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        
        var returnedstr = hs_post.text;

        if (returnedstr.StartsWith("mismatch:"))
        {
            returnedstr = returnedstr.Replace("mismatch:", string.Empty);

            // Uses the any-key prompt rather than the alert used by the account requests.
            GAMEManagement_Script.AnyKeyPrompt_Create(returnedstr);
        }
        else if (returnedstr == string.Empty)
        {
            GAMEManagement_Script.menuLoading = false;

            GAMEManagement_Script.AnyKeyPrompt_Create("Connection failed! Play the game at game.example or Refresh the page.");
        }
    }

    /// <summary>
    /// Adds one award of the given medal type to a player card. A repeat medal only bumps the
    /// existing entry's count, so each type appears at most once in the list.
    /// </summary>
    public void AddMedalToList(int gameMedalType, PlayerData playCardToView)
    {
        foreach (CS_ReceivedMedal medalToProcess in playCardToView.medalsAwardedEntries)
        {
            if (medalToProcess.awardType == gameMedalType)
            {
                medalToProcess.awardCount++;
                return;
            }
        }

        var newMedalToAward = new CS_ReceivedMedal();
        newMedalToAward.awardType = gameMedalType;
        newMedalToAward.awardCount = 1;

        // Outside bootcamp the medal type indexes the game message table directly, so it must be
        // within that table.
        if (!GAMEManagement_Script.Game_isBOOTCAMP)
        {
            newMedalToAward.awardName = GAMEManagement_Script.MESSAGEManagementScript.gameMessages[gameMedalType];
        }
        else
        {
            // In bootcamp the name is set only when the type is in range and has a name; otherwise
            // the entry is still added with awardName left unset.
            if (gameMedalType < GAMEManagement_Script.BCMScript.BC_MedalNames.Length &&
                GAMEManagement_Script.BCMScript.BC_MedalNames[gameMedalType] != null)
            {
                newMedalToAward.awardName = GAMEManagement_Script.BCMScript.BC_MedalNames[gameMedalType];
            }
        }

        playCardToView.medalsAwardedEntries.Add(newMedalToAward);
    }

    /// <summary>
    /// Groups found items by type and variant. For example, finding colour 4 twice gives one entry
    /// with itemCount 2 rather than two entries.
    /// </summary>
    public void AddItemToList(int ItemType, int Variant)
    {
        foreach (CS_ReceivedItem ILEntry in itemsGainedEntries)
        {
            if (ILEntry.itemType == ItemType && ILEntry.itemVariant == Variant)
            {
                ILEntry.itemCount++;
                return;
            }
        }

        var newItemToReceive = new CS_ReceivedItem();
        newItemToReceive.itemCount = 1;
        newItemToReceive.itemType = ItemType;
        newItemToReceive.itemVariant = Variant;

        itemsGainedEntries.Add(newItemToReceive);
    }

    void Start()
    {
      
    }
    
    /// <summary>
    /// Runs on the server. The player entry is found from the owner of the view ID, and the
    /// sender's reputation is written into that entry.
    /// </summary>
    [RPC]
    void SERVER_getClientPermaStats(NetworkViewID playerID, int exp, int rep, int kills, int deaths, int games, int fired, int hits, int challenges, int won)
    {
        PlayerData updatedEntry = NETManagement_Script.GetPlayerData(playerID.owner);

        updatedEntry.dat_EXPERIENCE = exp;
        updatedEntry.dat_REPUTATION = rep;
        updatedEntry.dat_totKILLS = kills;
        updatedEntry.dat_totDEATHS = deaths;
        updatedEntry.dat_totGAMES = games;
        updatedEntry.dat_totFIRED = fired;
        updatedEntry.dat_totHITS = hits;
        updatedEntry.dat_totCHALLENGES = challenges;
        updatedEntry.dat_totWON = won;
    }

    /// <summary>
    /// Runs on clients to deliver a player card. The third value is the match bonus, stored as
    /// playerBonus, rather than reputation as in the server-side call.
    /// </summary>
    [RPC]
    void CLIENT_getPlayerCardPermaStats(NetworkViewID playerID, int exp, int bonus, int kills, int deaths, int games, int fired, int hits, int challenges, int won)
    {
        PlayerData updatedEntry = NETManagement_Script.GetPlayerData(playerID);

        updatedEntry.dat_EXPERIENCE = exp;
        updatedEntry.playerBonus = bonus;
        updatedEntry.dat_totKILLS = kills;
        updatedEntry.dat_totDEATHS = deaths;
        updatedEntry.dat_totGAMES = games;
        updatedEntry.dat_totFIRED = fired;
        updatedEntry.dat_totHITS = hits;
        updatedEntry.dat_totCHALLENGES = challenges;
        updatedEntry.dat_totWON = won;

        // Only the card for this client's own view changes the local profile; cards for other
        // players are stored for display only.
        if (playerID.isMine)
        {
            DATA_ConvertServerStats_toLocalStats(updatedEntry);
        }
    }
    
    /// <summary>
    /// Remembers the pre-match experience, then sends the permanent stats to the server, calling
    /// the RPC method directly when this instance is the server, because an RPC aimed at the server
    /// would not reach the server itself.
    /// </summary>
    public void uploadPlayerStatistics(NetworkViewID playerID)
    {
        GAMEManagement_Script.tmp_EXPERIENCE = dat_EXPERIENCE;

        if (Network.isServer)
        {
            SERVER_getClientPermaStats(playerID, dat_EXPERIENCE, dat_REPUTATION, dat_totKILLS, dat_totDEATHS, dat_totGAMES, dat_totFIRED, dat_totHITS, dat_totCHALLENGES, dat_totWON);
        }
        else
        {
            networkView.RPC("SERVER_getClientPermaStats", RPCMode.Server, playerID, dat_EXPERIENCE, dat_REPUTATION, dat_totKILLS, dat_totDEATHS, dat_totGAMES, dat_totFIRED, dat_totHITS, dat_totCHALLENGES, dat_totWON);                                                                                               
        }
    }

    /// <summary>
    /// Merges a server card into the local profile. The experience before merging goes to
    /// tmp_EXPERIENCE and the bonus to gainedEXP, presumably for the results screen. For example,
    /// server experience 1200 with bonus 150 gives dat_EXPERIENCE 1350 and gainedEXP 150.
    /// Reputation, resources and unlocks are not touched here.
    /// </summary>
    public void DATA_ConvertServerStats_toLocalStats(PlayerData requestedCard)
    {
        GAMEManagement_Script.gainedEXP = requestedCard.playerBonus;

        GAMEManagement_Script.tmp_EXPERIENCE = dat_EXPERIENCE;

        dat_EXPERIENCE = requestedCard.dat_EXPERIENCE + requestedCard.playerBonus;
        dat_totKILLS = requestedCard.dat_totKILLS;
        dat_totDEATHS = requestedCard.dat_totDEATHS;
        dat_totGAMES = requestedCard.dat_totGAMES;
        dat_totFIRED = requestedCard.dat_totFIRED;
        dat_totHITS = requestedCard.dat_totHITS;
        dat_totCHALLENGES = requestedCard.dat_totCHALLENGES;
        dat_totWON = requestedCard.dat_totWON;

        //Save after updating data
        save_PlayerData();
    }

    /// <summary>
    /// Turns every grouped reward into an unlock: flags for types 0 to 2 and added counts for
    /// accessories. Other types are dropped without effect, and the list is emptied afterwards so
    /// rewards cannot be claimed twice.
    /// </summary>
    public void ITEMS_Claim()
    {
        foreach (CS_ReceivedItem ILEntry in itemsGainedEntries)
        {
            if (ILEntry.itemType == 0)
            {
                // The variant is used directly as an index, so it must be below 30.
                unlockedColors[ILEntry.itemVariant] = true;
            }
            else if (ILEntry.itemType == 1)
            {
                unlockedBackGrounds[ILEntry.itemVariant] = true;
            }
            else if (ILEntry.itemType == 2)
            {
                unlockedForeGrounds[ILEntry.itemVariant] = true;
            }
            else if (ILEntry.itemType == 3)
            {
                unlockedAccessories[ILEntry.itemVariant] += ILEntry.itemCount;
            }
        }

        itemsGainedEntries.Clear();
        ITEMS_Processed = true;
    }

    /// <summary>
    /// Pays the stored list value instead of unlocking anything; ITEMS_calculateValueResource must
    /// have run on the current list first.
    /// </summary>
    public void ITEMS_Sell()
    {
        dat_RESOURCES += ITEMS_Value;

        itemsGainedEntries.Clear();
        ITEMS_Processed = true;
    }

    /// <summary>
    /// Each entry is worth 20% of its shop price times its count, truncated per entry. For example,
    /// 3 colours at a price of 50 add 30, while one accessory priced 7 gives 1.4 and adds only 1.
    /// </summary>
    public void ITEMS_calculateValueResource()
    {
        ITEMS_Value = 0;

        foreach (CS_ReceivedItem ILEntry in itemsGainedEntries)
        {
            if (ILEntry.itemType == 0)
            {
                ITEMS_Value += (int)((float)colorCosts * (float)ILEntry.itemCount * 0.2f);
            }
            else if (ILEntry.itemType == 1)
            {
                ITEMS_Value += (int)((float)emblemCosts * (float)ILEntry.itemCount * 0.2f);
            }
            else if (ILEntry.itemType == 2)
            {
                ITEMS_Value += (int)((float)emblemCosts * (float)ILEntry.itemCount * 0.2f);
            }
            else if (ILEntry.itemType == 3)
            {
                ITEMS_Value += (int)((float)AccessoryCosts[ILEntry.itemVariant] * (float)ILEntry.itemCount * 0.2f);
            }
        }
    }

    /// <summary>
    /// Handles a single found item immediately instead of through the grouped list. Selling here
    /// pays the full price times Amount rather than the 20% rate used for the grouped list.
    /// </summary>
    public void item_processFound(int Type, int Variant, int Amount, bool Sell)
    {
        if (Type == 0)
        {
            if (Sell)
            {
                dat_RESOURCES += (colorCosts * Amount);
            }
            else
            {
                // Amount goes through intToBool for flag types, while for accessories it is added
                // to the count.
                unlockedColors[Variant] = Amount.intToBool();
            }
        }
        else if (Type == 1)
        {
            if (Sell)
            {
                dat_RESOURCES += (emblemCosts * Amount);
            }
            else
            {
                unlockedBackGrounds[Variant] = Amount.intToBool();
            }
        }
        else if (Type == 2)
        {
            if (Sell)
            {
                dat_RESOURCES += (emblemCosts * Amount);
            }
            else
            {
                unlockedForeGrounds[Variant] = Amount.intToBool();
            }
        }
        else if (Type == 3)
        {
            if (Sell)
            {
                dat_RESOURCES += (AccessoryCosts[Variant] * Amount);
            }
            else
            {
                unlockedAccessories[Variant] += Amount;
            }
        }
    }

    /// <summary>
    /// Replaces the whole key configuration with the stored array; GET_profileData checks its
    /// length afterwards.
    /// </summary>
    public void loadKeyConfiguration()
    {
        PlayerConfiguration.playerKeyConfig = PlayerPrefsX.GetStringArray("PlayerConfiguration");
    }

    /// <summary>
    /// The key codes are rebuilt from the configuration even when saving fails, so the current
    /// session still uses the new keys.
    /// </summary>
    public void saveKeyConfiguration()
    {
        if (!PlayerPrefsX.SetStringArray("PlayerConfiguration", PlayerConfiguration.playerKeyConfig))
            Debug.LogError("Could not save config.");

        PlayerConfiguration.setKeyCodes();
    }

    /// <summary>
    /// Order matters: configurations are set up first, options and keys are loaded next, the
    /// defaults replace a stored key list that is empty or has a different length from the
    /// remappable button list, and only then are the key codes applied.
    /// </summary>
    public void GET_profileData()
    {
        PlayerConfiguration.InitializeConfigurations();

        //load Options
        loadGameOptions();

        //load keys
        loadKeyConfiguration();

        if (PlayerConfiguration.playerKeyConfig.Length < 1 || 
            PlayerConfiguration.playerKeyConfig.Length != PlayerConfiguration.remappableButtnsInfo.Length)
        {
            PlayerConfiguration.loadDefaultKeys();
        }

        PlayerConfiguration.setKeyCodes();
        
    }

    /// <summary>
    /// Restores game and graphics options from two stored arrays whose layout must match
    /// saveGameOptions index for index.
    /// </summary>
    public void loadGameOptions()
    {
        float[] validArrayFloats = new float[21];
        string[] validArrayStrings = new string[10];

        float[] tmpArray = PlayerPrefsX.GetFloatArray("saveGameOpts_flts");

        // The float array must hold exactly 21 values. Otherwise every PlayerPrefs key is wiped,
        // including saved player data, and the current in-memory options are written back as the
        // new stored options.
        if (tmpArray.Length == validArrayFloats.Length)
        {
            validArrayFloats = tmpArray;
        }
        else
        {
            PlayerPrefs.DeleteAll();
            saveGameOptions();
            return;
        }

        string[] tmpArraystr = PlayerPrefsX.GetStringArray("saveGameOpts_strs");

        if (tmpArraystr.Length == validArrayStrings.Length)
        {
            validArrayStrings = tmpArraystr;
        }
        else
        {
            // A wrong string count also wipes all PlayerPrefs, but returns without writing
            // anything back, and the floats read above are not applied.
            PlayerPrefs.DeleteAll();
            return;
        }


        // bools
        GAMEManagement_Script.MATCH_MapVoting = PlayerPrefsX.GetBool("MATCH_MapVoting");

        //Server Options
        if (validArrayFloats.Length > 0)
        {
            // Whole-number settings are stored as floats and cast back with truncation.
            GAMEManagement_Script.MATCH_NumOfLives = ((int)validArrayFloats[0]);
            GAMEManagement_Script.MATCH_RespawnTime = ((int)validArrayFloats[1]);
            GAMEManagement_Script.MATCH_SuicideSpawnPenalty = ((int)validArrayFloats[2]);
            GAMEManagement_Script.MATCH_vehicleRespawnTime = ((int)validArrayFloats[3]);
            GAMEManagement_Script.currentGameMode = ((int)validArrayFloats[4]);
            GAMEManagement_Script.MATCH_pointsLimit = ((int)validArrayFloats[5]);
            GAMEManagement_Script.startingMatchTime = ((int)validArrayFloats[6]);
            GAMEManagement_Script.currentStartWeap = ((int)validArrayFloats[7]);
            GAMEManagement_Script.currentSecondaryWeap = ((int)validArrayFloats[8]);
            GAMEManagement_Script.GAME_HostedMap = ((int)validArrayFloats[9]);
            GAMEManagement_Script.gfxOpt_ScreenWidth = (validArrayFloats[10]);
            GAMEManagement_Script.gfxOpt_ScreenHeight = (validArrayFloats[11]);
            GAMEManagement_Script.gfxOpt_Shadow = (validArrayFloats[12]);
            GAMEManagement_Script.gfxOpt_Aliasing = (validArrayFloats[13]);
            GAMEManagement_Script.gfxOpt_Anisotropy = (validArrayFloats[14]);
            GAMEManagement_Script.gfxOpt_texQuality = (validArrayFloats[15]);
            GAMEManagement_Script.gfxOpt_modelDetail = (validArrayFloats[16]);
            GAMEManagement_Script.gfxOpt_vfxDetail = (validArrayFloats[17]);
            GAMEManagement_Script.gfxOpt_worldDetail = (validArrayFloats[18]);
            GAMEManagement_Script.audOpt_SfxVol = (validArrayFloats[19]);
            GAMEManagement_Script.audOpt_MusicVol = (validArrayFloats[20]);
        }
        //strings
        if (validArrayStrings.Length > 0)
        {
            NETManagement_Script.NET_ServerName = validArrayStrings[0];
            GAMEManagement_Script.NET_ServerPassword = validArrayStrings[1];
            GAMEManagement_Script.MATCH_ItemsOnMap = (validArrayStrings[2]);
            GAMEManagement_Script.MATCH_NumOfFlags = (validArrayStrings[3]);
            GAMEManagement_Script.MATCH_FriendlyFire = (validArrayStrings[4]);
            GAMEManagement_Script.NET_DirectConnectIP = validArrayStrings[5];

            // In the web player the window mode from storage is ignored in favour of the web
            // player defaults.
            if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                GAMEManagement_Script.setWebPlayerDefaults();
            }
            else
            {
                GAMEManagement_Script.gfxOptStr_WinModeState = (validArrayStrings[6]);
            }

            GAMEManagement_Script.gfxOptStr_VsyncState = (validArrayStrings[7]);

            // String index 8 is not read back here.
            if (validArrayStrings.Length >= 10)
                GAMEManagement_Script.gfxOptStr_CamModeState = validArrayStrings[9];
        }

        // Applies the loaded preferences; reached only when both arrays passed their length
        // checks.
        GAMEManagement_Script.processSelectedPreferenceOpts();
    }

    /// <summary>
    /// Writes options in the fixed layout loadGameOptions expects: 21 floats, 10 strings and a
    /// separate map-voting flag. Integer settings are widened to float for storage.
    /// </summary>
    public void saveGameOptions()
    {
        float[] validArrayFloats = new float[21];
        string[] validArrayStrings = new string[10];

        //bools
        PlayerPrefsX.SetBool("MATCH_MapVoting", GAMEManagement_Script.MATCH_MapVoting);

        //Server Options
        validArrayFloats[0] = GAMEManagement_Script.MATCH_NumOfLives;
        validArrayFloats[1] = GAMEManagement_Script.MATCH_RespawnTime;
        validArrayFloats[2] = GAMEManagement_Script.MATCH_SuicideSpawnPenalty;
        validArrayFloats[3] = GAMEManagement_Script.MATCH_vehicleRespawnTime;
        validArrayFloats[4] = GAMEManagement_Script.currentGameMode;
        validArrayFloats[5] = GAMEManagement_Script.MATCH_pointsLimit;
        validArrayFloats[6] = GAMEManagement_Script.startingMatchTime;
        validArrayFloats[7] = GAMEManagement_Script.currentStartWeap;
        validArrayFloats[8] = GAMEManagement_Script.currentSecondaryWeap;
        validArrayFloats[9] = GAMEManagement_Script.GAME_HostedMap;
        validArrayFloats[10] = GAMEManagement_Script.gfxOpt_ScreenWidth;
        validArrayFloats[11] = GAMEManagement_Script.gfxOpt_ScreenHeight;
        validArrayFloats[12] = GAMEManagement_Script.gfxOpt_Shadow;
        validArrayFloats[13] = GAMEManagement_Script.gfxOpt_Aliasing;
        validArrayFloats[14] = GAMEManagement_Script.gfxOpt_Anisotropy;
        validArrayFloats[15] = GAMEManagement_Script.gfxOpt_texQuality;
        validArrayFloats[16] = GAMEManagement_Script.gfxOpt_modelDetail;
        validArrayFloats[17] = GAMEManagement_Script.gfxOpt_vfxDetail;
        validArrayFloats[18] = GAMEManagement_Script.gfxOpt_worldDetail;
        validArrayFloats[19] = GAMEManagement_Script.audOpt_SfxVol;
        validArrayFloats[20] = GAMEManagement_Script.audOpt_MusicVol;

        //strings
        validArrayStrings[0] = NETManagement_Script.NET_ServerName;
        validArrayStrings[1] = GAMEManagement_Script.NET_ServerPassword;
        validArrayStrings[2] = GAMEManagement_Script.MATCH_ItemsOnMap;
        validArrayStrings[3] = GAMEManagement_Script.MATCH_NumOfFlags;
        validArrayStrings[4] = GAMEManagement_Script.MATCH_FriendlyFire;
        validArrayStrings[5] = GAMEManagement_Script.NET_DirectConnectIP;
        validArrayStrings[6] = GAMEManagement_Script.gfxOptStr_WinModeState;
        validArrayStrings[7] = GAMEManagement_Script.gfxOptStr_VsyncState;
        // Index 8 always holds "1" so the string array keeps its length of 10.
        validArrayStrings[8] = "1";

        validArrayStrings[9] = GAMEManagement_Script.gfxOptStr_CamModeState;

        // Failures are only logged; the method carries on and saves the string array anyway.
        if (!PlayerPrefsX.SetFloatArray("saveGameOpts_flts", validArrayFloats))
            Debug.LogError("Could not save saveGameOpts_flts.");

        if (!PlayerPrefsX.SetStringArray("saveGameOpts_strs", validArrayStrings))
            Debug.LogError("Could not save saveGameOpts_strs.");

    }

    //load character data
    public void load_PlayerData()
    {
        int dataIndex = 0;

        float[] validArray_floats = new float[12];
		
		float[] tmpArray = PlayerPrefsX.GetFloatArray("savePlayerData_flts");
		
		if(tmpArray.Length == validArray_floats.Length)
	    {
	    	validArray_floats = tmpArray;
	    }
	    else
	    {
		    PlayerPrefs.DeleteAll();
		    return;
	    }
        
        if (validArray_floats.Length > 0) 
        {
            // Stats are stored as floats, so they are cast back and truncated to whole numbers.
            dat_EXPERIENCE = ((int) validArray_floats[0]);
            dat_RESOURCES = ((int) validArray_floats[1]);
            dat_REPUTATION = ((int) validArray_floats[2]);
			
			dat_totKD = ((int) validArray_floats[3]);
			dat_totKILLS = ((int) validArray_floats[4]);
			dat_totDEATHS = ((int) validArray_floats[5]);
			dat_totGAMES = ((int) validArray_floats[6]);
			
			dat_totFIRED = ((int) validArray_floats[8]);
			dat_totHITS = ((int) validArray_floats[9]);
			dat_totCHALLENGES = ((int) validArray_floats[10]);
			dat_totWON = ((int) validArray_floats[11]);
			            
        }
						
		GAMEManagement_Script.GAME_playerSelectedColorArr = PlayerPrefsX.GetIntArray("GAME_playerSelectedColorArr");
        GAMEManagement_Script.GAME_playerSelectedIconArr = PlayerPrefsX.GetIntArray("GAME_playerSelectedIconArr");
        
        // Assumes the stored icon array holds at least two entries; the logo preview starts from
        // the saved selection.
        GAMEManagement_Script.logoPrev_Arr[0] = GAMEManagement_Script.GAME_playerSelectedIconArr[0];
        GAMEManagement_Script.logoPrev_Arr[1] = GAMEManagement_Script.GAME_playerSelectedIconArr[1];

        GAMEManagement_Script.GAME_playerSelectedAccessory = PlayerPrefsX.GetIntArray("GAME_playerSelectedAccessory");
        GAMEManagement_Script.GAME_playerSelectedChallenge = PlayerPrefs.GetInt("GAME_playerSelectedChallenge");
 
		GAMEManagement_Script.GAME_playerSelectedAbility = PlayerPrefs.GetInt("GAME_playerSelectedAbility");
		GAMEManagement_Script.GAME_playerSelectedEquipment = PlayerPrefs.GetInt("GAME_playerSelectedEquipment");

        // The unlock arrays are replaced by whatever length was stored, so later code that indexes
        // up to 30 relies on the saved arrays having that length.
        unlockedColors = PlayerPrefsX.GetBoolArray("unlockedColors");
        unlockedAccessories = PlayerPrefsX.GetIntArray("unlockedAccessories");
        
        unlockedForeGrounds = PlayerPrefsX.GetBoolArray("unlockedForeGrounds");
        unlockedBackGrounds = PlayerPrefsX.GetBoolArray("unlockedBackGrounds");
        
        unlockedEquipments = PlayerPrefsX.GetBoolArray("unlockedEquipments");

        unlockedChallenges = PlayerPrefsX.GetBoolArray("unlockedChallenges");

        // Recomputed from scratch: 5 plus one for each unlocked challenge from index 4 to 29. For
        // example, with only challenges 4 and 7 unlocked the total is 7.
        totalUnlockedChallengeMedals = 5;
        for (dataIndex = 4; dataIndex < 30; dataIndex++)
        {
            if (unlockedChallenges[dataIndex])
            {
                totalUnlockedChallengeMedals++;
            }
        }
    }

    /// <summary>
    /// Resets the profile to a new player's state and saves it immediately, overwriting the stored
    /// profile.
    /// </summary>
    public void ClearAll()
    {
        //reset main stats
        dat_EXPERIENCE = 0;
        dat_RESOURCES = 0;
        dat_REPUTATION = 1;

        dat_totKD = 0;
        dat_totKILLS = 0;
        dat_totDEATHS = 0;
        dat_totGAMES = 0;

        dat_totFIRED = 0;
        dat_totHITS = 0;
        dat_totCHALLENGES = 0;
        dat_totWON = 0;

        totalUnlockedChallengeMedals = 5;
		
		//personalitems
		for(int i = 0; i < GAMEManagement_Script.GAME_playerSelectedColorArr.Length; i++)
		{
			GAMEManagement_Script.GAME_playerSelectedColorArr[i] = 0;
		}
		
		for(int i = 0; i < GAMEManagement_Script.GAME_playerSelectedIconArr.Length; i++)
		{
			GAMEManagement_Script.GAME_playerSelectedIconArr[i] = 0;
		}
		
		for(int i = 0; i < GAMEManagement_Script.GAME_playerSelectedAccessory.Length; i++)
		{
			GAMEManagement_Script.GAME_playerSelectedAccessory[i] = 0;
		}
		
		GAMEManagement_Script.GAME_playerSelectedChallenge = 0;
		GAMEManagement_Script.GAME_playerSelectedAbility = 0;
		
		GAMEManagement_Script.GAME_playerSelectedEquipment = 0;

        //unlock items
        for (int i2 = 0; i2 < unlockedColors.Length; i2++)
        {
            unlockedColors[i2] = false;
        }
        // Accessories with a price of 0 start with 5 in stock and all others with none;
        // AccessoryCosts must be at least as long as unlockedAccessories.
        for (int i2 = 0; i2 < unlockedAccessories.Length; i2++)
        {
            if (AccessoryCosts[i2] == 0)
            {
                unlockedAccessories[i2] = 5;
            }
            else
            {
                unlockedAccessories[i2] = 0;
            }
        }
		for (int i2 = 0; i2 < unlockedForeGrounds.Length; i2++) 
		{ 
			unlockedForeGrounds[i2] = false; 
		}
		
		for (int i2 = 0; i2 < unlockedBackGrounds.Length; i2++) 
		{ 
			unlockedBackGrounds[i2] = false; 
		}

        for (int i2 = 0; i2 < unlockedEquipments.Length; i2++)
        {
            unlockedEquipments[i2] = false;
        }

        // Equipment slot 0 stays unlocked, so a reset player still has starting equipment.
        unlockedEquipments[0] = true;

        // Challenges 0 to 3 keep their state; only later challenges are locked, which matches the
        // base count of 5 set above.
        for (int i2 = 4; i2 < unlockedChallenges.Length; i2++)
        {
            unlockedChallenges[i2] = false;
        }

        save_PlayerData();
    }
    
    // save character data        
    public void save_PlayerData()
    {
        // Uses the same 12-slot layout that load_PlayerData reads; the array length must stay 12
        // or the next load will wipe PlayerPrefs.
        float[] validArray_floats = new float[12];
        
        validArray_floats[0] = dat_EXPERIENCE;
        validArray_floats[1] = dat_RESOURCES;
        validArray_floats[2] = dat_REPUTATION;
		
		validArray_floats[3] = dat_totKD;
		validArray_floats[4] = dat_totKILLS;
		validArray_floats[5] = dat_totDEATHS;
		validArray_floats[6] = dat_totGAMES;
		
		validArray_floats[8] = dat_totFIRED;
		validArray_floats[9] = dat_totHITS;
		validArray_floats[10] = dat_totCHALLENGES;
		validArray_floats[11] = dat_totWON;
       
        if (!PlayerPrefsX.SetFloatArray("savePlayerData_flts", validArray_floats))
            Debug.LogError("Could not save savePlayerData_flts.");

		//save data
		if(!PlayerPrefsX.SetIntArray("GAME_playerSelectedColorArr", GAMEManagement_Script.GAME_playerSelectedColorArr))
            Debug.LogError("Could not save GAMEManagement_Script.GAME_playerSelectedColorArr.");

        if (!PlayerPrefsX.SetIntArray("GAME_playerSelectedIconArr", GAMEManagement_Script.GAME_playerSelectedIconArr))
            Debug.LogError("Could not save GAMEManagement_Script.GAME_playerSelectedIconArr.");

		if(!PlayerPrefsX.SetIntArray("GAME_playerSelectedAccessory", GAMEManagement_Script.GAME_playerSelectedAccessory)) 
			Debug.LogError("Could not save GAMEManagement_Script.GAME_playerSelectedAccessory.");

        PlayerPrefs.SetInt("GAME_playerSelectedChallenge", GAMEManagement_Script.GAME_playerSelectedChallenge);
        PlayerPrefs.SetInt("GAME_playerSelectedAbility", GAMEManagement_Script.GAME_playerSelectedAbility);

        PlayerPrefs.SetInt("GAME_playerSelectedEquipment", GAMEManagement_Script.GAME_playerSelectedEquipment);
            
        if(!PlayerPrefsX.SetBoolArray("unlockedColors", unlockedColors)) 
            Debug.LogError("Could not save unlockedColors.");

        if (!PlayerPrefsX.SetIntArray("unlockedAccessories", unlockedAccessories)) 
            Debug.LogError("Could not save unlockedAccessories.");

		if (!PlayerPrefsX.SetBoolArray("unlockedForeGrounds", unlockedForeGrounds)) 
            Debug.LogError("Could not save unlockedForeGrounds.");

        if (!PlayerPrefsX.SetBoolArray("unlockedBackGrounds", unlockedBackGrounds))
            Debug.LogError("Could not save unlockedBackGrounds.");

        if (!PlayerPrefsX.SetBoolArray("unlockedEquipments", unlockedEquipments))
            Debug.LogError("Could not save unlockedEquipments.");

        if (!PlayerPrefsX.SetBoolArray("unlockedChallenges", unlockedChallenges))
            Debug.LogError("Could not save unlockedChallenges.");
    }
}
