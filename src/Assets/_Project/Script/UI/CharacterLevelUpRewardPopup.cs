/*
 * Reward popup that, when the base class reports an update is due, fills in the rewarded
 * character's name, icons and before/after levels. It then applies the level-up to the inventory's
 * character data and saves it.
 */
using UnityEngine;

public class CharacterLevelUpRewardPopup : GiftItemRewardPopupBase 
{
	public UITexture _FromCharacter;
	public UITexture _ToCharacter;
	public UILabel _FromLevel;
	public UILabel _ToLevel;
	public UILabel _ItemName;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsNeedToUpdate())
		{
			CharacterItemData DataRef = _MyInventory.GetCharacter(_rewardItemInfo.itemID);

			_ItemName.text = DataRef._Name;

			_FromCharacter.mainTexture = SnowboardUtil.LoadBoardItemTexture(DataRef.GetCsvData()._BaseProperties._IconName);
			_ToCharacter.mainTexture = SnowboardUtil.LoadBoardItemTexture(DataRef.GetCsvData()._BaseProperties._IconName);

			// Read before LevelUp changes DataRef; levels are displayed as _Level + 1, so a stored
			// 2 reads "Lv. 3".
			_FromLevel.text = "Lv. " + (DataRef._Level+1).ToString();

			DataRef.LevelUp();

			_ToLevel.text = "Lv. " + (DataRef._Level+1).ToString();

			_MyInventory.SaveCharacterData();
		}
	}
}
