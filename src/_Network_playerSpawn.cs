/*
 * Spawns the local player once a game level is ready. OnLevelWasLoaded and the RECEIVED_GAMEDATA
 * flag arm Update, which starts a coroutine that plays the co-op intro, may open team selection,
 * and then network-instantiates the player prefab. The host only needs the level loaded, while a
 * client also waits for the game data flag. GetSpawnPosNRot picks a spawn point position for a
 * team. cl_SendInitialDataToServer forwards the player's login details to the server, by a direct
 * call on the host or an RPC from a client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class _Network_playerSpawn : MonoBehaviour
{
    public GameObject playerPrefab;

    public GameObject[] spawnSpotsArray = new GameObject[16];
    int spawnIndexer = 0;
    public GameObject[] tmpSpawnSpotsArr;
    private GameObject GameManagement_Object;
    public _NetworkManagement NETManagement_Script;
    public _globalGameSetup GAMEManagement_Script;
    public NetworkViewID initialPlayerViewID;
    public bool LOADED_GAMELEVEL = false;
    public bool RECEIVED_GAMEDATA = false;

    int player_isNEW = 1;
 
    void Awake()
    {
    }

    //On Server created or joined 
    void OnServerInitialized()
    {
    }

    /// <summary>
    /// The host runs the server handler directly, while clients send the same four values as an RPC
    /// to the server.
    /// </summary>
    public void cl_SendInitialDataToServer(NetworkViewID playerID)
    {
        if (Network.isServer)
        {
            NETManagement_Script.sendInitialClientDataToServer(playerID,
                                                               NETManagement_Script.playerName,
                                                               NETManagement_Script.playerPassHash,
                                                               NETManagement_Script.playerLoginHash);
        }
        else
        {
             NETManagement_Script.networkView.RPC("sendInitialClientDataToServer",
                                                 RPCMode.Server,
                                                 playerID,
                                                 NETManagement_Script.playerName,
                                                 NETManagement_Script.playerPassHash,
                                                 NETManagement_Script.playerLoginHash);
        }

    }
 
    void OnConnectedToServer()
    {
    }

    /// <summary>
    /// Waits until the co-op intro ends, polling each frame and letting the jump key cut it short.
    /// It then switches to team selection for team modes outside the lobby, waits one more frame
    /// and spawns.
    /// </summary>
    IEnumerator GAME_cl_initPlayerCreation_onlevelload()
    {
        if (GAMEManagement_Script.GAME_isCOOP)
        {
            GAMEManagement_Script.EXTScript.CAMmanager.StartCoroutine("doExtraction_intro");

            while (!GAMEManagement_Script.EXTScript.CAMmanager.introductionComplete)
            {
                if (Input.GetKeyDown(PlayerConfiguration.KeyJUMP))
                {
                    GAMEManagement_Script.EXTScript.CAMmanager.StopIntroduction();
                }
                yield return null;
            }
        }


        if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame &&
            GAMEManagement_Script.GAMEcurrentState != GAMEManagement_Script.GameState_Lobby)
        {
            GAMEManagement_Script.currentGameMenu = GAMEManagement_Script.GameMenu_TeamSelect;
        }
        
        yield return null;

        Spawnplayer(Network.player);
    }

    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName != "MainMenu" )
        {
            LOADED_GAMELEVEL = true;
        }
    }

    /// <summary>
    /// In free-for-all modes it collects every scene object whose name starts with "SpawnSpot"; in
    /// team modes it collects objects named exactly "SpawnSpot" plus the team number. It then
    /// returns one of them at random. Only the position is returned, and with no matches the result
    /// is Vector3.zero.
    /// </summary>
    public Vector3 GetSpawnPosNRot(int RequestedTeam)
    {
        GameObject[] SpawnSpots;
        List<GameObject> SpawnList = new List<GameObject>();
        string requestedSpawnSpot = "SpawnSpot" + RequestedTeam;
        SpawnSpots = MonoBehaviour.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        spawnIndexer = 0;

        foreach (GameObject go in SpawnSpots)
        {

            if (!GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
            {
                if (go.name.StartsWith("SpawnSpot"))
                {
                    SpawnList.Add(go);
                    spawnIndexer++;

                }

            }
            else
            {
                if (go.name == requestedSpawnSpot)
                {
                    SpawnList.Add(go);
                    spawnIndexer++;
                }
            }
        }

        //FFA GAME_MODE PICKS RANDOM SPAWN SPOTS
        //TDM GAME_MODE PICKS FROM THE APPROPRIATE SPAWN SPOTS
        spawnIndexer = Mathf.Abs(UnityEngine.Random.Range(0, spawnIndexer));


        // The integer Random.Range above excludes its upper bound, so with 3 matches the index is
        // 0, 1 or 2. With no matches it is 0, and the count check below skips the lookup.
        Vector3 newPos = Vector3.zero;

        if (SpawnList.Count > 0)
        {
            newPos = SpawnList[spawnIndexer].transform.position;
        }

        return newPos;
    }
 
    public void Spawnplayer(NetworkPlayer newPlayer)
    {
  
        // The player is created far above the level at (0, 999999, 9) in network group 0, and its
        // view ID is kept in initialPlayerViewID.
        GameObject newPlayerGO = Network.Instantiate(playerPrefab,
                                                    new Vector3(0,999999,9),
                                                    transform.rotation, 
                                                    0) as GameObject;
        
       
        initialPlayerViewID = newPlayerGO.networkView.viewID;
    }
 
    void OnDisconnectedFromServer( NetworkDisconnection info ) 
    {
        player_isNEW = 1;

    }
 
    void Start()
    {
    }
 
    void Update()
    {
        // if host spawns before level has loaded, then we need to check if both boolean are set. 
        if (( Network.isServer &  LOADED_GAMELEVEL) 
            || (Network.isClient & LOADED_GAMELEVEL & RECEIVED_GAMEDATA ))
        {
            if (!GAMEManagement_Script.GAME_isDEDICATED )
            {
                //initial spawn management
                StartCoroutine(GAME_cl_initPlayerCreation_onlevelload());

            }
            // Both flags are cleared after one pass, so the spawn coroutine starts only once per
            // level load. A dedicated server clears them without spawning.
            LOADED_GAMELEVEL = false;
            RECEIVED_GAMEDATA = false;
        }
    }
}
