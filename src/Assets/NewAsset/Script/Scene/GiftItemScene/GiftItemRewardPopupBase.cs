/*
 * Holds the pending reward for a popup. RewardGiftItem stores it with the player's inventory and
 * raises a flag that a subclass reads once through IsNeedToUpdate.
 */
using UnityEngine;

public class GiftItemRewardPopupBase : MonoBehaviour {

	protected MyInventory _MyInventory;
	protected bool _NeedToUpdate;
	protected RewardItemInfo _rewardItemInfo;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void RewardGiftItem(RewardItemInfo rewardItemInfo)
	{
		_MyInventory = DataManager.GetInstance().GetMyInventory();
		_NeedToUpdate = true;
		_rewardItemInfo = rewardItemInfo;
	}

	/// <summary>
	/// Read-and-clear: the first call after RewardGiftItem returns true, and later calls return
	/// false.
	/// </summary>
	protected bool IsNeedToUpdate()
	{
		bool needToUpdate = _NeedToUpdate;
		_NeedToUpdate = false;
		return needToUpdate;
	}
}
