/*
 * Holds an empty behaviour, and one that locks the cursor at start and relocks it on left click.
 */
using UnityEngine;

public class AnimScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
}


public class ScreenLock : MonoBehaviour
{
	void Start()
	{
		Screen.lockCursor = true;
	}
	
	void Update()
	{
		if(Screen.lockCursor == false && Input.GetMouseButtonDown(0))
			Screen.lockCursor = true;
	}
}
