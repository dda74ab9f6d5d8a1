/// <summary>
/// Holds a received item's type, count, variant number and description text as public fields.
/// </summary>
public class CS_ReceivedItem
{
	
	public int itemType;
	public int itemCount;
	public int itemVariant;
	public string awardDesc;
}
