/*
 * Pages the player's inventory into one of four storages shown one at a time. Each Show method
 * hides the other storages, refills a flat item list from the inventory and counts pages from the
 * visible storage's slot count. It sends page 0 to that storage, then jumps to the page that holds
 * the equipped item. Page data reaches the slots only through BagItemStorage.RefreshItems, so they
 * redraw on later frames. Slots call back into ShowDetailInfo, and the inventory is saved when the
 * bag is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Orders boards by ascending _ID; equal IDs compare as 0.
/// </summary>
public class SortBoardBy : IComparer<SnowboardItemData>
{
    int IComparer<SnowboardItemData>.Compare(SnowboardItemData a, SnowboardItemData b)
    {
        if ( a._ID > b._ID ) { return 1; }
        else if (a._ID < b._ID)  { return -1; }

        return 0;
    }
}

public class MyBag : MonoBehaviour 
{
    public BagItemStorage _Items;
    public BagItemStorage _Badges;
	public BagItemStorage _Decks;
    public BagItemStorage _Riders;
    public UILabel _Level;
    public UILabel _Name;

    public ItemDetailInfoSlot _DetailInfoSlot;
    public UILabel _PageInfo;

    public UIButton _PrevBtn;
    public UIButton _NextBtn;

    private int _currentPage;
    private int _pageNum;

    /// <summary>
    /// Slots per page, taken from the visible storage's UIItemStorage.maxItemCount.
    /// </summary>
    private int _itemNumPerPage;

    private List<BagItemStorage> _Storages = new List<BagItemStorage>();
    private BagItemStorage _currentViewStorage;
    
    /// <summary>
    /// Items of the visible tab in display order; each page is cut out of this list.
    /// </summary>
    private List<ItemDataBase> _ItemDataList = new List<ItemDataBase>();

    /// <summary>
    /// Page of the last equipped item found while filling the list, or 0 if none.
    /// </summary>
    private int _pageIndexEquippedItemIn;

	void Start () 
    {

	}
	
	void Update () 
    {
        // Set every frame, so the buttons follow page changes without extra calls.
        _PrevBtn.isEnabled = HasPrevPage();
        _NextBtn.isEnabled = HasNextPage();
	}

    private void OnEnable()
    {
        _Storages.Clear();
        _Storages.Add(_Items);
        _Storages.Add(_Badges);
        _Storages.Add(_Decks);
        _Storages.Add(_Riders);

        for (int i = 0; i < _Storages.Count; ++i)
        {
            _Storages[i].SetBag(this);
        }

        // Opening the bag always starts on the decks tab.
        ShowDecks();
    }

    private void OnDisable()
    {
        DataManager.GetInstance().GetMyInventory().Save();
    }

    public void ShowItems()
    {
        // Tail items are listed in the _Items storage.
        ShowOnlyOneStorage( _Items );

        List<MyTailItemData> tails = DataManager.GetInstance().GetMyInventory().GetTails();

        for (int i = 0; i < tails.Count; ++i)
        {
            AddItemToListThenFindPageIfEquippedItem(tails[i], i);
        }

        // Must run after the list is filled; it also resets to page 0.
        CalculateHowManyPagesAre();

        UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));

        _DetailInfoSlot.SetType(ItemDetailInfoSlot.EDetailInfoType.TAIL);

        GoToPageEquippedItemIn();
    }

    public void ShowBadges()
    {
        ShowOnlyOneStorage(_Badges);

        List<MyBadgeItemData> badges = DataManager.GetInstance().GetMyInventory().GetBadges();

        for (int i = 0; i < badges.Count; ++i)
        {
            AddItemToListThenFindPageIfEquippedItem( badges[i], i );
        }

        CalculateHowManyPagesAre();

        UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));

        _DetailInfoSlot.SetType(ItemDetailInfoSlot.EDetailInfoType.BADGE);

        GoToPageEquippedItemIn();
    }

    public void ShowRiders()
    {
        ShowOnlyOneStorage(_Riders);

        List<CharacterItemData> characters = DataManager.GetInstance().GetMyInventory().GetCharacters();

        for (int i = 0; i < characters.Count; ++i)
        {
            AddItemToListThenFindPageIfEquippedItem( characters[i], i );
        }

        CalculateHowManyPagesAre();

        UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));

        _DetailInfoSlot.SetType(ItemDetailInfoSlot.EDetailInfoType.RAIDER);

        GoToPageEquippedItemIn();
    }

    private void AddItemToListThenFindPageIfEquippedItem(ItemDataBase item, int Index)
    {
        _ItemDataList.Add(item);

        if (item._Equipped)
        {
            _pageIndexEquippedItemIn = FindPageEquippedItemIn( Index );
        }
    }

    public void ShowDecks()
    {
        ShowOnlyOneStorage(_Decks);

        List<SnowboardItemData> boards = DataManager.GetInstance().GetMyInventory().GetBoards();

        // Sorting before the loop makes the equipped index match display order.
        boards.Sort( new SortBoardBy() );

        for (int i = 0; i < boards.Count; ++i)
        {
            AddItemToListThenFindPageIfEquippedItem(boards[i], i);
        }

        CalculateHowManyPagesAre();

        UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));

        _DetailInfoSlot.SetType(ItemDetailInfoSlot.EDetailInfoType.DECK);

        GoToPageEquippedItemIn();
    }

    private List<ItemDataBase> GetItemInRange(int CurrentPage, int NumPerPage)
    {
        // With 23 items at 10 per page, page 0 gives 10 items, and page 2 starts at 20 and gives
        // 3.
        int start = CurrentPage * NumPerPage;
        int howMany = _ItemDataList.Count - start;
        
        if (NumPerPage < howMany)
        {
            howMany = NumPerPage;
        }

        if( _ItemDataList.Count == 0 )
        {
            // An empty list returns an empty page, which empties every slot.
            return new List<ItemDataBase>();
        }

        return _ItemDataList.GetRange(start, howMany);
    }

    private void GoToNextPage()
    {
        if (_currentPage < _pageNum - 1)
        {
            ++_currentPage;
            UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));
        }
    }

    private void GoToPrevPage()
    {
        if (0 < _currentPage)
        {
            --_currentPage;
            UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));
        }
    }

    private bool HasNextPage()
    {
        return (_currentPage < (_pageNum - 1));
    }

    private bool HasPrevPage()
    {
        return (0 < _currentPage);
    }

    private void CalculateHowManyPagesAre()
    {
        // With 23 items at 10 per page: 2 full pages, remainder 3, so 3 pages. 20 items give 2
        // pages, and 0 items give 0.
        int howManyPages = _ItemDataList.Count / _itemNumPerPage;
        int remain = _ItemDataList.Count - _itemNumPerPage * howManyPages;

        _pageNum = howManyPages;
        if (0 < remain)
        {
            _pageNum += 1;
        }

        // Every recount restarts at the first page.
        _currentPage = 0;
    }

    private void GoToPageEquippedItemIn()
    {
        // Skipped when the equipped page is already shown; with no equipped item the page stays 0.
        if (_pageIndexEquippedItemIn < _pageNum && _currentPage != _pageIndexEquippedItemIn)
        {
            _currentPage = _pageIndexEquippedItemIn;
            UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));
        }
    }

    private int FindPageEquippedItemIn(int index)
    {
        int result = 0;

        if (0 < index)
        {
            if (index != _itemNumPerPage - 1)
            {
                // Index 15 at 10 per page lands on page 1.
                result = index / _itemNumPerPage;
            }
        }

        return result;
    }

    public void RefreshCurrentPage()
    {
        // Re-sends the current page so its slots redraw after item data changes.
        UpdateSlotsWithItems(GetItemInRange(_currentPage, _itemNumPerPage));
    }

    private BagItemSlot[] GetSlotsFromStorage(BagItemStorage storage)
    {
        return storage.GetComponentsInChildren<BagItemSlot>();
    }

    private void ShowOnlyOneStorage(BagItemStorage storage)
    {
        // Clearing first keeps the previous tab's items and equipped page out of the new tab.
        _ItemDataList.Clear();
        _pageIndexEquippedItemIn = 0;

        for (int i = 0; i < _Storages.Count; ++i)
        {
            if (_Storages[i] != storage)
            {
                ShowStorage(_Storages[i], false);
            }
            else
            {
                ShowStorage(_Storages[i], true);
                // Reads _currentViewStorage, which ShowStorage has just set to this storage.
                _itemNumPerPage = _currentViewStorage.GetComponent<UIItemStorage>().maxItemCount;
            }
        }
    }

    private void ShowStorage(BagItemStorage storage, bool val)
    {
        if (val) { _currentViewStorage = storage; }

        NGUITools.SetActive(storage.gameObject, val); 
    }

    private void UpdateSlotsWithItems(List<ItemDataBase> items)
    {
        // The page label updates even when no storage is visible.
        if (null != _currentViewStorage) { _currentViewStorage.RefreshItems(items); }

        UpdatePageInfo();
    }

    public void ShowDetailInfo(BagItemSlot slot)
    {
        _DetailInfoSlot.SetData( slot );
    }

    private void UpdatePageInfo()
    {
        // Page numbers show from one, so page index 2 of 3 reads "3/3".
        if( _pageNum != 0 ) { _PageInfo.text = (_currentPage + 1).ToString() + "/" + _pageNum.ToString(); }
        else                { _PageInfo.text = "-/-";  }
    }
}
