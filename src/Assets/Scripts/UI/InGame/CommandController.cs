/*
 * Drives the in-game command input panel. Start finds the child containers named CommandButtons
 * and ConfirmButtons, hands this controller to every button inside them, and swaps the two
 * containers' positions for left-handed players. Button presses come back through OnPushKey and go
 * to the assigned CommandPlayer for judging. The Show and Enable methods let other UI code switch
 * the panel between key entry and confirmation.
 */
using UnityEngine;

public class CommandController : MonoBehaviour {

	public CommandPlayer _CommandPlayer;
	public GameObject _SkillCommandType;
	public GameObject[] _ButtonContainer;
	private GameObject _ConfirmButtonContainer;
	private GameObject _CommandButtonContainer;
	private CommandTimingIndicator _Indicator;
	private bool _LeftyHand;
	// Use this for initialization
	void Start () {
		_Indicator = GetComponentInChildren<CommandTimingIndicator>();
		// The indicator must be fetched before this call, since ShowIndicator uses it.
		ShowIndicator(false);

		_CommandButtonContainer = transform.FindChild("CommandButtons").gameObject;

		CommandButton[] buttons = _CommandButtonContainer.GetComponentsInChildren<CommandButton>();
		foreach (var button in buttons) {
			button.SetController(this);
		}

		ShowCommandButtons(true);

		_ConfirmButtonContainer = transform.FindChild("ConfirmButtons").gameObject;

		CommandConfirmButton[] confirmButtons = _ConfirmButtonContainer.GetComponentsInChildren<CommandConfirmButton>();
		foreach (var confirmButton in confirmButtons) {
			confirmButton.SetController(this);
		}
		ShowConfirmButtons(true);

		// ShowCommandButtons and EnableConfirmButton both set the player's command background, so
		// the last call wins: here true, then !false, which leaves it shown.
		EnableConfirmButton(false);

		_LeftyHand = DataManager.GetInstance().GetLocalGameData().IsLeftHand();

		// Swapping the local positions trades the two containers' places, mirroring the confirm
		// and command sides for left hands.
		if(_LeftyHand)
		{
			Vector3 pos1 = _ConfirmButtonContainer.transform.localPosition;
			Vector3 pos2 = _CommandButtonContainer.transform.localPosition;
			_ConfirmButtonContainer.transform.localPosition = pos2;
			_CommandButtonContainer.transform.localPosition = pos1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowCommandButtons(bool val)
	{
		NGUITools.SetActive(_CommandButtonContainer, val);
		_CommandPlayer.ShowCommandBackGround(val);
	}

	public void ShowConfirmButtons(bool val)
	{
		NGUITools.SetActive(_ConfirmButtonContainer, val);
	}

	/// <summary>
	/// Only the first CommandConfirmButton found is toggled, and the command background is set to
	/// the opposite of val.
	/// </summary>
	public void EnableConfirmButton(bool val)
	{
		CommandConfirmButton confirmButton = _ConfirmButtonContainer.GetComponentInChildren<CommandConfirmButton>();
		if (null != confirmButton) {
			confirmButton.GetComponent<UIButton>().isEnabled = val;
		}

		_CommandPlayer.ShowCommandBackGround(!val);
	}

	public void ShowIndicator(bool val)
	{
		_Indicator.ShowItems(val);
	}

	public void ShowCool(bool val)
	{
		_Indicator.ShowCool(val);
	}

	public CommandTimingIndicator GetTimingIndicator()
	{
		return _Indicator;
	}

	public void OnPushKey(ECommandKeyType KeyType)
	{
		if (null != _CommandPlayer) {
			_CommandPlayer.InputCommandJudgeProcess(KeyType);
		}
	}

	public void ShowController(bool val)
	{
		ShowConfirmButtons(val);
		ShowCommandButtons(val);
	}
	
}
