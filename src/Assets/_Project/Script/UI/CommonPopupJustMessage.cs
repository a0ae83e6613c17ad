/*
 * Plain text sub-panel of the common popup. On enable both buttons are disabled. ReceivedMessage
 * plays a sound, shows the text and enables OK. It enables Cancel only when a callback exists and
 * the message is not OK-only, and _UseNoButtons disables both buttons.
 */
using UnityEngine;

public class CommonPopupJustMessage : CommonPopupSubBase 
{
	public UILabel		_Message;
	public UIButton		_OkBtn;
	public UIButton		_CancelBtn;
	public AudioClip	_Audio;

	void Start()
	{

	}

	void Update()
	{

	}

	void OnEnable()
	{
		_CancelBtn.isEnabled = false;
		_OkBtn.isEnabled = false;
	}

	public override void ReceivedMessage(CommonPopupPanel.ReservedMessage Message)
	{
		base.ReceivedMessage(Message);
		NGUITools.PlaySound(_Audio);
		_Message.text = Message._Message;
		_OkBtn.isEnabled = true;

		if (Message._OkCallBack != null)
		{
			if (!Message._UseOnlyOkCallBack)
				_CancelBtn.isEnabled = true;
		}
		else
		{
			_CancelBtn.isEnabled = false;
		}

		if (Message._UseNoButtons)
		{
			_CancelBtn.isEnabled = false;
			_OkBtn.isEnabled = false;
		}
	}
}
