/*
 * Drives a two-leaf sliding door. Start records each leaf's closed position and an open one 1.05
 * local units along its forward axis, backward for door1 and forward for door2. The public calls
 * only set target positions, and Update moves both leaves toward them at 5.5 units/s. As the
 * tier-2 door it also reports to BootCampManager: it sets tier2DoorActive while opened on a timer,
 * and Close starts tier 3.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	
	private Transform door1;
	private Vector3 door1TargetPos;
	private Vector3 door1OpenPos;
	private Vector3 door1ClosePos;
	
	private Transform door2;
	private Vector3 door2TargetPos;
	private Vector3 door2OpenPos;
	private Vector3 door2ClosePos;
	
	private BootCampManager BCMScript;

	public bool tier1Door;
    public bool tier2Door;
    public bool tier3Door;
	
	public AudioClip sfxOpen;
	public AudioClip sfxClose;
	
	
	void Start () {

		BCMScript = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
		door1 = transform.Find("i_door1");//get the trasnform pos
		door1TargetPos = door1.position;
		
		door1ClosePos = door1.position;//remember this position
		door1OpenPos = door1.TransformPoint((-Vector3.forward) * 1.05f);
		
		
		door2 = transform.Find("i_door2");//get the trasnform pos
		door2TargetPos = door2.position;
		
		door2ClosePos = door2.position;//remember this position
		door2OpenPos = door2.TransformPoint((Vector3.forward) * 1.05f);
	}

	public void Open()
	{
		audio.clip = sfxOpen;
		audio.Play();
		door1TargetPos = door1OpenPos;
		door2TargetPos = door2OpenPos;
	}
	
	public void Open_thenCloseOnTimer(float time)
	{
		Open();
		
		// time is in seconds; a later Open or Close does not cancel this pending call.
		Invoke("remoteClose", time);
		
		if (tier2Door) BCMScript.tier2DoorActive = true;
	}
	
	public void remoteClose()
	{
		audio.clip = sfxClose;
		audio.Play();
		door1TargetPos = door1ClosePos;
		door2TargetPos = door2ClosePos;
		
		// Once tier 3 has begun, the flag is left set.
		if (tier2Door && !BCMScript.tier3Started) BCMScript.tier2DoorActive = false;
	}
	
	
	public void Close()
	{
		audio.clip = sfxClose;
		audio.Play();
		door1TargetPos = door1ClosePos;
		door2TargetPos = door2ClosePos;
		
        if (tier2Door)//this is special case when we need to use the door with out the nade
        {
        	BCMScript.initializeTier3();
			
			// doorUseageAmount makes the mobility medal a one-time award.
			if (BCMScript.doorUseageAmount == 0)
			{
				BCMScript.issueMedal((int)Medals.BC_mobility);
				BCMScript.doorUseageAmount++;
			}
        }

	}
	
	
	// Update is called once per frame
	void Update () {
		door1.position = Vector3.MoveTowards(door1.position,door1TargetPos,5.5f * Time.deltaTime);
		door2.position = Vector3.MoveTowards(door2.position,door2TargetPos,5.5f * Time.deltaTime);
	}
}
