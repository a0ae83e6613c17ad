/*
 * Shows the rewarded placement only when Advertisement reports it ready, then passes the result to
 * the owner object by SendMessage. SetOwnerObject must be called before a finished or skipped
 * result arrives.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
	public string _RewardedPlacementId = "rewardedVideo";

	private GameObject _OwnerObject;

	public void SetOwnerObject(GameObject owner)
	{
		_OwnerObject = owner;
	}

	public bool IsReadRewardedAd()
	{
		return Advertisement.IsReady(_RewardedPlacementId);
	}

	public void ShowRewardedAd()
	{
		if (IsReadRewardedAd())
		{
			Advertisement.Show(_RewardedPlacementId, new ShowOptions { resultCallback = HandleShowResult });
		}
	}

	// a watched ad and a skipped one are both rewarded, by the owner (StandardPanel)
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			_OwnerObject.SendMessage("OnSuccessShownRewardedAd");
			break;
		case ShowResult.Skipped:
			_OwnerObject.SendMessage("OnSuccessShownSkipAd");
			break;
		// A failed ad only logs, so the owner receives no message.
		case ShowResult.Failed:
			Debug.Log("Rewarded ad failed to show.");
			break;
		}
	}
}
