using UnityEngine;

/// <summary>
/// Links a score zone to an objective through GameObjectScript and gameObjectID; both stay unset
/// until assigned.
/// </summary>
public class ObjectiveScoreZone_Script : MonoBehaviour {
	
	public GameObjectiveScript GameObjectScript;
	public int gameObjectID=-1;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
