using UnityEngine;

//////////// basic player equipment class
public class CS_playerEquipment {
	
	// Name of the Equipment
	public string equipmentName;

	// object containing the deployables PB, PE
	public GameObject equipmentObject;
	
	/// <summary>
	/// Sound played when the equipment is first used.
	/// </summary>
	public AudioClip initSfx;
	
	public string animName;

	//Index ID
	public int equipmentID;
	
	//How long must the player wait if they attempt to use this equipment
	public float equipmentRechargeTime;
	
	//determines if the equipment will need its own PB, PE
	public bool equipmentisProjectile;
	
	/// <summary>
	/// Marks equipment placed into the world rather than used on the player.
	/// </summary>
	public bool isDeployable;
	
	public string type;
	
	public string desc;
	
	/// <summary>
	/// Seconds a placed piece stays before it expires; 60 unless changed.
	/// </summary>
	public float equipmentLifeTime = 60f;
	
	/// <summary>
	/// isDeployable, type, desc and equipmentisProjectile are not set here and must be assigned
	/// after construction.
	/// </summary>
	public CS_playerEquipment(string name, GameObject prefab, int ID, AudioClip Sfx, float rchrge, string aname) {
		equipmentName = name;
		this.equipmentObject = prefab;
		initSfx = Sfx;
		equipmentID = ID;
		equipmentRechargeTime=rchrge;
		animName=aname;
	}
}
