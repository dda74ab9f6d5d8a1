/// <summary>
/// Weapon slots by their index in weaponCore.weapArray.
/// </summary>
public enum WeaponType { AssaultRifle = 2, Shotgun = 5, CombatRifle = 7 }
