using UnityEngine;

/// <summary>
/// Turret that sizes its laser beam to the first thing in front of it and fires a rocket at players
/// entering its trigger.
/// </summary>
public class TripTurret : MonoBehaviour {
	
	private Transform Laser;
	private Transform Launcher;
	public GameObject RocketOBJ;
	
	
	// Use this for initialization
	void Start () {
		Laser = transform.Find("Laser");
		Launcher = transform.Find("Launcher");
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(transform.position, transform.forward, out hit, 10000f);
		// Z scale is negated so the beam stretches along the forward ray; on a miss hit.distance
		// is 0 and the beam collapses.
		Laser.localScale = new Vector3(1, 1, -hit.distance);
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player"){
			// if the player has camo set
			
			PlayerScript_main pScript = col.gameObject.GetComponent<PlayerScript_main>();
			// A player without camo in ability slot 0 is always fired on; a camo player only when
			// the cloak is off.
			if(pScript.abilityArray[0].type != "camo"){
				Instantiate(RocketOBJ, Launcher.position, Launcher.rotation);
			} else {
				// if has active cloak
				if(pScript.charAbilityEnabled[0]){
					
				}else{
					Instantiate(RocketOBJ, Launcher.position, Launcher.rotation);
				}
			}
		}
	}
}
