/*
 * Caches the player data on Start and hides every number sprite each time it is enabled.
 */
using UnityEngine;

public class ItemSlot1 : MonoBehaviour 
{
	public UISprite[]	_Nums;

	private PlayerData	_PlayerData;

	public AudioClip	_PurchaseAudio;
	
	void Start()
	{
		_PlayerData = DataManager.GetInstance().GetPlayerData();
	}

	void OnEnable()
	{
		for(int i = 0; i < _Nums.Length; i++)
		{
			NGUITools.SetActive(_Nums[i].gameObject, false);
		}
	}
}
