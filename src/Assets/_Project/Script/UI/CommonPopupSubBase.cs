/*
 * Base for common popup sub-panels; ReceivedMessage is an empty hook that subclasses override to
 * display a queued message.
 */
using UnityEngine;

public class CommonPopupSubBase : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}

	public virtual void ReceivedMessage(CommonPopupPanel.ReservedMessage Message)
	{
	}
}
