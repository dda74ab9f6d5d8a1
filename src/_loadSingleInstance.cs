/*
 * On Awake, instantiates the MasterGameObject prefab at the origin and names it
 * "_GlobalGameSetup", unless an object with that name already exists in the scene.
 */
using UnityEngine;

public class _loadSingleInstance : MonoBehaviour {
	bool created;
	
	public GameObject MasterGameObject;
	
	void Awake() {
		created = false;
		instantiateSingleInstance();
	}
	
	void instantiateSingleInstance() {
		if (!GameObject.Find("_GlobalGameSetup")) {
			MasterGameObject = Instantiate(MasterGameObject, Vector3.zero, Quaternion.identity) as GameObject;
			MasterGameObject.name = "_GlobalGameSetup";
		}
	}
	
	void Update() {
		if ((!created) && (Camera.mainCamera!=null)) {
			created = true;
		}
	}
}
