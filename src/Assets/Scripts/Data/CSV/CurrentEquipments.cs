/// <summary>
/// Groups the equipped character, board, badge and tail item data.
/// </summary>
public struct CurrentEquipments
{
    public CharacterItemData _CharacterItem;
    public SnowboardItemData _BoardItem;
    public MyBadgeItemData _BadgeItem;
    public MyTailItemData _TailItem;
}
