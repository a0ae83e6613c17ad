/*
 * Component whose Start, Update and OnEnable hooks are empty, so it adds no behaviour.
 */
using UnityEngine;

public class CommonPopupBoardMasterInfo : MonoBehaviour 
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
