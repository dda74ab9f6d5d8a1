/// <summary>
/// Match-limit announcements by their index in _NetworkMessagesScript.gameMessages.
/// </summary>
public static class AnoucementLibrary_NameIndex
{
	public const int holdingtheirown = 25;	// "5 kills to win"
	public const int onemoremedal = 26;		// "1kill to win"
	public const int onemoreyourteam = 27;	// "team 1point to win"
	public const int onemoretoloss = 28;	// "enemy 1point to win"
	public const int yourteamonverge = 29;	// "team near win"
	public const int nemyteamonverge = 30;	// "enemy near win"
}
