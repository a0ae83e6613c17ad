/*
 * Common popup sub-panel with empty hooks; it relies on the base class's do-nothing
 * ReceivedMessage.
 */
using UnityEngine;

public class CommonPopupShopUnlock : CommonPopupSubBase 
{
	void Start()
	{

	}

	void Update()
	{

	}

	void OnEnable()
	{

	}
}
