/*
 * Shows the skill command sequence, the combo count and the jump-power gauge. Start builds two
 * pools of _CommandMaxNum objects, one of key icons under the background and one of matching
 * effects. SetSkillCommandSet loads a CommandSet and shows its first three keys. Each JudgeCommand
 * call hides the judged key, plays the effect at its index, advances the count and lays out the
 * next three. CommandPlayBegin and CommandPlayEnd switch the controller between key and confirm
 * buttons and run a countdown gauge fed each frame from the player's pipe position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandViewer : MonoBehaviour {

	List<GameObject> _CommandEffects = new List<GameObject>();
	List<GameObject> _CommandObjectPool = new List<GameObject>();

	/// <summary>
	/// Keys map to pool slots by index, so both pools are built with this many objects.
	/// </summary>
	public int _CommandMaxNum = 10;
	GameObject _CommandType;
	public GameObject _CommandEffectType;
	public UILabel _ComboCount;
	public MovementEffector _ComboMoveEffector;
	CommandController _CommandController;

	public GameObject _CommandsBackGround;
	public GameObject _EffectItemsParent;
	CommandEffectPlayer _EffectPlayer;

	public UILabel _ComboBounusRate;

	private PlayerControl _playerControl;
	public InGameStandardMenu _StandardMenu;
	public UISlider CountdownGauge;
	private bool _isCommandPlayCountdown;

	public GameObject JumpPowerUI;
	public UILabel RemainCommandKeyCountLabel;
	public UISlider JumpPowerGauge;

	public void PlayAnimation(bool val)
	{
		if(val)
		{
			ActiveAnimation.Play(_CommandsBackGround.GetComponent<Animation>(),AnimationOrTween.Direction.Forward);
		}
	}
	
	// Use this for initialization
	void Start () {
		_playerControl = SnowboardDefinitions.GetPlayerController();
		PlayAnimation(false);
		_EffectPlayer = GetComponentInChildren<CommandEffectPlayer>();
		
		ShowCombo(0);
		_CommandController = GetComponentInChildren<CommandController>();
		_CommandType = _CommandController._SkillCommandType;
		ShowBackGround(false);

		JumpPowerUI.SetActive(false);

		// 이펙트 플레이 하는 아이템 레이아웃 붙이기.
		_EffectItemsParent.transform.localPosition = new Vector3(_EffectItemsParent.transform.position.x, GetAnchorPosition().y
		                                                         , _EffectItemsParent.transform.position.z);
		
		ConstructCommandPool();
		ConstructEffectPool();

		// InitAnimations must run before any Idle or End trigger is set.
		InitAnimations();
	}
	
	// Update is called once per frame
	void Update () {
		// While the player is stopping, the multiplier label is cleared and the combo hidden on
		// every frame.
		if (_playerControl.IsPreparingToStop()) {
			ShowComboMultiplier(0);
			ShowCombo(0);
		}
		else {
			ShowComboMultiplier(_playerControl.GetMultiplierByCombo());
		}

		UpdateCommandPlayCountdown();
	}

	void ConstructCommandPool()
	{
		for (int i = 0; i < _CommandMaxNum; i++) {
			GameObject obj = (GameObject)Instantiate(_CommandType);
			obj.transform.parent = _CommandsBackGround.transform;
			// This scale is later replaced by the key's row scale in SetCommandKeyPosition.
			obj.transform.localScale = Vector3.one * 0.8f;
			CommandItem item = obj.GetComponent<CommandItem>();

			NGUITools.SetActive(obj, false);
			_CommandObjectPool.Add(obj);
		}
	}

	void ConstructEffectPool()
	{
		for (int i = 0; i < _CommandMaxNum; i++) {
			GameObject obj = (GameObject)Instantiate(_CommandEffectType);
			obj.transform.parent = _EffectItemsParent.transform;
			obj.transform.localScale = Vector3.one * 1f;
			NGUITools.SetActive(obj, false);
			_CommandEffects.Add(obj);
		}
	}

	public void ShowCombo(int Combo)
	{
		if (null != _ComboCount) {
			if (Combo == 0) {
				// A zero combo hides the counter; any other value shows text such as "X 5" and
				// replays its tween.
				_ComboMoveEffector.AutoHide();
			}
			else {
				_ComboMoveEffector.Play();
				_ComboCount.text = "X " + Combo.ToString();
				_ComboCount.GetComponent<UITweener>().PlayForward();
			}
		}
	}

	void EnableCommandObjectsInPool(bool Enabled)
	{
		for (int i = 0; i < _CommandObjectPool.Count; i++) {
			NGUITools.SetActive(_CommandObjectPool[i], Enabled);
		}
	}

	GameObject EnableSpecificObjectInPool(int Index, bool Enabled)
	{
		GameObject returnValue = null;
		// Returns null when Index is past the end of the pool.
		if (Index < _CommandObjectPool.Count) {
			returnValue = _CommandObjectPool[Index];
			NGUITools.SetActive(returnValue, Enabled);
		}

		return returnValue;
	}

	CommandItem GetCommandItem(int Index)
	{
		return _CommandObjectPool[Index].GetComponent<CommandItem>();
	}

	Vector3 GetAnchorPosition()
	{
		// Down (0,-1,0) times -50 gives (0,50,0), a point 50 units above the origin.
		return Vector3.zero + Vector3.down * -50f;
	}

	void PlaceEffectSet()
	{
		// Each effect copies its key's local position and starts with its animations stopped; both
		// pools were built with the same count, so the indexes match.
		for (int i = 0; i < _CommandObjectPool.Count; i++) {
			
			GameObject obj = _CommandEffects[i];
			GameObject target = _CommandObjectPool[i];
			
			obj.transform.localPosition = target.transform.localPosition;
			NGUITools.SetActive(obj, true);
			
			CommandItemEffect effect = obj.GetComponent<CommandItemEffect>();
			effect.PlayAnimations(false);
		}
	}

	void PlayCommandEffect(int commandIndex, bool isPlay)
	{
		if (commandIndex < _CommandEffects.Count) {
			
			GameObject target = _CommandObjectPool[commandIndex];
			GameObject obj = _CommandEffects[commandIndex];
			
			// World position is copied because the effect and the key live under different
			// parents.
			obj.transform.position = target.transform.position;
			
			CommandItemEffect effect = obj.GetComponent<CommandItemEffect>();
			effect.PlayAnimations(isPlay);
		}
	}

	public CommandController GetController()
	{
		return _CommandController;
	}

	void ShowComboMultiplier(int val)
	{
		if (val > 0) {
			// A value of 15 shows "+15%"; zero or a negative value clears the label.
			_ComboBounusRate.text = "+" + val.ToString() + "%";
		}
		else {
			_ComboBounusRate.text = string.Empty;
		}
	}

	public void ShowBackGround(bool val)
	{
		NGUITools.SetActive(_CommandsBackGround, val);
	}

	public CommandEffectPlayer GetEffectPlayer()
	{
		return _EffectPlayer;
	}

	public void CommandPlayBegin()
	{
		GetController().ShowCommandButtons(true);
		GetController().ShowConfirmButtons(false);
		GetController().EnableConfirmButton(false);
		// Showing the command buttons and then disabling the confirm button leaves the command
		// background shown.
		StartCommandPlayCountdown();
	}

	public void CommandPlayEnd()
	{
		GetController().ShowCommandButtons(false);
		GetController().ShowConfirmButtons(true);
		GetController().EnableConfirmButton(true);
		GetController().ShowIndicator(true);
		StopCommandPlayCountdown();

		PlayEndJumpPowerAnimation();
	}

	private void StartCommandPlayCountdown()
	{
		_isCommandPlayCountdown = true;
	}

	private void StopCommandPlayCountdown()
	{
		_isCommandPlayCountdown = false;
	}

	private void UpdateCommandPlayCountdown()
	{
		if(_isCommandPlayCountdown)
		{
			float positionInPipe = _playerControl.DirectionAppliedCurrentPositionInPipe();
			// The gauge reads 1 at position 0 and empties at 0.2: position 0.05 gives 1 - 0.25 =
			// 0.75.
			float percentage = positionInPipe / 0.2f;
			float value = 1f - percentage;

			CountdownGauge.value = value;
		}
	}

	private CommandSet _commandSet;

	public void SetSkillCommandSet(CommandSet commandSet)
	{
		// Every pool slot is hidden first so keys left from an earlier set don't stay visible.
		EnableCommandObjectsInPool(false);
		ShowBackGround(true);
		PlayAnimation(true);

		_commandSet = commandSet;
		_commandKeyList = _commandSet._KeyList;
		_commandKeyMaxCount = _commandSet.GetKeyNum();
		// The count restarts at zero, so SetCommandKey shows keys 0 to 2 and the gauge reads POWER
		// 0.
		_commandKeyCount = 0;
		SetCommandKey();

		UpdatePowerByCommandKeyCount();
		JumpPowerUI.SetActive(true);

		// Runs after SetCommandKey so the first three effects copy the keys' new positions.
		PlaceEffectSet();
	}

	public void HideSkillCommandSet()
	{
		EnableCommandObjectsInPool(false);
		ShowBackGround(false);
	}

	public void FinishSkillCommandSet()
	{
		HideSkillCommandSet();

		PlayJumpPowerIdleAnimation();

		JumpPowerUI.SetActive(false);
	}

	private List<ECommandKeyType> _commandKeyList;
	private int _commandKeyMaxCount;
	private int _commandKeyCount;

	public void JudgeCommand(int currentCommandIndex)
	{
		CommandItem obj = GetCommandItem(currentCommandIndex);
		if (null != obj) {
			obj.ShowAll(false);
			obj.PlayEffect();
			PlayCommandEffect(currentCommandIndex, true);

			// After the increment, SetCommandKey moves the next unjudged key into the front row.
			_commandKeyCount++;
			SetCommandKey();
			if(0 < _commandKeyCount)
			{
				UpdatePowerByCommandKeyCount();
			}
			else
			{
				JumpPowerUI.SetActive(false);
			}
		}
	}

	private void SetCommandKey()
	{
		// Three rows: the current key at y 0 with scale 1, the next at y 80 with scale 0.8, and
		// the one after at y 160 with scale 0.5. Rows past the set's length are skipped.
		SetCommandKey(_commandKeyCount, 0f, 1f);
		SetCommandKey(_commandKeyCount + 1, 80f, 0.8f);
		SetCommandKey(_commandKeyCount + 2, 160f, 0.5f);
	}

	private void SetCommandKey(int keyIndex, float localYPos, float keyScale)
	{
		if(keyIndex < _commandKeyMaxCount)
		{
			GameObject skillCommandObject = EnableSpecificObjectInPool(keyIndex, true);
			CommandItem commandItemObject = skillCommandObject.GetComponent<CommandItem>();
			// Depth falls as the index rises: in a 5-key set, key 0 gets depth 5 and key 2 gets
			// depth 3, so nearer keys draw above later ones.
			commandItemObject.SetType(_commandKeyList[keyIndex], _commandKeyList.Count - keyIndex);
			SetCommandKeyPosition(skillCommandObject, _commandKeyList[keyIndex], localYPos, keyScale);
		}
	}

	private void SetCommandKeyPosition(GameObject skillCommandObject, ECommandKeyType keyType, float localYPos, float keyScale)
	{
		float xAxisTranslateAmount = 40f;
		// K_1 sits 40 units to the left and K_2 40 units to the right; any other key type keeps
		// its current position and only gets the scale.
		switch(keyType)
		{
		case ECommandKeyType.K_1:
			skillCommandObject.transform.localPosition = new Vector3(-xAxisTranslateAmount, localYPos, 0f);
			break;
		case ECommandKeyType.K_2:
			skillCommandObject.transform.localPosition = new Vector3(xAxisTranslateAmount, localYPos, 0f);
			break;
		}

		skillCommandObject.transform.localScale = Vector3.one * keyScale;
	}

	private void UpdatePowerByCommandKeyCount()
	{
		// Each judged key adds ten power: 3 keys read "POWER 30" and fill the gauge to 0.3, which
		// is capped at 1 from ten keys on.
		int remainPower = _commandKeyCount * 10;
		RemainCommandKeyCountLabel.text = "POWER " + remainPower.ToString();

		float remainPowerPercentage = remainPower / 100f;
		if(1f < remainPowerPercentage)
		{
			remainPowerPercentage = 1f;
		}
		JumpPowerGauge.value = remainPowerPercentage;
	}




	private Animator _animator;

	private void InitAnimations()
	{
		_animator = gameObject.GetComponent<Animator>();
	}

	private void PlayJumpPowerIdleAnimation()
	{
		_animator.SetTrigger("Idle");
	}

	private void PlayEndJumpPowerAnimation()
	{
		_animator.SetTrigger("End");
	}
}
