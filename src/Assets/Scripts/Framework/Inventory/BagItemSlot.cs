/*
 * Drives one inventory slot button. BagItemStorage hands it an item or null through OnItemChanged,
 * which enables or disables the button and its child widgets at once. It also sets a flag so that
 * Update redraws the slot on the next frame. That redraw calls OnItemChangedImpl, which subclasses
 * override to set the new marker, equipped icon, texture and detail panel through the protected
 * helpers. A click asks the owning storage's bag to show this slot's details.
 */
using UnityEngine;

public class BagItemSlot : MonoBehaviour 
{
    public AudioClip _EquipSound;
    public GameObject _ChildsHolder;
    public UITexture _ItemTexture;

    private bool _needToUpdate;
    private BagItemStorage _itemStorage;
    private ItemDataBase _itemData;

    public UILabel NewIcon;
    public UISprite _EquipIcon;

	void Start () 
    {

	}

    void Update ()
    {
        // The flag is cleared before the redraw, so several RefreshData calls in one frame cause
        // only one redraw.
        if (_needToUpdate) { _needToUpdate = false; UpdateItemChange(); }
    }

    private void OnEnable()
    {
        // Turning the tween off on enable and disable keeps a slot from reappearing mid-pulse.
        ShowEquipEffect(false);
    }

    private void OnDisable()
    {
        ShowEquipEffect(false);
    }

    public void RefreshData()
    {
        _needToUpdate = true;
    }

    public void SetStorage(BagItemStorage itemStorage)
    {
        _itemStorage = itemStorage;
    }

    public BagItemStorage GetItemStorage()
    {
        return _itemStorage;
    }

    public void OnItemChanged(ItemDataBase itemData)
    {
        _itemData = itemData;

        if (_itemData != null)
        {
            GetComponent<UIButton>().isEnabled = true;
            ShowChilds(true);
        }
        else
        {
            GetComponent<UIButton>().isEnabled = false;
            ShowChilds(false);
        }
        RefreshData();
    }

    private void ShowChilds(bool val)
    {
        if (null != _ChildsHolder)
        {
            NGUITools.SetActive(_ChildsHolder.gameObject, val); 
        }
    }

    public ItemDataBase GetItemData()
    {
        return _itemData;
    }

    void UpdateItemChange()
    {
        if (_itemData != null)
        {
            OnItemChangedImpl();

        }
        else
        {
            // Empty slots skip the subclass hook and only stop the equip tween.
            ShowEquipEffect(false);
        }
    }

    virtual protected void OnItemChangedImpl()
    {

    }

    private void ShowEquipEffect(bool val)
    {
        GetComponent<TweenScale>().enabled = val;

        if( !val )
        {
            // Disabling the tween leaves the scale where it stopped, so it is put back to one
            // here.
            this.transform.localScale = Vector3.one;
        }
     }

    protected void SetNewItem( bool isNew )
    {
        NGUITools.SetActive(NewIcon.gameObject, isNew);
    }

    protected void SetEquipped( bool val )
    {
        NGUITools.SetActive(_EquipIcon.gameObject, val);
        ShowEquipEffect(val);
    }

    virtual public void OnClick()
    {
        GetItemStorage().GetMyBag().ShowDetailInfo(this);

        // The sound plays only for a filled slot, but the detail panel is updated even for an
        // empty one.
        if (null != _itemData && null != _EquipSound) { NGUITools.PlaySound(_EquipSound); }
    }

    protected void SetItemTexture(string textureName)
    {
        // A null or empty name leaves the current texture in place.
        if (textureName != null && 0 < textureName.Length) { _ItemTexture.mainTexture = SnowboardUtil.LoadBoardItemTexture(textureName); }
    }
}
