/*
 * Level-up sub-panel that, on enable, shows the player's level plus one and the effect view. Two
 * seconds later it swaps to the info view.
 */
using UnityEngine;

public class CommonPopupLevelup : CommonPopupSubBase 
{
	public UILabel			_CurrentLv;
	public UILabel			_HPFrom;
	public UILabel			_HPTo;
	public UILabel			_MentalFrom;
	public UILabel			_MentalTo;
	public GameObject		_InfoPopup;
	public GameObject		_EffectPopup;

	void ShowEffectPopup()
	{
		NGUITools.SetActive(_InfoPopup.gameObject, false);
		NGUITools.SetActive(_EffectPopup.gameObject, true);

		// Invoke finds the method by name, so renaming ShowInfoPopup would stop the switch without
		// a compile error.
		Invoke("ShowInfoPopup", 2f);
	}

	void Update()
	{

	}

	void OnEnable()
	{
		PlayerData Data = DataManager.GetInstance().GetPlayerData();
		_CurrentLv.text = (Data.GetStatusData().GetLevel() + 1).ToString();
		ShowEffectPopup();
	}

	private void ShowInfoPopup()
	{
		NGUITools.SetActive(_EffectPopup.gameObject, false);
		NGUITools.SetActive(_InfoPopup.gameObject, true);
	}
}
