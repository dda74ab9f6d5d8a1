/*
 * Marks its GameObject at Start so it survives every later scene load.
 */
using UnityEngine;

public class SurviveLoading : MonoBehaviour {
	

	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
	
	}
}
