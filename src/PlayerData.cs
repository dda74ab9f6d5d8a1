/*
 * Holds one player's match state, account totals, appearance choices and vote points as plain
 * public fields with no behaviour of their own, so other scripts read and write them directly and
 * the record is meant to be mirrored to clients.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The server's record of one player in the match (_NetworkManagement.playerList), mirrored on clients.
/// killsPerWeap has one slot per entry of the weapons' weapArray.
/// </summary>
public class PlayerData
{
	public string playerName, playerTag, playerHash, playerLoginHash;
	public NetworkViewID playerID;
	public NetworkPlayer player;
	public GameObject playerObject;
	public PlayerScript_main playerScript;
	public Transform spectatorAvatar;

	public bool playerNEW = true;
	public bool hasSpawned, hasVoted, itemsViewed, itemsProcessed;

	public int playerTeam, playerLives, playerPoints, playerKills, playerDeaths, playerBonus;
	public float playerHealth, playerPing;

	public int colorPrimary, colorSecondary, iconBackground, iconForeground, iconBGColor, iconFGColor;
	public int accessoryType, accessoryColor, abilityType, equipmentType, factionType;

	/// <summary>
	/// The dat_ totals start from the account profile, e.g. dat_totKILLS is 10 for an account
	/// stored with 10 kills, and match results are added onto them.
	/// </summary>
	public int dat_EXPERIENCE, dat_REPUTATION, dat_totKILLS, dat_totDEATHS, dat_totGAMES, dat_totFIRED, dat_totHITS, dat_totCHALLENGES, dat_totWON;

	public int gamemodeVotePoints, weaponmapVotePoints, priweapVotePoints, secweapVotePoints, mapVotePoints;

	/// <summary>
	/// These strings start empty rather than null, so they can be compared or shown before a value
	/// is set.
	/// </summary>
	public string playerPredator = string.Empty, playerPrey = string.Empty, favWeap = string.Empty;
	/// <summary>
	/// Fixed at 16 slots, so a weapon index outside 0 to 15 throws when used here.
	/// </summary>
	public int[] killsPerWeap = new int[16];
	public List<CS_ReceivedMedal> medalsAwardedEntries = new List<CS_ReceivedMedal>();
	public ArrayList itemsGainedEntries = new ArrayList();
	public List<CS_Predator> PredatorEntries = new List<CS_Predator>();
	public List<CS_Prey> PreyEntries = new List<CS_Prey>();
}
