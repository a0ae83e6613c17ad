/*
 * Sub-panel that shows the message text and takes the ruby count from the common popup's extra
 * data, clearing that data by reading it.
 */
using UnityEngine;

public class CommonPopupRubyObtained : CommonPopupSubBase
{
	public UILabel		_Message;
	public UILabel		_RubyObtainedNum;

	void Start()
	{

	}

	void Update()
	{

	}

	public override void ReceivedMessage(CommonPopupPanel.ReservedMessage Message)
	{
		_Message.text = Message._Message;
		
		_RubyObtainedNum.text = SnowboardDefinitions.GetCommonPopup().ConsumeAdditionalData();
	}
}
