/*
 * Weapon type based on weaponCore that adds a single Light reference.
 */
using UnityEngine;

public class pistol : weaponCore {



    public Light fireSound;
}
