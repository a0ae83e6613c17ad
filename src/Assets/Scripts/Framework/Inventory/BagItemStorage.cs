/*
 * Holds one page of bag items and spreads them across the BagItemSlot children found under it.
 * RefreshItems only stores the list and sets a flag. The next Update finds the slots, gives each
 * of them this storage and pushes the items in.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagItemStorage : MonoBehaviour 
{
    private bool _needToUpdate;
    private MyBag _myBag;

    private List<ItemDataBase> _items;
    private BagItemSlot[] _itemSlots;

    void Start () 
    {

	}

    void Update ()
    {
        if (_needToUpdate)
        {
            if (null == _itemSlots)
            {
                // Slots are looked up only on the first refresh and reused after that.
                _itemSlots = GetComponentsInChildren<BagItemSlot>();

                for (int i = 0; i < _itemSlots.Length; ++i)
                {
                    _itemSlots[i].SetStorage(this);
                }
            }

            UpdateSlotsWithItems();

            _needToUpdate = false;
        }
    }

    public void SetBag(MyBag bag)
    {
        _myBag = bag;
    }

    public MyBag GetMyBag()
    {
        return _myBag;
    }

    public void RefreshItems(List<ItemDataBase> items)
    {
        _needToUpdate = true;
        _items = items;
    }

    /// <summary>
    /// Needs _itemSlots, which is filled by the first Update after RefreshItems.
    /// </summary>
    public void UpdateSlotsWithItems()
    {
        for (int i = 0; i < _itemSlots.Length; ++i)
        {
            // Slots past the end of the list get null, which empties them; 3 items in 10 slots
            // leave slots 3 to 9 empty.
            if (i < _items.Count)  { _itemSlots[i].OnItemChanged(_items[i]); }
            else                   { _itemSlots[i].OnItemChanged(null);      }
        }
    }
}
