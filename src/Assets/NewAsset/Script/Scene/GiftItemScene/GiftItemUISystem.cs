/*
 * When enabled, hides the reward popup and checks whether the equipped board is mastered and a
 * reward is registered under the next board ID. If so, it passes that reward to the popup, records
 * the unlock, saves, shows the popup and goes to the Lobby scene three seconds later. Otherwise it
 * goes to the Lobby at once.
 */
using UnityEngine;

public class GiftItemUISystem : MonoBehaviour {

	public GiftItemRewardPopupBase _ReceiveNewItemPopup;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		HideAll();

		if(true == CheckRewardItem())
		{
			// Invoke finds the method by its name string, so renaming GoToLobby would stop the
			// delayed scene change.
			Invoke("GoToLobby", 3f);
		}
		else
		{
			GoToLobby();
		}
	}

	private bool CheckRewardItem()
	{
		SnowboardItemData equippedBoardItemData = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		if(equippedBoardItemData.IsMaster)
		{
			// For example, a mastered equipped board with ID 5 looks up reward 6, and that index
			// is stored as the last unlocked board.
			int nextBoardIndex = equippedBoardItemData._ID + 1;
			RewardItemInfo rewardItemInfo = DataManager.GetInstance().GetRewardItemInfoByID(nextBoardIndex);
			if(null != rewardItemInfo)
			{
				_ReceiveNewItemPopup.RewardGiftItem(rewardItemInfo);

				DataManager.GetInstance().SetLastUnlockBoardIndex(nextBoardIndex);
				DataManager.GetInstance().GetPlayerData().SaveAllStatus();
				NGUITools.SetActive(_ReceiveNewItemPopup.gameObject, true);
				return true;
			}
		}

		return false;
	}

	private void HideAll()
	{
		NGUITools.SetActive(_ReceiveNewItemPopup.gameObject, false);
	}

	public void GoToLobby()
	{
		DataManager.GetInstance().ChangeScene("Lobby");
	}
}
