// The weapons lying on a multiplayer map (WeaponPickupScript with isMapWeap): a body like pickupsManager.pickupPrefab, built in
// the scene so its NetworkView gets a scene id; taken with the use key, back after the weapon's respawn time; blank art.
using UnityEngine;

public static partial class Scenes
{
	// Each map calls this at the end of its build: a weapon type (weaponCore.weapArray index) at each spot.
	internal static void MapWeapons(params (int type, Vector3 pos)[] weapons) {
		foreach (var (type, pos) in weapons) {
			var go = new GameObject("pckup_Weapon");
			Physical(go, new Vector3(1, 0.5f, 2)); go.transform.position = pos;
			go.AddComponent<WeaponPickupScript>().typeOfWeapon = type;
		}
	}
}
