/*
 * Drives the in-game HUD: the score popup near the player, the total score, the booster slider and
 * booster icon, the trick button, tutorial text, and the ready/start/finish panels, which it hands
 * off to the InGameUI menu panel. Start hides the trick button and booster icon and shows only the
 * ready panel. Per-frame animation stays off until StartGame turns it on. UpdateBooster and
 * UpdateBoosterIconPos only record a start value and a target and reset their lerp parameter, and
 * Update then moves toward the target each frame.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public GameObject _BoosterSlider;
	public GameObject _BoosterIcon;
	float _BoostValueFrom;
	float _BoostValue;
	float _BoostLerp;

	public GameObject _TotalScoreLabel;

	public GameObject _TrickSprite;
	PlayerControl _PlayerControl;
	public Camera _NGUICamera;

	bool _EnableUpdate;

	public InGameUI _InGameUI;

	public GameObject AddScoreInfoObject;
	public UILabel _ObtainedScoreTitle;
	public UILabel _ObtainedScore;

	float _BoosterIconPosLerp;
	Vector3 _BoosterIconPosFrom;
	Vector3 _BoosterIconPosTo;

	void Start()
	{
		_PlayerControl = SnowboardDefinitions.GetPlayerController();

		ShowTrickButton(false);
		NGUITools.SetActive(_BoosterIcon, false);

		ShowReady(true);
		ShowStart(false);
		ShowFinish(false, false);

		HideObtainedScore();
	}

	void Update()
	{
		if(!_EnableUpdate)
		{
			return;
		}

		UpdateBoosterPosInterpolate();

		// The parameter grows at 5 per second, so the slider reaches its target in about 0.2 s.
		// Once the parameter passes 1 it is pinned at 1, and Mathf.Lerp clamps it anyway.
		if(_BoostLerp <= 1)
		{
			_BoostLerp += Time.deltaTime * 5f;

			_BoosterSlider.GetComponent<UISlider>().value = Mathf.Lerp(_BoostValueFrom, _BoostValue, _BoostLerp);
		}
		else
		{
			_BoostLerp = 1f;
		}
	}

	public void UpdateObtainedScore(int iPoint, string prefix)
	{
		Vector3 vScreenPos = SnowboardUtil.GetScreenPosFromNGUICamera(_NGUICamera, _PlayerControl.transform.position);
		vScreenPos.y += 0.3f;

		AddScoreInfoObject.SetActive(false); // to start animation
		AddScoreInfoObject.SetActive(true);

		// For zero or negative points the labels keep their previous text, but the popup is still
		// restarted and shown.
		if(iPoint > 0)
		{
			_ObtainedScoreTitle.text = prefix;
			_ObtainedScore.text = "+" + iPoint.ToString();
		}

		// Cancelling the pending hide first makes each new score restart the full 1.2 s display
		// instead of being cut short by an earlier call's timer.
		CancelInvoke ("HideObtainedScore");
		Invoke("HideObtainedScore", 1.2f);
	}

	void HideObtainedScore()
	{
		AddScoreInfoObject.SetActive(false);

	}
	#region PUBLIC INTERFACE

	public void UpdateTotalScore(int iPoint)
	{
		_TotalScoreLabel.GetComponent<UILabel>().text = iPoint.ToString();
	}

	public void ShowPauseButton(bool val)
	{
		InGameMenuPanel comp = _InGameUI.GetComponentInChildren<InGameMenuPanel>();
		if(null != comp)
		{
			comp.ShowPauseButton(val);
		}
	}

	public void UpdateBooster(float fValue)
	{
		_BoostLerp = 0f;
		// Starting from the slider's current value lets a new target set mid-animation continue
		// smoothly from where the bar is.
		_BoostValueFrom = _BoosterSlider.GetComponent<UISlider>().value;
		_BoostValue = fValue;
	}

	void EnableUpdate(bool bEnable)
	{
		_EnableUpdate = bEnable;
	}

	public void StartGame()
	{
		EnableUpdate(true);
		ShowPauseButton(true);

		ShowReady(false);
		ShowStart(true);
	}
	
	public void ReadyToEndGame()
	{
		ShowPauseButton(false);
	}

	public void ShowTrickButton(bool bShow)
	{
		NGUITools.SetActive(_TrickSprite, bShow);
	}

	/// <summary>
	/// Example: 75.456 gives minute 1 and second 15, and the fraction 456 ms divided by 10 is 45.6
	/// hundredths, which the format rounds, giving "01:15:46".
	/// </summary>
	string GetTime(float fTime)
	{
		int iTime = (int)fTime;
		int iMinute = iTime / 60;
		int iSecond = iTime % 60;

		float fMilliSecond = fTime * 1000.0f;
		fMilliSecond %= 1000.0f;
		fMilliSecond /= 10.0f;

		return string.Format("{0:00}:{1:00}:{2:00}", iMinute, iSecond, fMilliSecond);
	}

	public void UpdateBoosterIconPos(Vector3 vPos)
	{
		_BoosterIconPosLerp = 0;
		_BoosterIconPosFrom = _BoosterIcon.transform.position;
		_BoosterIconPosTo = vPos;
	}

	void UpdateBoosterPosInterpolate()
	{
		// Advancing at 10 per second, the icon arrives in about 0.1 s. Clamp01 then keeps it
		// resting exactly on the target.
		_BoosterIconPosLerp += Time.deltaTime * 10f;
		_BoosterIconPosLerp = Mathf.Clamp01(_BoosterIconPosLerp);

		_BoosterIcon.transform.position = Vector3.Lerp(_BoosterIconPosFrom, _BoosterIconPosTo, _BoosterIconPosLerp);
	}

	public void ShowTutorialText(string text)
	{
		// The child named "Tutorial" must exist and carry a UILabel, because it is looked up twice
		// without a null check.
		NGUITools.SetActive(_InGameUI.transform.FindChild("Tutorial").gameObject, true);

		_InGameUI.transform.FindChild("Tutorial").GetComponent<UILabel>().text = text;
	}

	public void SetTutorialMode(bool val)
	{
		_InGameUI.SetTutorialMode(val);
	}

	public void ShowReady(bool val)
	{
		_InGameUI.GetInGameMenuPanel().ShowReady(val);
	}
	public void ShowStart(bool val)
	{
		_InGameUI.GetInGameMenuPanel().ShowStart(val);
	}
	public void HideUINotInNeedAfterGameStart()
	{
		ShowStart(false);
		ShowReady(false);
	}

	public void ShowFinish(bool val, bool isClear)
	{
		_InGameUI.GetInGameMenuPanel().ShowFinish(val, isClear);
	}
	#endregion
}
