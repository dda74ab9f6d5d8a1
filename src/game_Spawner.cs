using UnityEngine;

/// <summary>
/// Team marks which side may use this spawn point.
/// </summary>
public class game_Spawner : MonoBehaviour {

public int Team;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
