/// <summary>
/// Holds a received medal's award type, name and count as public fields.
/// </summary>
public class CS_ReceivedMedal
{
	public int awardType;
	public string awardName;
	public int awardCount;
}
