/*
 * Shows a master icon instead of the remaining-try title when the equipped board is a master
 * board, and refreshes the remaining try count from the player's command player on every frame.
 */
using UnityEngine;

public class InGameStandardMenu : MonoBehaviour {

    public UILabel RemainTitleLabel;
    public UISprite MasterIconSprite;
	public UILabel CurrentTry;

	private PlayerControl _playerControl;

	// Use this for initialization
	void Start () {
		_playerControl = SnowboardDefinitions.GetPlayerController();

		SnowboardItemData equippedBoard = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		if (equippedBoard.IsMaster)
		{
			NGUITools.SetActive(RemainTitleLabel.gameObject, false);
			NGUITools.SetActive(MasterIconSprite.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(RemainTitleLabel.gameObject, true);
			NGUITools.SetActive(MasterIconSprite.gameObject, false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The count is read each frame so the label follows it without any callback.
		CurrentTry.text = _playerControl.GetCommandPlayer().GetRemainTryCount().ToString();
	}
}
