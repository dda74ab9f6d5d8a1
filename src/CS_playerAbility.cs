/*
 * Holds one ability's data: name, prefab, ID and whether it is a projectile, with optional use and
 * recharge times. The fields type, desc and icon are not set by either constructor.
 */
using UnityEngine;

///////////// basic ability class , contains meta-data of the different abilities available
public class CS_playerAbility {
	
	public string abilityName;
	public GameObject abilityObject;
	public int abilitytID;
	
	public float abilityUseageTime;
	public float abilityRechargeTime;

	public bool abilityisProjectile;
	
	public string type;
	public string desc;
	
	public Texture2D icon;
	
	/// <summary>
	/// This constructor leaves abilityUseageTime and abilityRechargeTime at their default of 0.
	/// </summary>
	public CS_playerAbility(string name, GameObject prefab, int ID, bool projectile) {
		abilityName = name;
		abilityObject = prefab;
		abilitytID = ID;
		abilityisProjectile = projectile;
	}
	
	public CS_playerAbility(string name, GameObject prefab, int ID, float uptime, float dwntime, bool projectile) {
		abilityName = name;
		abilityObject = prefab;
		abilitytID = ID;

		abilityUseageTime = uptime;
		abilityRechargeTime = dwntime;
		
		abilityisProjectile = projectile;
	}
}
