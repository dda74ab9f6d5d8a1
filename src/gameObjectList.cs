/*
 * Holds a public GameObject array, which Unity serializes so it can be filled in the inspector.
 */
using UnityEngine;

public class gameObjectList : MonoBehaviour {
	public GameObject[] list;
}
