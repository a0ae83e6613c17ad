/*
 * Sub-panel with from/to labels; OnEnable fetches the player data but assigns neither label.
 */
using UnityEngine;

public class CommonPopupStamina : CommonPopupSubBase 
{
	public UILabel		_From;
	public UILabel		_To;

	void Start()
	{

	}

	void Update()
	{

	}

	void OnEnable()
	{
		PlayerData Data = DataManager.GetInstance().GetPlayerData();
	}
}
