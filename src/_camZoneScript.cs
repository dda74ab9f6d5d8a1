using UnityEngine;

/// <summary>
/// Trigger zone with no behaviour yet; entering it does nothing.
/// </summary>
public class _camZoneScript : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
	
	private void OnTriggerEnter(Collider collision)
	{
	
	}
}
