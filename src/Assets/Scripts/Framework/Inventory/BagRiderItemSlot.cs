/*
 * Slot for character items. A click equips the character, redraws every slot of the storage and
 * reapplies the inventory to the lobby UI and the lobby character. A redraw shows the new marker
 * once, then the equipped state, the icon texture and the level.
 */
using UnityEngine;

public class BagRiderItemSlot : BagItemSlot 
{
    public UILabel _Level;
    
    void Start () 
    {

	}

    private CharacterItemData GetConcreteItemData()
    {
        return (CharacterItemData)GetItemData();
    }

    public override void OnClick ()
    {
        base.OnClick();

        CharacterItemData conData = GetConcreteItemData();

        if (null == conData) { return; }

        // Equipping moves the equipped flag, so the storage re-feeds its current items to every
        // slot to move the equipped icon.
        DataManager.GetInstance().GetMyInventory().EquipCharacter( conData._ID );     
        GetItemStorage().UpdateSlotsWithItems();

        SnowboardDefinitions.GetLobbyUISystem().ApplyInventory();
        SnowboardDefinitions.GetLobbyCharacterController().ApplyInventory();
    }

    override protected void OnItemChangedImpl()
    {
        CharacterItemData conData = GetConcreteItemData();

        if (conData != null)
        {
            SetNewItem(conData.IsNew);

            if( conData.IsNew ) 
            { 
                // The marker is still shown on this pass; clearing and saving the flag makes the
                // next redraw hide it.
                conData.IsNew = false;
                DataManager.GetInstance().GetMyInventory().SaveCharacterData();
            }

            SetEquipped( conData._Equipped );
            SetItemTexture(conData.GetCsvData()._BaseProperties._IconName);

            if( conData._Equipped )
            {
                GetItemStorage().GetMyBag().ShowDetailInfo(this);
            }

            // The level is stored from zero, so a stored 0 displays as "1".
            _Level.text = (conData._Level+1).ToString();
        }
    }
}
