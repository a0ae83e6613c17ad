/*
 * Shrinks a circle as the player moves along the pipe and shows a cool animation that hides
 * itself. Update rescales only while the position value is positive and the player is on the
 * ground.
 */
using UnityEngine;

public class CommandTimingIndicator : MonoBehaviour {

	public GameObject _LeftPoint;
	public GameObject _RightPoint;
	public GameObject _Indicator;
	public GameObject _Circle;
	public GameObject _JudgePoint;
	public GameObject _Range;
	public UISpriteAnimation _Cool;

	private PlayerControl _playerControl;

	private Camera _UICamera;
	public float _IndicatorOffset;

	CommandPlayer _CommandPlayer;

	float _circleScale = 1f;
	// Use this for initialization
	void Start () {

		_playerControl = SnowboardDefinitions.GetPlayerController();
		_UICamera = SnowboardDefinitions.GetUICamera();

		_CommandPlayer = _playerControl.GetCommandPlayer();

		ShowCool(false);
	}
	
	// Update is called once per frame
	void Update () {
		float val = _playerControl.DirectionAppliedCurrentPositionInPipe();
		if (val > 0.0f && null != _Indicator && !_playerControl.IsInAir())
			SetScale(val);

		// The cool animation is hidden as soon as it stops playing.
		if (_Cool.isPlaying == false) {
			ShowCool(false);
		}
	}

	public void ShowItems(bool val)
	{
		NGUITools.SetActive(_Circle.gameObject, val);
	}

	public void ShowCool(bool val)
	{
		NGUITools.SetActive(_Cool.gameObject, val);
		if (val) {
			_Cool.Reset();
		}
	}

	void SetScale(float val)
	{		
		if (val > 1.0f) val = 1.0f;
		else if (val < 0.0f) val = 0.0f;

		float remainRatio = 1.0f;
		remainRatio -= val;

		float minValue = 0.8f;
		float maxValue = 2.5f;

		_circleScale = maxValue;
		if (remainRatio > 0.0f) {
			// The circle goes from 2.5 toward 0.8 as val rises: val 0.25 gives 0.75 * 1.7 + 0.8 =
			// 2.075.
			_circleScale = remainRatio * (maxValue - minValue) + minValue;
		}

		_Circle.transform.localScale = Vector3.one * _circleScale;
	}

	/// <summary>
	/// Returns the last scale set, which is 1 before any update.
	/// </summary>
	public float GetCircleScale()
	{
		return _circleScale;
	}
}
