using UnityEngine;

/// <summary>
/// Currently holds no behaviour; all callbacks are empty.
/// </summary>
public class GameCameraManager : MonoBehaviour
{
	
	private void OnGUI()
	{
		
	}
	
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
}
