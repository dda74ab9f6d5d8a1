/*
 * Hides this spawn marker by destroying its renderer. On a networked level with two teams it
 * renames SpawnSpot2 to SpawnSpot0 and SpawnSpot3 to SpawnSpot1, so the extra spawns join the two
 * team spawn names.
 */
using UnityEngine;

public class SpawnerManager : MonoBehaviour {
    // Use this for initialization
    void Start() {
		Destroy (renderer);  //travel in-game-spawner objects kill the visirenderer
    }
	//is called when this is a NETWORKED level which has been loaded, via server/client
	void OnNetworkLoadedLevel(_globalGameSetup GAMEManager) {						
		//if we have only 2 teams, map the extra spawns onto RED/BLUE
		if (GAMEManager.MATCH_NumberOfTeams == 2 & gameObject.name == "SpawnSpot2") {
			gameObject.name = "SpawnSpot0";
		}
		if (GAMEManager.MATCH_NumberOfTeams == 2 & gameObject.name == "SpawnSpot3") {
			gameObject.name = "SpawnSpot1";
		}
    }
	
	void Update () {
	}
}
