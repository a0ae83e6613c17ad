/*
 * Check box that mirrors and flips one locally stored on/off option, selected by _FunctionType.
 * Start finds the child named Check, whose active state is the visible tick, and sets it from the
 * stored value. ToggleTarget reads the stored value again, inverts it, updates the tick and writes
 * the new value back through the matching save call.
 */
using UnityEngine;

public class CheckBoxObject : MonoBehaviour
{
	private GameObject						_ToggleTarget;
	public ECheckBoxFunction				_FunctionType;

	// Use this for initialization
	void Start()
	{
		_ToggleTarget = transform.FindChild("Check").gameObject;
		ApplyOption(GetCurrentState());
	}

	void Update()
	{

	}

	private bool GetCurrentState()
	{
		bool Ret = false;
		switch (_FunctionType)
		{
			case ECheckBoxFunction.LEFTY_HAND:
				Ret = DataManager.GetInstance().GetLocalGameData().IsLeftHand();
				break;
			case ECheckBoxFunction.EFFECT:
				Ret = DataManager.GetInstance().GetLocalGameData().IsEffectOn();
				break;
			case ECheckBoxFunction.MUSIC:
				Ret = DataManager.GetInstance().GetLocalGameData().IsBgmOn();
				break;
		}
		// Any _FunctionType other than the three handled cases reads as false.
		return Ret; 
	}

	void ApplyOption(bool NewState)
	{
		NGUITools.SetActive(_ToggleTarget, NewState);
	}

	public void ToggleTarget()
	{
		if (_ToggleTarget != null)
		{
			bool newState = !GetCurrentState();
			ApplyOption(newState);

			switch (_FunctionType)
			{
				case ECheckBoxFunction.LEFTY_HAND:
					DataManager.GetInstance().GetLocalGameData().SaveLeftHand(newState);
					break;
				case ECheckBoxFunction.EFFECT:
					DataManager.GetInstance().GetLocalGameData().SaveEffectOn(newState);
					break;
				case ECheckBoxFunction.MUSIC:
					DataManager.GetInstance().GetLocalGameData().SaveBgmOn(newState);
					break;
			}
		}
	}
}
