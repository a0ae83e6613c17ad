/*
 * Shows one received gift, adds it to the player's inventory and fills in the name label and icon.
 * Update checks the base class's one-shot flag, so the work runs on the first frame after
 * RewardGiftItem and then stops until the next reward. It then branches on the reward type to one
 * helper per kind. Only the board path also equips the board, saves board data and shows the grade
 * icons that Start hides.
 */
using UnityEngine;

public class GiftItemRewardPopup : GiftItemRewardPopupBase {

	public UILabel _ItemName;
	public GradeIconPack _GradePack;
	public UITexture _ItemIcon;

	void Start () {
		// The grade icons stay hidden unless a board reward turns them on in RewardBoardItem.
		NGUITools.SetActive(_GradePack.gameObject, false);
	}
	
	void Update () {
		// IsNeedToUpdate clears the flag as it reads it, so the inventory is changed once per
		// reward and not on every frame.
		if(IsNeedToUpdate())
		{
			// A reward type not listed here changes nothing, and the popup keeps whatever its
			// labels already show.
			switch(_rewardItemInfo.itemType)
			{
			case ERewardItemType.REWARD_CHARACTER:
				// The character is added here and its new data is passed in, whereas the board and
				// tail helpers add the item themselves.
				RewardCharacterItem(_MyInventory.AddNewCharacter(_rewardItemInfo.itemID));
				break;
			case ERewardItemType.REWARD_BOARD:
				RewardBoardItem(_rewardItemInfo.itemID);
				break;
			case ERewardItemType.REWARD_BADGE:
				// Badges are looked up by ID in the CSV data and then added to the inventory by
				// the row's SKU name, not by the ID.
				BadgeItemCsv badgeCsv = DataManager.GetInstance().GetCsvManager().GetBadgeCsvByID(_rewardItemInfo.itemID);
				RewardBadgeItem(_MyInventory.AddNewBadge(badgeCsv._BadgeProperties._SkuName));
				break;
			case ERewardItemType.REWARD_TAIL:
				RewardTailItem(_rewardItemInfo.itemID);
				break;
			}
		}
	}

	private void RewardCharacterItem(CharacterItemData characterItem)
	{
		_ItemName.text = characterItem._Name;
		_ItemIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(characterItem.GetCsvData()._BaseProperties._IconName);
	}

	private void RewardBoardItem(int boardItemID)
	{
		SnowboardItemData boardItem = _MyInventory.AddNewBoard(boardItemID);
		// The new board is equipped as soon as it is received, and board data is saved; no other
		// branch saves here.
		_MyInventory.EquipBoard(boardItemID);
		_MyInventory.SaveBoardData();

		NGUITools.SetActive(_GradePack.gameObject, true);
		_GradePack.ShowGrade(boardItem.GetCsv()._BoardProperties._BoardGrade);

		_ItemName.text = boardItem.GetCsv()._BaseProperties._ItemName;
		_ItemIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(boardItem.GetCsv()._BaseProperties._IconName);
	}

	private void RewardBadgeItem(MyBadgeItemData item)
	{
		_ItemName.text = item.GetCsv()._BaseProperties._ItemName;
		_ItemIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(item.GetCsv()._BaseProperties._IconName);
	}

	private void RewardTailItem(int itemID)
	{
		// The ID is read from _rewardItemInfo, which holds the same value Update passes in as
		// itemID.
		TailItemCsv tailCsv = DataManager.GetInstance().GetCsvManager().GetTailCsv(_rewardItemInfo.itemID);
		_MyInventory.AddNewTail(tailCsv._BaseProperties._ItemID);

		_ItemName.text = tailCsv._BaseProperties._ItemName;
		_ItemIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(tailCsv._BaseProperties._IconName);
	}
}
