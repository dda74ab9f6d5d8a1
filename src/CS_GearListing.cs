/// <summary>
/// One kind of found item, indexed by CS_ReceivedItem.itemType; itemSection names it in upload logs.
/// </summary>
public class CS_GearListing
{
	public string itemSection;

	public CS_GearListing(string section)
	{
		itemSection = section;
	}
}
