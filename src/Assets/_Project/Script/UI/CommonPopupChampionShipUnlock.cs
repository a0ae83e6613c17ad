/*
 * Common popup sub-panel with empty hooks; it keeps the base class's ReceivedMessage, which does
 * nothing.
 */
using UnityEngine;

public class CommonPopupChampionShipUnlock : CommonPopupSubBase 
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
