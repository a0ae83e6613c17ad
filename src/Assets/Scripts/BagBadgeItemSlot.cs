/*
 * Handles a bag slot that holds a badge item. A click equips that badge in the player's inventory,
 * redraws the bag's slots, and reapplies the inventory to the lobby UI and lobby character. When
 * the slot's item changes, it shows the new mark once and clears it, sets the icon and the
 * equipped mark, and opens detail info if the badge is equipped.
 */
using UnityEngine;

public class BagBadgeItemSlot : BagItemSlot
{
    // Use this for initialization
    void Start()
    {
        
    }

    private MyBadgeItemData GetConcreteItemData()
    {
        // This is a direct cast, so item data of another type throws an exception, while null
        // passes through as null.
        return (MyBadgeItemData)GetItemData();
    }

    public override void OnClick()
    {
        base.OnClick();

        MyBadgeItemData itemData = GetConcreteItemData();
        // An empty slot stops here, after the base click handling has run.
        if (itemData == null)
        {
            return;
        }

        //뱃지 착용
        DataManager.GetInstance().GetMyInventory().EquipBadge(itemData._SkuName);

        //아이템 다시 표시
        GetItemStorage().UpdateSlotsWithItems();

        //전시대 씬 장비 바꿈
        SnowboardDefinitions.GetLobbyUISystem().ApplyInventory();
        SnowboardDefinitions.GetLobbyCharacterController().ApplyInventory();
    }

    protected override void OnItemChangedImpl()
    {
        MyBadgeItemData itemData = GetConcreteItemData();
        if (itemData != null)
        {
            // The new mark is shown from the flag's current value before the flag is cleared and
            // saved, so only the next refresh shows the slot as not new.
            SetNewItem(itemData.IsNew);
            if (itemData.IsNew)
            {
                itemData.IsNew = false;
                DataManager.GetInstance().GetMyInventory().SaveBadgeData();
            }

            SetItemTexture(itemData.GetCsv()._BaseProperties._IconName);

            SetEquipped(itemData._Equipped);

            // When a slot holding the equipped badge is refreshed, it also opens the bag's detail
            // panel for itself.
            if (itemData._Equipped == true)
            {
                GetItemStorage().GetMyBag().ShowDetailInfo(this);

            }
        }
    }
}
