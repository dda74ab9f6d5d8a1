// Stand-in for MeleeWeaponTrail (community script, not its code): the trail a melee weapon leaves while Emit is on.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour {
	public bool Emit;
}
