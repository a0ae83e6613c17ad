/*
 * Tail version of the character slot. A click equips the tail by its item ID, redraws the
 * storage's slots and reapplies the inventory to the lobby UI and character. A redraw shows the
 * new marker once, then the icon texture and the equipped state.
 */
using UnityEngine;

public class BagTailItemSlot : BagItemSlot 
{
    void Start () 
    {

	}

    public override void OnClick()
    {
        base.OnClick();

        // An empty slot casts to null and returns early, after the base click has already updated
        // the detail panel.
        MyTailItemData itemData = (MyTailItemData)GetItemData();

        if (null == itemData) { return; }

        MyInventory inventory = DataManager.GetInstance().GetMyInventory();

        inventory.EquipTail( itemData._ItemID );

        GetItemStorage().UpdateSlotsWithItems();
        
        SnowboardDefinitions.GetLobbyUISystem().ApplyInventory();
        SnowboardDefinitions.GetLobbyCharacterController().ApplyInventory();

    }

    override protected void OnItemChangedImpl()
    {
        MyTailItemData tail = (MyTailItemData)GetItemData();

        if (tail != null)
        {
            SetNewItem(tail.IsNew);

            if (tail.IsNew)
            {
                tail.IsNew = false;
                DataManager.GetInstance().GetMyInventory().SaveTailData();
            }

            SetItemTexture(tail.GetCsv()._BaseProperties._IconName);

            SetEquipped(tail._Equipped);

            if (tail._Equipped)
            {
                // The equipped slot pushes itself into the detail panel each time it redraws.
                GetItemStorage().GetMyBag().ShowDetailInfo(this);
            }
        }
    }
}
