/// <summary>
/// Bootcamp perfection medals by their index in BootCampManager.BC_MedalNames.
/// </summary>
public enum Medals { BC_mobility = 6, BC_jump = 7, BC_frag = 12 }
