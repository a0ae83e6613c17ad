/// <summary>
/// Plain data for one reward: an item ID and the kind of item it is.
/// </summary>
public class RewardItemInfo
{
	public int itemID;
	public ERewardItemType itemType;
}
