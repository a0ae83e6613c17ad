/*
 * Queue-driven common popup. AddMessage appends a ReservedMessage and shows it at once only when
 * it is the sole entry; later messages wait their turn. ShowPopup hides every sub-panel, activates
 * the one for the message type (the plain message panel by default) and hands it the message.
 * Close and Cancel answer the front message's callback with true or false, remove it, and then
 * show the next message or hide the backdrop. One string of extra data can be stashed for a
 * sub-panel to take once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonPopupPanel : MonoBehaviour
{
	public class ReservedMessage
	{
		public string				_Message;
		public EMessageType			_MessageType;
		public OkCallBack			_OkCallBack;
		public bool					_UseOnlyOkCallBack;
		public bool					_UseNoButtons;
	};

	public delegate void OkCallBack(bool val);

	public UILabel					_MessageLabel;
	public GameObject				_Popup;

	public GameObject				_ShopUnlockPopup;
	public GameObject				_ChampionShipPopup;
	public GameObject				_CommonPopup;
	public GameObject				_LevelupPopup;
	public GameObject				_BoardMasteredPopup;
	public GameObject				_RubyObtainedPopup;

	/// <summary>
	/// Single slot: a second SetAdditionalData before the first is consumed overwrites it.
	/// </summary>
	private string					_AdditionalData;

	private List<ReservedMessage>	_Messages = new List<ReservedMessage>();

	public void SetAdditionalData(string data)
	{
		_AdditionalData = data;
	}

	/// <summary>
	/// Returns the stored string and clears it, so a second call returns null until new data is
	/// set.
	/// </summary>
	public string ConsumeAdditionalData()
	{
		string ret = _AdditionalData;
		_AdditionalData = null;
		return ret;
	}

	void Start()
	{

	}

	void Update()
	{
	}

	public void ShowBack(bool val)
	{
		NGUITools.SetActive(_Popup, val);
	}

	public void AddMessage(string message, EMessageType Type, OkCallBack callBack = null, bool UseOnlyOkCallBack = false, bool UseNoButtons = false)
	{
		ReservedMessage msg = new ReservedMessage();
		msg._Message = message;
		msg._MessageType = Type;
		msg._OkCallBack = callBack;
		msg._UseOnlyOkCallBack = UseOnlyOkCallBack;
		msg._UseNoButtons = UseNoButtons;

		_Messages.Add(msg);
		// A count of 1 means nothing was on screen; otherwise the new message waits until Close or
		// Cancel removes the ones ahead of it.
		if (_Messages.Count == 1)
		{
			ShowBack(true);
			ShowPopup(msg);
		}
	}

	CommonPopupSubBase ShowSubPanel(GameObject obj, bool val)
	{
		NGUITools.SetActive(obj, val);
		return obj.GetComponent<CommonPopupSubBase>();
	}

	void HideAll()
	{
		ShowSubPanel(_ShopUnlockPopup, false);
		ShowSubPanel(_ChampionShipPopup, false);
		ShowSubPanel(_CommonPopup, false);
		ShowSubPanel(_LevelupPopup, false);
		ShowSubPanel(_BoardMasteredPopup, false);
		ShowSubPanel(_RubyObtainedPopup, false);
	}

	void ShowPopup(ReservedMessage message)
	{
		HideAll();
		CommonPopupSubBase PopupScript = null;
		switch (message._MessageType)
		{
			case EMessageType.MESSAGE_COMMON:
				PopupScript = ShowSubPanel(_CommonPopup, true);
				break;
			case EMessageType.MESSAGE_LV_UP:
				PopupScript = ShowSubPanel(_LevelupPopup, true);
				break;
			case EMessageType.MESSAGE_SHOP_UNLOCK:
				PopupScript = ShowSubPanel(_ShopUnlockPopup, true);
				break;
			case EMessageType.MESSAGE_CHAMPIONSHIP_UNLOCK:
				PopupScript = ShowSubPanel(_ChampionShipPopup, true);
				break;
			case EMessageType.MESSAGE_BOARD_MASTER:
				PopupScript = ShowSubPanel(_BoardMasteredPopup, true);
				break;
			case EMessageType.MESSAGE_SHOW_RUBY_OBTAINED:
				PopupScript = ShowSubPanel(_RubyObtainedPopup, true);
				break;
			default:
				PopupScript = ShowSubPanel(_CommonPopup, true);
			break;
		}

		if (null != PopupScript)
		{
			PopupScript.ReceivedMessage(message);
		}
	}

	void ShowMessage(string message)
	{
		if (_MessageLabel == null && transform.FindChild("Message") != null)
			_MessageLabel = transform.FindChild("Message").GetComponent<UILabel>();

		if (_MessageLabel != null)
			_MessageLabel.text = message;
	}

	public void Close()
	{
		if (_Messages.Count > 0)
		{
			// The callback runs before the message is removed, so a callback that calls AddMessage
			// sees a count above one; its message is queued and shown by the ShowPopup below
			// rather than immediately.
			if (_Messages[0]._OkCallBack != null)
				_Messages[0]._OkCallBack(true);
			_Messages.RemoveAt(0);

			if (_Messages.Count > 0)
			{
				ShowPopup(_Messages[0]);
			}
			else
				ShowBack(false);
		}
		else
			ShowBack(false);
	}

	public void Cancel()
	{
		if (_Messages.Count > 0)
		{
			if (_Messages[0]._OkCallBack != null)
				_Messages[0]._OkCallBack(false);

            _Messages.RemoveAt(0);

			if (_Messages.Count > 0)
				ShowPopup(_Messages[0]);
			else
				ShowBack(false);
		}
		else
			ShowBack(false);
	}

	public bool IsShowing()
	{
		return NGUITools.GetActive(_Popup);
	}
}
