/*
 * Shows one owned snowboard in the bag's deck grid and equips it when tapped. OnItemChangedImpl
 * draws the slot from the board's data and clears the board's new-item flag once it has been
 * shown. OnClick writes the new equipped board to the inventory, then redraws the whole storage
 * and the lobby so every slot and the displayed character reflect the change.
 */
using UnityEngine;

public class BagDeckItemSlot : BagItemSlot
{

    public MasterIconPack _MasterIconPack;

    public GradeIconPack _GradeIconPack;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Tapping equips the board and then refreshes in a set order: inventory first, then every slot
    /// in the storage, so the previously equipped slot loses its mark, then the lobby UI and
    /// character.
    /// </summary>
    public override void OnClick()
    {
        base.OnClick();

        // A null item leaves the slot unchanged after the base handling.
        SnowboardItemData itemData = (SnowboardItemData)GetItemData();
        if (itemData == null)
        {
            return;
        }

        //보드 착용
        MyInventory inventory = DataManager.GetInstance().GetMyInventory();
        inventory.EquipBoard(itemData._ID);

        //아이템 다시 표시
        GetItemStorage().UpdateSlotsWithItems();

        //전시대 씬 장비 바꿈
        SnowboardDefinitions.GetLobbyUISystem().ApplyInventory();
        SnowboardDefinitions.GetLobbyCharacterController().ApplyInventory();
    }

    protected override void OnItemChangedImpl()
    {
        SnowboardItemData itemData = (SnowboardItemData)GetItemData();
        if (itemData != null)
        {
            SetNewItem(itemData.IsNew);
            // The new badge is shown once, from the value read above; the flag is then cleared and
            // saved so the next redraw shows the item as seen.
            if (itemData.IsNew)
            {
                itemData.IsNew = false;
                DataManager.GetInstance().GetMyInventory().SaveBoardData();
            }

            SetEquipped(itemData._Equipped);

            SetItemTexture(itemData.GetCsv()._BaseProperties._IconName);

            _GradeIconPack.ShowGrade(itemData.GetCsv()._BoardProperties._BoardGrade);

            // Redrawing the equipped slot also fills the bag's detail panel, so the detail view
            // follows the equipped board after each refresh.
            if (itemData._Equipped == true)
            {
                GetItemStorage().GetMyBag().ShowDetailInfo(this);

            }
        }
    }
}
