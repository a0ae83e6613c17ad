/*
 * Moves a snowboarder across a half-pipe track from touch, mouse and keyboard input. It keeps the
 * rider on the track with downward raycasts and turns, rolls and pitches child objects to match.
 * It also awards scores after jumps judged by a command system. Update scales the frame time,
 * which is zero while paused, and runs the state machine unless frozen. It then renders
 * orientation, keeps the body above the track and refreshes the score UI. UpdateCommonState holds
 * the movement pipeline: launching a pending jump, integrating velocity, sticking to the ground,
 * detecting a jump at the pipe edge, landing and the ground check. The rider's position between
 * the two jump-trigger objects becomes a 0 to 1 value that drives facing angles, roll, speed
 * limits and the speed bonus.
 */
using UnityEngine;
using PlayerState;

public class PlayerControl : MonoBehaviour 
{	
	public eCharacterType _CharacterTypeIndex;
	UIManager _UIManager;
	GameWorld _GameWorld;

    //사운드 연결자
	public GameObject 				_EffectSoundPlayerType;		
	/// <summary>
	/// Created in Start by instantiating _EffectSoundPlayerType and parenting the copy to this
	/// object; null until then.
	/// </summary>
	private EffectSoundPlayer		_EffectSoundPlayer;				
	public BGMPlayer _BGMPlayer;

	/// <summary>
	/// Cap on the x/z magnitude of _currentVelocity in ClampMaxSpeed, lowered to 90% once the rider
	/// is past 0.9 of the way across the pipe.
	/// </summary>
	public float 		_HorizontalMaxSpeed;
	/// <summary>
	/// Cap on _forwardVelocity's magnitude: AccelerationOn sets 7 × 2.5 = 17.5, accelerationOff
	/// restores the base 7.
	/// </summary>
	float 				_CurrentForwardMaxSpeed;

	/// <summary>
	/// Set by StartGame; enables edge-jump checks in UpdateCommonState and grounded roll updates in
	/// RenderState.
	/// </summary>
	private bool		_PassedStartLine;
	/// <summary>
	/// While true, skill reservation and DoGrinding are refused, and IsSkillAvailable falls through
	/// to consuming the jump trigger.
	/// </summary>
	private bool		_PreparingToStop;

	PlayerStateMachine 	_StateMachine;
	/// <summary>
	/// Cleared every airborne frame and set when MakeAcrobatic starts the wall roll, so that roll
	/// fires once per ground contact.
	/// </summary>
	bool				_AcrobaticActionPerformed = false;
	private CharacterItemData _MyCharacter;

	/// <summary>
	/// IsOnGround casts from _GroundCheckerBegin toward this object, limited to the distance
	/// between them.
	/// </summary>
	GameObject			_GroundChecker;
	GameObject			_GroundCheckerBegin;
	
	/// <summary>
	/// SetInAir copies the current value into _IsInAirLastFrame before overwriting it; IsLanded
	/// compares the two.
	/// </summary>
	bool				_IsInAir;
	bool				_IsInAirLastFrame;

	/// <summary>
	/// Level of the last non-null boundary given to ContactWithJumpBoundary; passing null keeps the
	/// old value.
	/// </summary>
	eJumpLevel			_LastContactedLevel;

	/// <summary>
	/// The x positions of these two objects mark the pipe's left and right edges: 0 and 1 in
	/// CurrentPositionInPipe, and the lines CheckNeedToJump tests.
	/// </summary>
	public GameObject 	_JumpTriggerSetLeft;
	public GameObject	_JumpTriggerSetRight;

	/// <summary>
	/// Its sign chooses which pipe normalization is used; ProcessGroundCheck turns 0 into 1 on
	/// contact.
	/// </summary>
	float				_Horizontal;

	public float		_HorizontalMoveSpeed = 10;

	float				_PrevHeight;

	/// <summary>
	/// Compares the height after the state update with _PrevHeight, which Update records before it.
	/// </summary>
	bool _GoingDown;
	/// <summary>
	/// Selects the launch power in GetJumpPowerBySpecificLevel, from 500 at LEVEL1 up to 950.
	/// </summary>
	public eJumpLevel		_JumpLevel;

    //조종함을 기준으로하는 캐릭터 회전, 보드의 롤에 영향을 받지 않는다.
	GameObject			_MainActorRoll;
	/// <summary>
	/// Yaw and pitch rotations are applied to this object's transform; roll goes to _MainActorRoll.
	/// </summary>
	GameObject			_CharacterControllerObject;

    GameCharacterController _CharacterController;

	/// <summary>
	/// Endpoints of the roll slerp; _RollLerpValue advances 10 × _DeltaTime per update, so an
	/// uninterrupted roll finishes after about 0.1 s of scaled time.
	/// </summary>
	Quaternion			_RollDestination;
	Quaternion			_RollFrom;
	float				_RollLerpValue;
	float 				_ForwardMaxSpeedBase = 7;//목표 최고속도

	float 			_BasicGrindingMaxSpeedBonus = 2.5f;

	float			_GrindingAccelBasicBonus = 5;

	/// <summary>
	/// Scaled frame time computed in Update; zero while paused, which stops everything integrated
	/// with it.
	/// </summary>
	public float _DeltaTime;
	bool _FreezeMode = false;

	Vector3 _LastChangeDirPosition = Vector3.zero;


	//그라운드에 보정되는 노말값
	Vector3 _GroundNormal = Vector3.up;

	// 각도 리미트 비율
	readonly float	_AngleLimitPoint = 0.95f;

	public bool			_DisplayDebugInfo = false;
	public ParticleSystem			_SkillEffect;
	public ParticleSystem			_GrindingEffect;

	/// <summary>
	/// Reference height used in DownJumpState to scale how fast the facing angle is corrected.
	/// </summary>
	float 		    _LastJumpHeight = 0;
	eSide 			_Side = eSide.RIGHT_SIDE;

	bool         	_EdgeJump = false;
	bool			_InputEnabled = true;	// 입력이 가능한지.

	/// <summary>
	/// One-shot flag read and cleared by PlaySkill.
	/// </summary>
	bool 			_SkillReserved = false;
	/// <summary>
	/// Set from outside; ConsumeJumpTrigger returns it and clears it.
	/// </summary>
	bool 			_HasTouchedJumpTrigger = false;

	GameObject		_CameraTarget;
	GameObject		_CameraLookTarget;

	/// <summary>
	/// Multiplies Time.deltaTime; the default 1.2 makes game time run 20% faster than real time.
	/// _CurrentSlowWeight is kept between 0.5 and this default.
	/// </summary>
	public float 	_DefaultSlowWeight = 1.2f;
	float           _CurrentSlowWeight = 1f;
	
	public void SetLastJumpHeight(float val)
	{
		_LastJumpHeight = val;
	}

	public void SetInputEnabled(bool val)
	{
		_InputEnabled = val;
	}

	public EffectSoundPlayer GetEffectSoundPlayer()
	{
		return _EffectSoundPlayer;
	}

	public bool IsEdgeJump()
	{
		return _EdgeJump;
	}

	public void SetEdgeJump(bool bVal)
	{
		_EdgeJump = bVal;
	}

	public PlayerStateMachine GetFSM()
	{
		return _StateMachine;
	}

	public void SetSkillReserved(bool val)
	{
		// Requests are ignored during the ending, so a skill cannot be queued once stopping has
		// begun.
		if (!_PreparingToStop)
		{
			_SkillReserved = val;
		}
	}

	public bool IsSkillAvailable()
	{ 
		// Short-circuit: ConsumeJumpTrigger runs, and clears the trigger, only when an edge jump
		// or a stop is under way.
		return ((!IsEdgeJump() && !IsPreparingToStop()) || ConsumeJumpTrigger());

	}
	void PlaySkillOrJustJump()
	{
		// Chooses the camera reaction: a reserved skill only sets velocity 2; an edge jump changes
		// both velocities; otherwise the camera is pushed back and up by the last contacted level.
		if (PlaySkill())
		{
            SnowboardDefinitions.GetMainCamera().SetCameraVelocity(2.0f);
		}
		else if (IsEdgeJump())
		{
            SnowboardDefinitions.GetMainCamera().SetCameraDirVelocity(4.0f);
            SnowboardDefinitions.GetMainCamera().SetCameraVelocity(3f);

			DoJumpAnimation();
		}
		else
		{
            SnowboardDefinitions.GetMainCamera().SetCameraDirVelocity(1.0f);
            SnowboardDefinitions.GetMainCamera().SetCameraVelocity(4.0f);

			Vector3 CameraOffset = Vector3.zero;
			eJumpLevel eTransferPower = GetLastContactedLevel();
			// With a level whose integer value is n, the offset is (0, n, -n).
			CameraOffset += (Vector3.forward * ((int)eTransferPower * -1)) + (Vector3.up * (int)eTransferPower);
            SnowboardDefinitions.GetMainCamera().AddOffset(CameraOffset);
		}
	}


	public bool PlaySkill()
	{
		if (!_SkillReserved)
		{
			return false;
		}

		// Consumes the reservation so a skill plays at most once per request.
		_SkillReserved = false;
		return true;
	}

	public BaseState GetCurrentState()
	{
		return _StateMachine.GetCurrentState();
	}

	public PlayerInfoSystem GetPlayerInfoSystem()
	{
		// Looked up with GetComponent on every call, including the score update each frame.
		return gameObject.GetComponent<PlayerInfoSystem>();
	}

	public bool IsFreezeMode()
	{
		return _FreezeMode;
	}

	public eJumpLevel GetCurrentJumpLevel()
	{
		return _JumpLevel;
	}


	float GetJumpPowerByLevel()
	{
		return GetJumpPowerBySpecificLevel(_JumpLevel);
	}

	public float GetJumpPowerBySpecificLevel(eJumpLevel eLevel)
	{
		// Power rises by 50 per level; every other value, including BAD_JUMP, falls to 950.
		switch (eLevel)
		{
			case eJumpLevel.LEVEL1:		return 500;
			case eJumpLevel.LEVEL2:		return 550;
			case eJumpLevel.LEVEL3:		return 600;
			case eJumpLevel.LEVEL4:		return 650;
			case eJumpLevel.LEVEL5:		return 700;
			case eJumpLevel.LEVEL6:		return 750;
			case eJumpLevel.LEVEL7:		return 800;
			case eJumpLevel.LEVEL8:		return 850;
			case eJumpLevel.LEVEL9:		return 900;
			case eJumpLevel.LEVEL10:		return 950;
			default:					return 950;
		}
	}

	public void SetTouchedJumptrigger(bool bTouched)
	{
		_HasTouchedJumpTrigger = bTouched;
	}

	public bool ConsumeJumpTrigger()
	{
		bool ret = _HasTouchedJumpTrigger;
		_HasTouchedJumpTrigger = false;
		return ret;
	}

	public GameObject GetCameraTarget()
	{
		return _CameraTarget;
	}

	public GameObject GetCameraLookTarget()
	{
		return _CameraLookTarget;
	}

	void UpdateUserGameData()
	{
		SnowboardItemData     EquippedBoard  = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		CharacterItemData    MainCharacter = DataManager.GetInstance().GetMyInventory().GetEquippedCharacter();
	}

    //게임 오브젝트들의 참조를 보장함.
    void Start()
    {
        // The order matters: children, the sound player and the ground checkers must exist, and
        // _CharacterController must be fetched, before SetupCharacterAndBoard uses them.
        _CurrentSlowWeight = _DefaultSlowWeight;
        _MyCharacter = DataManager.GetInstance().GetMyInventory().GetEquippedCharacter();

        // FindChild returns null for a missing child name, so .gameObject then throws a
        // NullReferenceException.
        _CameraTarget = transform.FindChild("CameraTarget").gameObject;
        _CameraLookTarget = transform.FindChild("CameraLookTarget").gameObject;
        _GameWorld = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_GAMEWORLD).GetComponent<GameWorld>();


		GameObject EffectSoundPlayerObject = (GameObject)GameObject.Instantiate( _EffectSoundPlayerType, Vector3.zero, Quaternion.identity );

		EffectSoundPlayerObject.transform.parent = transform;
		_EffectSoundPlayer = EffectSoundPlayerObject.GetComponent<EffectSoundPlayer>();
		 
        _GroundChecker = transform.FindChild("GroundChecker").gameObject;
        _GroundCheckerBegin = transform.FindChild("GroundCheckerBegin").gameObject;
		InitGroundSticking();


        _MainActorRoll = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER);
        _CharacterControllerObject = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_CHARACTER_YAW_CONTROLLER);
        _CharacterController = _CharacterControllerObject.GetComponent<GameCharacterController>();

		_UIManager = GameObject.FindGameObjectWithTag (SnowboardDefinitions.TAG_UI_MANAGER).GetComponent<UIManager>();
		
		// Both endpoints are set to the current rotation so the first roll update does not snap.
		_RollFrom = _MainActorRoll.transform.rotation;
		_RollDestination = _MainActorRoll.transform.rotation;
		SetupCharacterAndBoard();
		// The skill animator takes the main character's avatar so both animators work on the same
		// rig.
		_CharacterController.GetSkillAnimator().avatar = GetAnimator().avatar;

		_EffectSoundPlayer.Init();

		UpdateUserGameData();
		InitScore();

		// Invoke calls PlaySpectatorsSound by name after 2 seconds.
		Invoke( "PlaySpectatorsSound", 2.0f );
    }

	void PlaySpectatorsSound()
	{
		_EffectSoundPlayer.PlayNotDuplicatedSound(eEffectSound.EFFECT_SPECTATORS_2, 1.0f);
	}

	// 플레이 타입에 관련된 초기화
	public void SetupCharacterAndBoard()
	{
		// A fresh state machine drops any previous state history; the jump level also goes back to
		// LEVEL1.
		_StateMachine 	= new PlayerStateMachine(this);
		_JumpLevel		= eJumpLevel.LEVEL1;

		SetCharacterAndBoardType((eCharacterType)DataManager.GetInstance().GetMyInventory().GetEquippedCharacter()._ID,
									DataManager.GetInstance().GetMyInventory().GetEquippedBoard().GetCsv()._BoardProperties.ResourceIndex);

		_CharacterController.Setup();
		// Setup starts with the raised forward cap (17.5) and ground sticking on before entering
		// BoardingState.
		AccelerationOn();
		EnableGroundSticking();
		ChangeState(BoardingState.GetInstance());
	}

	public void SetLastChangeDirPosition(Vector3 vPos)
	{
		_LastChangeDirPosition = vPos;
	}

	public Vector3 GetLastChangeDirPosition()
	{
		return _LastChangeDirPosition;
	}


	public void ChangeState(BaseState State)
	{
		// Every state switch passes through here, so animator values are reset before each change.
		ResetAnimatorValues();
		_StateMachine.ChangeState(State);
	}

	void HideUIAfterGameStart()
	{
		_UIManager.HideUINotInNeedAfterGameStart();
	}

	
	//게임 시작
	public void StartGame()
	{
		_EffectSoundPlayer.PlayNotDuplicatedSound(eEffectSound.EFFECT_START, 1.0f);
		
		// Turning this on enables edge-jump detection and grounded roll updates.
		_PassedStartLine = true;
		_BGMPlayer.PlayRandomBGM();
		_UIManager.StartGame();
		// HideUIAfterGameStart runs one second later through Invoke.
		Invoke( "HideUIAfterGameStart", 1f );

        SnowboardDefinitions.GetMainCamera()._CamGameMode = true;
		ChangeState(BoardingState.GetInstance());
	}

	/// <summary>
	/// Uses the first touch's pixel delta when any finger is down, otherwise the mouse axis.
	/// </summary>
	float GetVerticalDelta()
	{
		if (Input.touchCount > 0)
		{
			return Input.GetTouch(0).deltaPosition.y;
		}
		else
		{
			return Input.GetAxis("Mouse Y");
		}
	}

	float GetHorizontalDelta()
	{
		if( Input.touchCount > 0 )
		{
			return Input.GetTouch(0).deltaPosition.x;
		}
		else
		{
			return Input.GetAxis("Mouse X");
		}
	}

	public bool SwipeUp()
	{
		float speed = 5f;
		// The threshold of 5 is scaled to a 720-pixel-high reference: on a 1440-pixel screen it
		// becomes 2.5.
		speed *= 720f/Screen.height;		
		return GetVerticalDelta() > speed;
	}

	public bool SwipeDown()
	{
		float speed = -5f;
		speed *= 720f/Screen.height;
		return GetVerticalDelta() < speed;
	}

	public bool SwipeRight()
	{
		float speed = 5;
		// Scaled to a 1280-pixel-wide reference: a 640-pixel-wide screen raises the threshold to
		// 10.
		speed *= 1280f / Screen.width;

		return GetHorizontalDelta() > speed;
	}


	public bool HasTwoTouchEnter()
	{
		// True when a second finger began this frame, or when the first began while a second is
		// present.
		if( Input.touchCount > 1 )
		{
			if( Input.GetTouch(1).phase == TouchPhase.Began )
			{
				return true;
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				return true;
			}
		}
		
		return false;
	}
	
	void KeepTouchPos()
	{
		 
		// Called every frame from Update; KeyDown's side effect of setting _TouchBegan is the part
		// that matters.
		if( !KeyDown(false) )
		{
			return;
		}

		
	}

	public bool IsKeyDown(bool bForceTest)
	{
		// bForceTest bypasses the input-disabled check but never the UI-hover check.
		if ( null != UICamera.hoveredObject)	// UI위에서는 터치 허락 안함.
		{
			return false;
		}

		if (!_InputEnabled && !bForceTest)
		{
			return false;
		}
		

		// A held touch means exactly one touch that is stationary or moving; the frame it begins
		// or ends does not count.
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				return true;
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				return true;
			}
		}

		return false;
	}

	public bool IsKeyUp()
	{
		if (null != UICamera.hoveredObject)	// UI위에서는 터치 허락 안함.
		{
			return false;
		}

		if (!_InputEnabled)
		{
			return false;
		}


		// True on every frame with no touches, not only the frame of release.
		if(Input.touchCount == 0 ) 
		{
			return true;
		}

		return false;
	}
	 	
	 //터치패드/키보드의 DOWN 시점
	public bool KeyDown(bool bForceTest)
	{
		if (!_InputEnabled && !bForceTest)	// 입력 불가이면 통과
		{
			return false;
		}

		if (null != UICamera.hoveredObject)	// UI위에서는 터치 허락 안함.
		{
			return false;
		}


		bool bTouchedNow = false;
		// Space and Keypad0 use GetKey, so they report true on every frame they are held; a touch
		// counts only on its Began frame.
		if (Input.GetKey(KeyCode.Keypad0) || Input.GetKey(KeyCode.Space))
		{
			bTouchedNow = true;
		}
		else if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				bTouchedNow = true;
			}
		}
		if (bTouchedNow)
		{
			_TouchBegan = true;
		}
		return bTouchedNow;
	}

	 //터치패드/키보드의 UP 시점
	public bool KeyUp(bool bForceTest )
	{
		if (null != UICamera.hoveredObject)	// UI위에서는 터치 허락 안함.
		{
			return false;
		}

		if (!_InputEnabled && !bForceTest)
		{
			return false;
		}

		bool bTouchedNow = false;
		// Only a single touch reaching Ended counts; releasing a key is not detected here.
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				bTouchedNow = true;
			}
		}
		if (bTouchedNow)
		{
			_TouchBegan = false;
		}
		return bTouchedNow;
	}
		
	public Animator GetAnimator()
	{
		// Performs a tag search on every call, and RenderState calls it several times per frame.
		return GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_MAINCHARACTER).GetComponent<Animator>();
	}


	public void SetFreezeMode(bool bVal)
	{
		_FreezeMode = bVal;
	}

	public void IncreaseGameSpeedByAmount(float val)
	{
		_CurrentSlowWeight += val;
		// With weight 1.2 and val -1, the sum 0.2 is clamped up to 0.5.
		_CurrentSlowWeight = Mathf.Clamp(_CurrentSlowWeight, 0.5f, _DefaultSlowWeight);
    }

	public void ResetGameSpeed()
	{
		_CurrentSlowWeight = _DefaultSlowWeight;
	}

	// pause
	bool _Pause = false;

	//set pause state
	public void Pause(bool val, bool enableInput)
	{
		// Pausing also sets input availability; Update zeroes _DeltaTime while _Pause is true.
		_Pause = val;
		_InputEnabled = enableInput;
	}

	// ture if pausing
	public bool IsPaused()
	{
		return _Pause;
	}

	private void SetCharacterAndBoardType(eCharacterType characterType, int boardResourceIndex)
	{
        SnowboardDefinitions.GetCharacterController().SetCharacterAndBoard(characterType, boardResourceIndex);
	}
    
	public void ResetAnimatorValues()
	{
	}


	//현재 바라보는방향
	float CurrentFacingAngle()
	{
		// Signed yaw in degrees within -180 to 180; turning toward +x gives a positive cross y and
		// so a positive angle.
		if(Vector3.Cross(Vector3.forward,  _CharacterControllerObject.transform.forward).y > 0)
		{
			return Vector3.Angle(Vector3.forward,  _CharacterControllerObject.transform.forward);
		}
		else
		{
			return -Vector3.Angle(Vector3.forward,  _CharacterControllerObject.transform.forward);
		}
	}
	
	// 회전
	public void AddFacingAngle(float fOffset)
	{
		_CharacterControllerObject.transform.Rotate(Vector3.up, fOffset);
	}
	
    // 캐릭터 피치 회전
	void AddFacingPitchAngle(float fOffset)
	{
		 _CharacterControllerObject.transform.Rotate(Vector3.right, fOffset);
	}

	// 현재 보드 롤 상태 로직
	float CurrentActorRollAngle()
	{
		// Signed roll in degrees; tilting the up axis toward +x gives a negative cross z and so a
		// positive angle.
		if(Vector3.Cross(Vector3.up,  _MainActorRoll.transform.up).z <0)
		{
			return Vector3.Angle(Vector3.up,  _MainActorRoll.transform.up);
		}
		else
		{
			return -Vector3.Angle(Vector3.up,  _MainActorRoll.transform.up);
		}
	}

	// 뱡향 전환 후 캐릭터 회전
	void MakeSmoothTurn()
	{		
		// Both branches rotate about up by the full difference, so while boarding with nonzero x
		// velocity the yaw is set straight to DestAngle each frame.
		if( IsInState(BoardingState.GetInstance()) )
		{
			if(GetCurrentDir() == eDirection.DIR_RIGHT)
			{
				float fAngle = DestAngle(CurrentPositionInPipe(GetPosition().x))-CurrentFacingAngle();
				
				if(fAngle > 0)
				{
					_CharacterControllerObject.transform.Rotate(Vector3.up, fAngle);
				}
				else
				{
					AddFacingAngle(fAngle);
				}
			}
			else if(GetCurrentDir() == eDirection.DIR_LEFT)
			{
				float fAngle = DestAngle(CurrentPositionInPipe(GetPosition().x)) - CurrentFacingAngle();
				
				if(fAngle < 0)
				{
					_CharacterControllerObject.transform.Rotate(Vector3.up, fAngle);
				}
				else
				{
					AddFacingAngle(fAngle);
				}
			}
		}
	}

	public void SetRollDestinationInstant(Vector3 vNormal)
	{
		Vector3 vFrom = Vector3.up;
		Quaternion ed = new Quaternion();

		// Builds the rotation that turns world up onto vNormal; a lerp value of 1 makes the next
		// UpdateRollDestination land on it at once.
		ed.SetFromToRotation(vFrom, vNormal);
		
		_RollFrom = _MainActorRoll.transform.rotation;
		_RollDestination = ed;

		_RollLerpValue = 1.0f;
	}

	public void SetRollDestination(Vector3 vNormal)
	{
		Vector3 vFrom = Vector3.up;
		Quaternion ed = new Quaternion();

		ed.SetFromToRotation(vFrom, vNormal);

		// Capturing the current rotation and restarting at 0 means repeated calls each frame move
		// the roll 10 × _DeltaTime of the remaining way, an easing approach.
		_RollFrom = _MainActorRoll.transform.rotation;
		_RollDestination = ed;

		_RollLerpValue = 0.0f;
	}

	
	void UpdateRollDestination()
	{
		// At _DeltaTime 0.02, five updates reach 1 when no new destination interrupts.
		_RollLerpValue += _DeltaTime * 10f;

		if (_RollLerpValue > 1f)
		{
			_RollLerpValue = 1f;
		}

		 _MainActorRoll.transform.rotation = Quaternion.Slerp(_RollFrom, _RollDestination, _RollLerpValue);
	}

	void SetPositionTo(Vector3 vPos)
	{
		transform.position = vPos;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	void ClampPosition(float fNewX)
	{
		// Only x is replaced; y and z are kept.
		SetPositionTo(new Vector3(fNewX, GetPosition().y, GetPosition().z));
	}

	public void SetDirectionChangeState()
	{
		ChangeState(DirectionChangeState.GetInstance());
	}


	bool IsGoingDownward(float fHeight)
	{
		// True when the height has dropped since _PrevHeight was recorded at the start of this
		// Update.
		if (_PrevHeight > fHeight)
			return true;
		return false;
	}

	void UpdateDeltaTime(float fTime)
	{
        SnowboardDefinitions.SetDeltaTime(fTime);
	}

	
	void Update () 
	{
		if(!_Pause)
		{
			// At 60 fps with weight 1.2, _DeltaTime is about 1.2 × 0.0167 ≈ 0.02.
			_DeltaTime = _CurrentSlowWeight * Time.deltaTime;
		}
		else
		{
			_DeltaTime = 0;
		}

		// Published to SnowboardDefinitions so other code uses the same scaled time.
		UpdateDeltaTime(_DeltaTime);
		
		KeepTouchPos();
		
		_PrevHeight = transform.position.y;
			
		if(!_FreezeMode)
		{
			_StateMachine.UpdateState();
		}
		
		// RenderState and the track check run even in freeze mode; only the state update is
		// skipped.
		RenderState();
		
		_GoingDown = IsGoingDownward(GetPosition().y);

		// Runs after movement so any sinking this frame is undone before the frame ends.
		NeverGoThroughTrack();
		
		UpdateUI();
	}
	
	bool IsInEventArea()
	{
		// True before the start line, while stopping, and after the end line.
		if(!_PassedStartLine)
		{
			return true;
		}
		if(_PreparingToStop)
		{
			return true;
		}
		
		if(_isPassedEndLine)
		{
			return true;
		}
		
		return false;
	}

	bool _TouchBegan = false;

	void UpdateUI()
	{
		_UIManager.UpdateTotalScore(GetPlayerInfoSystem().GetTotalScore());
	}


	//방향전환 애니메이션을 위한 타겟 angle계산
    // 현재 보드 진행하는 전체 파이프 중 위치에 따른 각도
    float DestAngle(float t)
    {
        // t is the 0 to 1 pipe position. Moving right: 40 + 50t, clamped to 0..89, so t = 0.5
        // gives 65. Moving left: -40 - 50(1 - t), clamped to -89..0, so t = 1 gives -40. With no
        // direction, only t exactly 0 or 1 gives ±40, and anything else gives 0.
        float fMaxAngle = 40;
        if (GetCurrentDir() == eDirection.DIR_RIGHT)
        {
            fMaxAngle += 50 * t;
            fMaxAngle = Mathf.Clamp(fMaxAngle, 0, 89);
            return fMaxAngle;
        }
        else if (GetCurrentDir() == eDirection.DIR_LEFT)
        {
            fMaxAngle = (-fMaxAngle) + ((-50) * (1f - t));
            fMaxAngle = Mathf.Clamp(fMaxAngle, -89, 0);

            return fMaxAngle;
        }
        else
        {
            if (t == 0)
            {
                return fMaxAngle;
            }
            else if (t == 1)
            {
                return -fMaxAngle;
            }
            else
            {
                return 0;
            }
        }
    }

	//우향일때 파이프 위치 변화
	public float DirectionAppliedCurrentPositionInPipe()
	{
		// Measures from the wall being left toward the one approached: with the left edge at -10,
		// the right edge at 10 and x = 6 while moving left, (6 - 10) / (-20) = 0.2.
		float rateX;
		if (_Horizontal > 0)
		{
			rateX = CurrentPositionInPipe(GetPosition().x);
		}
		else
		{
			rateX = CurrentPositionInPipeInverse();
		}

		return rateX;
	}

	//파이프 위치계산
	public float CurrentPositionInPipe( float fXPos )
	{
		float fLeft = 0;
		float fRight = 0;
		float fMe = fXPos;
		float fRet = 0;
		
		fLeft = _JumpTriggerSetLeft.transform.position.x;
		fRight = _JumpTriggerSetRight.transform.position.x;
		
		// 0 at the left trigger and 1 at the right, below 0 or above 1 outside them; with left
		// -10, right 10 and x 5 the result is 0.75. Triggers sharing an x make the float division
		// give infinity or NaN.
		fRet = (( fMe - fLeft ) / (fRight - fLeft));
		
		return fRet;
	}

	//왼쪽으로 이동했을때 파이프 위치
	float CurrentPositionInPipeInverse()
	{
		float fLeft = 0;
		float fRight = 0;
		float fMe = GetPosition().x;
		float fRet = 0;
		
		fRight = _JumpTriggerSetRight.transform.position.x;
		fLeft = _JumpTriggerSetLeft.transform.position.x;
		
		fRet = (( fMe - fRight ) / (fLeft - fRight));
		
		return fRet;
	}

	public eJumpLevel GetLastContactedLevel()
	{
		return _LastContactedLevel;
	}

	public void UpdateDefaultHorizontalMovement()
	{
		// Drops the forward cap to the base 7 before adding horizontal velocity.
		accelerationOff();
		updateHorizontalMovement();
	}

	bool ProcessLanding()
	{
		// True on the frame contact returns after air time, and on every grinding frame; it also
		// restores the game camera.
		if (IsLanded() || IsGrinding())
		{
			_isJumping = false;
			SnowboardDefinitions.GetMainCamera()._CamGameMode = true;
			SnowboardDefinitions.GetMainCamera().ReturnToDefaultFov();
			return true;
		}
		return false;
	}
	
	public void TryLevelJump()
	{
		TryJump(GetJumpPowerByLevel());
	}

	private void SeeIfNeedToGoJumpState()
	{
		// Runs after ProcessSideAction has set an upward velocity and _isJumping, moving into
		// StartJumpState.
		if (0 < _currentVelocity.y && _isJumping)
		{
			ChangeState(StartJumpState.GetInstance());
		}
	}
	
	bool ProcessGroundCheck()
	{
		Vector3 vPos, vNormal;
		// Skipped while jumping up so the launch is not cancelled by the ground under the rider.
		if (IsOnGround(out vPos, out vNormal) && IsJumpingUp() == false)
		{
			if(_Horizontal == 0)
			{
				_Horizontal = 1;
			}

			KeepAboveGround(vPos.y);
			// Past 0.95 of the way across, the ground normal no longer drives the roll, so the
			// wall roll from MakeAcrobatic is kept.
			if (DirectionAppliedCurrentPositionInPipe() < _AngleLimitPoint)
			{
				SetRollDestination(vNormal);
			}

			SetInAir(false);
			// Only downward velocity is removed, so an upward launch survives contact.
			if (_currentVelocity.y < 0)
			{
				_currentVelocity.y = 0;
			}
			_GroundNormal = vNormal;
			return true;
		}
		else
		{
			SetInAir(true);
		}

		// Gravity is applied only on frames without ground contact.
		ApplyGravity();
		return false;
	}

	/// <summary>
	/// Gravity, jumps and horizontal steering go into _currentVelocity; forward speed accumulates
	/// separately in _forwardVelocity; _jumpVelocity holds a pending launch set by TryJump and
	/// cleared by ProcessSideAction.
	/// </summary>
	Vector3				_currentVelocity = Vector3.zero;
	Vector3				_forwardVelocity = Vector3.zero;
	Vector3				_jumpVelocity = Vector3.zero;
	bool				_isJumping = false;

	void ProcessFinalMovement()
	{
		// Adds 10 × move delta per frame (× 5 while grinding); at 0.02 that is 0.2 per frame,
		// reaching the 17.5 cap after about 88 frames.
		_forwardVelocity += CalculateForwardVelocity();
		_forwardVelocity = Vector3.ClampMagnitude(_forwardVelocity, _CurrentForwardMaxSpeed);
		// NextPosition uses the velocity before ClampMaxSpeed, so the clamp takes effect from the
		// next frame.
		Vector3 NextPosition = GetPosition() + ((_currentVelocity + _forwardVelocity) * GetMoveDeltaTime() * 1f);
		
		ClampMaxSpeed();

		if(IsGrinding())
		{
			// While grinding, the rider is pulled 10 × move delta of the offset toward the
			// boundary, and the computed z keeps forward motion going.
			Vector3 PullPoint = (_GrindingBoundary.transform.position - transform.position) * GetMoveDeltaTime() * 10f;
			PullPoint += GetPosition();
			PullPoint.z = NextPosition.z;
			SetPositionTo(PullPoint);
		}
		else
		{
			SetPositionTo(NextPosition);
		}

	}
	
	public bool HasPassedStartLine()
	{
		return _PassedStartLine;
	}

	void ReadyToFinish()
	{
		// Finishing starts only once the rider is near the middle of the pipe, between 0.4 and
		// 0.6.
		if (0.4f < DirectionAppliedCurrentPositionInPipe() && DirectionAppliedCurrentPositionInPipe() < 0.6)
		{
			_UIManager.ShowFinish(true, _isClear);
			ChangeState(FinishBoardingState.GetInstance());
		}
	}
	
	public void UpdateCommonState()
	{
		// A launch or failed-command grind this frame turns ground sticking off so sticking does
		// not pull the rider back down.
		if (ProcessSideAction())
		{
			DisableGroundSticking();
		}
		
		if (_isPassedEndLine)
		{
			ReadyToFinish();
		}

		SeeIfNeedToGoJumpState();
		ProcessFinalMovement();
		
		// Runs after the position update so the new position is pinned to, or kept above, the
		// ground.
		ForceStickingOnGround();
		
		if (_PassedStartLine)
		{
			CheckNeedToJump();
		}

		// Landing turns sticking back on; outside grinding it returns to boarding, clears the
		// boundary and plays the landing trigger and sound.
		if (ProcessLanding())
		{
			EnableGroundSticking();
			if(IsGrinding() == false)
			{
				ChangeState(BoardingState.GetInstance());
				ContactWithJumpBoundary(null);
				PlayTriggerAnimation("Landing");

				_EffectSoundPlayer.PlayNotDuplicatedSound(eEffectSound.EFFECT_LANDING, 1f);
			}
		}

		// _IsInAir still holds the previous ground check here, because ProcessGroundCheck runs
		// last.
		if( IsInState(BoardingState.GetInstance()) && _IsInAir  )
		{
			ChangeState(DownJumpState.GetInstance());
		}
		
		// Last step, so its SetInAir result feeds IsLanded on the next frame.
		ProcessGroundCheck();
	}
	
	void RenderState()
	{
		if ( IsInState(FinishBoardingState.GetInstance()) )
		{
			return;
		}
		
		// Jumping up eases the yaw toward 0 by _DeltaTime of the current angle each frame.
		if (IsInState(StartJumpState.GetInstance()))
		{
			AddFacingAngle(-CurrentFacingAngle() * _DeltaTime * 1f);
		}
		else if (IsInState(DownJumpState.GetInstance()))
		{
			float fForce = 1;
			if (transform.position.y > 0 && _LastJumpHeight > 0)
			{
				// The correction shrinks with height: at y 4 after a jump of 8, fForce 0.5 gives a
				// per-frame step of _DeltaTime × the angle error.
				fForce = transform.position.y / _LastJumpHeight;
			}
			
			float fError = CurrentFacingAngle() - DestAngle(CurrentPositionInPipe(GetPosition().x));
			AddFacingAngle(-fError * _DeltaTime * fForce * 2f);
		}
		else if(IsInState(GrindingState.GetInstance()) )
		{
			// Grinding removes the whole yaw at once and sets the grinding roll.
			AddFacingAngle(-CurrentFacingAngle());
			DoGrindingAnimation();
		}
		
		MakeSmoothTurn();

		if(GetCurrentDir() == eDirection.DIR_LEFT)
		{
			// Sloping gets the pipe position measured in the direction of travel, or 0 when there
			// is no direction.
			GetAnimator().SetFloat("Sloping", CurrentPositionInPipeInverse());
		}
		else if(GetCurrentDir() == eDirection.DIR_RIGHT)
		{
			GetAnimator().SetFloat("Sloping", CurrentPositionInPipe(GetPosition().x));
		}
		else
		{
			GetAnimator().SetFloat("Sloping", 0);
		}

		if (!_IsInAir)
		{
			MakeAcrobatic();
		}
		else
		{
			_AcrobaticActionPerformed = false;
		}

		// Roll is eased only on the ground after the start line, or while grinding; otherwise it
		// stays as set.
		if ((_PassedStartLine && !_IsInAir) || IsInState(GrindingState.GetInstance()))
		{
			UpdateRollDestination();
		}

		if (!_IsInAir)
		{
			MakePitchForGround();
		}
	}
	
	void MakePitchForGround()
	{
		// The character's up axis and the ground normal are projected onto the y-z plane, and the
		// signed angle between them is measured about x.
		Vector3 vCharacterToWorldDir = _CharacterControllerObject.transform.up;
		vCharacterToWorldDir.x = 0;
		Vector3 vGroundNormalDir = _GroundNormal;
		vGroundNormalDir.x = 0;
		
		
		Vector3 cross = Vector3.Cross(vCharacterToWorldDir, vGroundNormalDir);
		float angle = Vector3.Angle(vCharacterToWorldDir, vGroundNormalDir);
		
		if (cross.x < 0)
			angle *= -1;
		
		// Pitch is corrected only before the start line.
		if (!HasPassedStartLine())
		{
			AddFacingPitchAngle(angle); 
		}
	}
	
	void MakeAcrobatic()
	{
		if (_AcrobaticActionPerformed)
		{
			return;
		}
		
		// Crossing 0.95 of the pipe in the direction of travel rolls the rider 89° toward that
		// wall once; with _Horizontal 0 nothing happens.
		if (_Horizontal > 0)
		{
			
			float rateX = CurrentPositionInPipe(GetPosition().x);
			if (rateX > _AngleLimitPoint)
			{
				// 처음에 display되게
				_AcrobaticActionPerformed = true;
				
				SetRollDestination(Roll(Vector3.up, 89));
			}
		}
		else if (_Horizontal < 0)
		{
			
			float rateX = CurrentPositionInPipeInverse();
			if (rateX > _AngleLimitPoint)
			{
				// 처음에 display되게
				_AcrobaticActionPerformed = true;
				
				SetRollDestination(Roll(Vector3.up, -89));
			}
		}
	}
	
	public Vector3 Roll(Vector3 vector, float fAngle)
	{
		// Rotates about world z: Roll(up, 90) gives -x, so positive angles tilt the up axis toward
		// -x.
		Quaternion q = Quaternion.AngleAxis(fAngle, Vector3.forward);
		
		return q * vector;
	}

	void KeepAboveGround(float fHeight)
	{
		// Only raises the body, never lowers it.
		if(GetPosition().y < fHeight)
		{
			SetPositionTo(new Vector3(GetPosition().x, fHeight, GetPosition().z));
		}
	}

	void SetInAir(bool bVal )
	{
		_IsInAirLastFrame = _IsInAir;
		
		_IsInAir = bVal;
	}
	
	public bool IsLanded()
	{
		// True for one frame only, since the next SetInAir copies false into _IsInAirLastFrame.
		return _IsInAirLastFrame && !_IsInAir;
	}

	public bool IsInAir()
	{
		return _IsInAir;
	}


	void NeverGoThroughTrack()
	{
		Vector3 pos = GetPosition();
		// Casts down from y = 100 for 100 units, so only track surfaces between y 0 and 100 are
		// seen.
		pos.y = 100;
		RaycastHit[] hits = Physics.RaycastAll(pos, Vector3.down, 100);

        for (int i = 0; i < hits.Length; i++)
        {
			Vector3 p = GetPosition();
			p.y = hits[i].point.y;

			if( hits[i].collider && hits[i].collider.CompareTag( SnowboardDefinitions.TAG_TRACK )  )
			{
				// The position moves up on each higher hit, so the body ends 0.001 above the
				// highest track hit that was above it.
				if( hits[i].point.y > GetPosition().y )
				{
					SetPositionTo(new Vector3(GetPosition().x, hits[i].point.y + 0.001f, GetPosition().z));
				}
			}
        }
	}

	bool IsOnGround(out Vector3 vPos, out Vector3 vNormal)
	{
		 
		 
		vPos = Vector3.zero;
		vNormal = Vector3.up;
		
		float fMaxDist = Vector3.Distance(_GroundCheckerBegin.transform.position, _GroundChecker.transform.position );
		Vector3 vRayDir = _GroundChecker.transform.position - _GroundCheckerBegin.transform.position;
		
		// RaycastAll's results are not sorted by distance, so with several track hits the one
		// returned is the first in the array, not always the nearest.
		RaycastHit[] hits = Physics.RaycastAll(_GroundCheckerBegin.transform.position, vRayDir.normalized, fMaxDist);

        for (int i = 0; i < hits.Length; i++)
        {
			
			Vector3 p = GetPosition();
			p.y = hits[i].point.y;

			if(hits[i].collider && hits[i].collider.CompareTag(SnowboardDefinitions.TAG_TRACK)  )
			{
				// The contact point keeps the body's x and z and takes only the hit height.
				vPos = p;
				vNormal = hits[i].normal;
				return true;
			}
        }

		return false;
	}

	public float GetGroundHeight()
	{
		Vector3 vRayStart = _GroundCheckerBegin.transform.position;
		
		Vector3 vRayDir = _GroundStickingChecker.transform.position - vRayStart;
		float fMaxDist = Vector3.Distance(_GroundStickingChecker.transform.position, vRayStart);
		RaycastHit[] hits = Physics.RaycastAll(vRayStart, vRayDir.normalized, fMaxDist);

		for (int i = 0; i < hits.Length; i++)
		{
			if(hits[i].collider && hits[i].collider.CompareTag(SnowboardDefinitions.TAG_TRACK) )
			{
				return hits[i].point.y;
			}
		}

		// With no track hit the height is 0, which ForceStickingOnGround then applies while
		// sticking is on.
		return 0;
	}

	public void SetSide(eSide eSide)
	{
		_Side = eSide;
	}
	
	public eSide GetSide()
	{
		return _Side;
	}


	public void ApplyOppositeHorizontalSpeedToSide()
	{
		// Steers half speed away from the current side; any other side stops horizontal steering.
		if(_Side == eSide.RIGHT_SIDE )
		{
			_Horizontal = -0.5f;
		}
		else if(_Side == eSide.LEFT_SIDE)
		{
			_Horizontal = 0.5f;
		}
		else
		{
			_Horizontal = 0;
		}
	}

	public void InverseHorizontalSpeed()
	{
		_Horizontal *= -1;
	}

	void ClampMaxSpeed()
	{
		Vector2 vHorizontalVelocity = new Vector2(_currentVelocity.x, _currentVelocity.z);
		Vector3 vClampedVelocity;

		float fLimit = _HorizontalMaxSpeed;

		// Example with max 10: from 0.9 of the way across, the limit is 9.
		if (DirectionAppliedCurrentPositionInPipe() < 0.9f)
			fLimit = _HorizontalMaxSpeed;
		else
			fLimit = _HorizontalMaxSpeed * 0.9f;


		if(vHorizontalVelocity.magnitude > fLimit)
		{
			// Only the x/z part is rescaled and y is kept: (12, y, 5) has magnitude 13 and becomes
			// about (9.23, y, 3.85) for a limit of 10.
			vClampedVelocity = new Vector3(_currentVelocity.x, 0f, _currentVelocity.z).normalized * fLimit;

			_currentVelocity = new Vector3(vClampedVelocity.x, _currentVelocity.y, vClampedVelocity.z);
		}
	}

	void updateHorizontalMovement()
	{
		Vector3 vHorizontalMove = Vector3.right;
		
		// Chooses the step from the previous state: after DownJumpState the step 0.2 × h × speed
		// is not time-scaled; after a direction change it is 5 times the normal time-scaled step.
		if (_StateMachine.GetPrevState() == DownJumpState.GetInstance())
		{
			vHorizontalMove *= _Horizontal * _HorizontalMoveSpeed * 0.2f;
		}
		else if (_StateMachine.GetPrevState() == DirectionChangeState.GetInstance())
		{
			vHorizontalMove *= _Horizontal * _HorizontalMoveSpeed * GetMoveDeltaTime() * 5f;
		}
		else
		{
			// With h 1, speed 10 and move delta 0.02 this adds 0.2 per frame.
			vHorizontalMove *= _Horizontal * _HorizontalMoveSpeed * GetMoveDeltaTime();
		}

		// Steering is added only on the ground.
		if (!_IsInAir)
		{
			_currentVelocity += vHorizontalMove;
		}
	}
	
	public Vector3 PositionUnderCursor()
	{
		Vector3 RetVal = new Vector3();
		RetVal.x = Input.mousePosition.x / Screen.width;
		RetVal.x = Mathf.Clamp01(RetVal.x);
		// Maps the mouse x from 0..1 of the screen width to -1..1; y and z stay 0.
		RetVal.x = -1f + (2f * RetVal.x);
		
		return RetVal;
	}
	
	public Vector3 CalculateForwardVelocity()
	{
		Vector3 FinalVelocity = Vector3.forward * GetMoveDeltaTime();
		
		if( IsGrinding() )
		{
			// Per frame this is 10 × move delta forward, or 50 × while grinding.
			return FinalVelocity * 10f * _GrindingAccelBasicBonus;
		}
		else
		{
			return FinalVelocity * 10f;
		}
	}
	
	 
	void ApplyGravity()
	{
		// 9.8 × 2.1 = 20.58 units/s², using _DeltaTime rather than the speed rate; the fall speed
		// is capped at 30.
		_currentVelocity += -Vector3.up * 9.8f * _DeltaTime * 2.1f;

		float fVelocityLimit = 30;
		if (_currentVelocity.y < -fVelocityLimit)
		{
			_currentVelocity.y = -fVelocityLimit;
		}
	}
	
 
	void DoSlopeAnimation(float fRight)
	{
		GetAnimator().SetFloat("HorizontalSpeed", -fRight);
	}
	
	public void DoJumpAnimation()
	{
	}
	
	public void DoFallingAnimation()
	{
	}
	
	public void PlayTriggerAnimation(string anim)
	{
		// Null or empty names are ignored so SetTrigger never gets one.
		if (anim != null && anim.Length > 0)
		{
			GetAnimator().SetTrigger(anim);
		}
	}

	void Reset()
	{
	}
	
	public void AccelerationOn()
	{
		// 7 × 2.5 = 17.5.
		float accelTarget = _ForwardMaxSpeedBase * _BasicGrindingMaxSpeedBonus;
		
		_CurrentForwardMaxSpeed = accelTarget;
	}
	
	void accelerationOff()
	{
		_CurrentForwardMaxSpeed = _ForwardMaxSpeedBase;
	}
	
	public bool IsGrinding()
	{
		return GetCurrentState() == GrindingState.GetInstance();
	}
	
	public bool IsGrindingMoreThanSec(float fSec)
	{
		// Compares the remaining timer: ResetGrindingTime sets it to 0.2 and RemoveGrindingTime
		// counts it down.
		return (_GrindingTime >= fSec);
	}

	public bool IsJumpingState()
	{
		return IsInState(DownJumpState.GetInstance()) 
			|| IsInState(StartJumpState.GetInstance()) 
			|| IsInState(TransitionJumpState.GetInstance());
	}

	public bool IsJumpingDown()
	{
		return IsInState(DownJumpState.GetInstance());
	}

	public bool IsBoarding()
	{
		return IsInState(BoardingState.GetInstance());
	}

	public bool IsJumpingUp()
	{
		return IsInState(StartJumpState.GetInstance());
	}

	bool IsInState(BaseState State)
	{
		return (GetCurrentState() == State);
	}

	public void SetPreparingToStop(bool bStop)
	{
		_PreparingToStop = bStop;
		
		// Only starting a stop adjusts the camera; clearing the flag leaves it as is.
		if (bStop)
		{
			ReadyToStop();
		}
	}

	void ReadyToStop()
	{
        SnowboardDefinitions.GetMainCamera()._CamGameMode = true;
        SnowboardDefinitions.GetMainCamera().SetCameraVelocity(1);
	}
	
	public bool IsPreparingToStop()
	{
		return _PreparingToStop;
	}

	public void PreparingToStop()
	{
		Reset();
        
        // A grind is left through DirectionChangeState before the stop flag is set.
        if (IsGrinding())
        {
            ChangeState(DirectionChangeState.GetInstance());
        }

		SetPreparingToStop(true);
		_UIManager.ReadyToEndGame();

		_JumpLevel = eJumpLevel.LEVEL1;
	}

	public float GetTraveledDistance()
	{
		// Distance is the absolute z, so travel toward -z counts the same as +z.
		return Mathf.Abs(GetPosition().z);
	}

	void OnGUI()
	{
		// The debug overlay is drawn only when _DisplayDebugInfo is set in the inspector.
		if (!_DisplayDebugInfo)
		{
			return;
		}
		string DisplayText = "Side " + _Side + "\n"
							+ " CameraGameMode " + SnowboardDefinitions.GetMainCamera()._CamGameMode + "\n"
							+ " PrevState " + _StateMachine.GetPrevState() + "\n"
							+ " Pos " + DirectionAppliedCurrentPositionInPipe();
				
				
		GUI.TextArea (new Rect(10,10, 220,200), DisplayText);
	}

	void OnEnable() 
	{
		
	}
	void OnDisable() 
	{
		
	}

	void OnSequenceStopEvent() 
	{
		// Lifts freeze mode so the state machine resumes, and resets the camera field of view.
		_FreezeMode = false;
        SnowboardDefinitions.GetMainCamera().ReturnToDefaultFov();
	}

	public void ShowTutorialText(string text)
	{
		_UIManager._InGameUI.ShowSpeechBubble(text);
	}

	public void ShowRightFinger(bool val)
	{
		_UIManager._InGameUI.ShowRightFinger(val);
	}

	public void ShowLeftFinger(bool isShow)
	{
		_UIManager._InGameUI.ShowLeftFinger(isShow);
	}

	public void ShowJumpFinger(bool val)
	{
		_UIManager._InGameUI.ShowJumpFinger(val);
	}

	public void HideTutorialText()
	{
		_UIManager._InGameUI.HideSpeechBubble();
	}
	
	void SetTutorialMode(bool val)
	{
		_UIManager.SetTutorialMode(val);
	}

	public CommandPlayer GetCommandPlayer()
	{
		return GetComponent<CommandPlayer>();
	}
	
	// command성공/실패에 따라 점프 액션이 달라지
	public void DecideJumpLevel(int power)
	{
		// Buckets of 10: 75 gives LEVEL7, 100 or more gives LEVEL10, 1 to 19 gives LEVEL1, and 0
		// or less gives BAD_JUMP, which ProcessSideAction treats as a failed jump.
		if (100 <= power)
			_JumpLevel = eJumpLevel.LEVEL10;
		else if (90 <= power)
			_JumpLevel = eJumpLevel.LEVEL9;
		else if (80 <= power)
			_JumpLevel = eJumpLevel.LEVEL8;
		else if (70 <= power)
			_JumpLevel = eJumpLevel.LEVEL7;
		else if (60 <= power)
			_JumpLevel = eJumpLevel.LEVEL6;
		else if (50 <= power)
			_JumpLevel = eJumpLevel.LEVEL5;
		else if (40 <= power)
			_JumpLevel = eJumpLevel.LEVEL4;
		else if (30 <= power)
			_JumpLevel = eJumpLevel.LEVEL3;
		else if (20 <= power)
			_JumpLevel = eJumpLevel.LEVEL2;
		else if (0 < power)
			_JumpLevel = eJumpLevel.LEVEL1;
		else
			_JumpLevel = eJumpLevel.BAD_JUMP;
	}

	public void OnSucceededInCommand(bool Succeeded)
	{
		if (Succeeded)
		{
			// Success earns the speed bonus based on how much pipe is left.
			CheckRemainDistanceBonusScore();
		}
		else
		{
			// command 실패했을 경우 최소 jump level 부여.
			_JumpLevel = eJumpLevel.LEVEL1;
		}
	}
	
	EConfirmJudgeResult _finalJudgeResult;
	public void OnConfirmJudgement(EConfirmJudgeResult Result)
	{
		// Stored for CalculateJudgeBonusScore when the command score is computed.
		_finalJudgeResult = Result;
	}
	
	//score calculation
	 
	 
	public int GetMultiplierByCombo()
	{
		// The thresholds are strict: 12 combos gives 13, 6 gives 8, and 0 gives 0.
		int CurrentComboCount = GetCommandPlayer().GetComboCount();
		int ComboMultiplier = 0;
		
		if (CurrentComboCount> 35)
		{
			ComboMultiplier = 40;
		}
		else if (CurrentComboCount > 30)
		{
			ComboMultiplier = 35;
		}
		else if (CurrentComboCount > 25)
		{
			ComboMultiplier = 30;
		}
		else if (CurrentComboCount > 20)
		{
			ComboMultiplier = 25;
		}
		else if (CurrentComboCount > 15)
		{
			ComboMultiplier = 20;
		}
		else if (CurrentComboCount > 10)
		{
			ComboMultiplier = 13;
		}
		else if (CurrentComboCount > 5)
		{
			ComboMultiplier = 8;
		}
		else if (CurrentComboCount > 0)
		{
			ComboMultiplier = 5;
		}
		
		return ComboMultiplier;
	}
	
	void FinishCommandSuccess()
	{
		if (GetCommandPlayer().FinishCommandSuccess())
		{
			// command의 모든 동작이 성공한 경우에만 스킬점수 계산 가능.
			CheckCommandScore();
			// After scoring, the stored judgement returns to failure so a later score does not
			// reuse it.
			_finalJudgeResult = EConfirmJudgeResult.JUDGE_FAILURE;
		}
	}

	public void PlaySkillAnim(string triggerName)
	{
		// Drives the separate skill animator from the character controller, not the main Animator.
		_CharacterController.GetSkillAnimator().SetTrigger(triggerName);
	}
	
	public void PlaySkillAnim(eSide side)
	{
		_CharacterController.GetSkillAnimator().SetInteger("Side", (int)side);
	}

	EJumpSkillType _ReservedSkillJumpType = EJumpSkillType.SKILL_NONE;
	EJumpSkillType2 _ReservedSkillJumpType2 = EJumpSkillType2.SKILL2_NONE;


	public void ReserveSkillJump(SkillSet JumpSkillSet)
	{
		// Kept until ConsumeSkillJump plays them.
		_ReservedSkillJumpType = JumpSkillSet._Skill1;
		_ReservedSkillJumpType2 = JumpSkillSet._Skill2;
	}
    
	public void ConsumeSkillJump()
	{
		// Each spin fires its trigger and passes the side; SKILL_SPIN360 also rolls ±45°
		// instantly; SKILL_NONE plays Idle; values not listed play nothing.
		switch(_ReservedSkillJumpType)
		{
			case EJumpSkillType.SKILL_SPIN90_01: 
				PlaySkillAnim("Spin_90_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN180_01:
				PlaySkillAnim("Spin_180_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN270_01:
				PlaySkillAnim("Spin_270_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN360_01:
				PlaySkillAnim("Spin_360_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN360_02:
				PlaySkillAnim("Spin_360_02");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN540_01:
				PlaySkillAnim("Spin_540_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN540_02:
				PlaySkillAnim("Spin_540_02");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN720_01:
				PlaySkillAnim("Spin_720_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN900_01:
				PlaySkillAnim("Spin_900_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN1080_01:
				PlaySkillAnim("Spin_1080_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN0X360_01:
				PlaySkillAnim("Spin_0_X360_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN0X360_02:
				PlaySkillAnim("Spin_0_X360_02");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN0Z360_01:
				PlaySkillAnim("Spin_0_Z360_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPINCOMBO_01:
				PlaySkillAnim("Spin_Combo_01");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPINCOMBO_02:
				PlaySkillAnim("Spin_Combo_02");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPINCOMBO_03:
				PlaySkillAnim("Spin_Combo_03");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPINCOMBO_04:
				PlaySkillAnim("Spin_Combo_04");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_SPIN360:			
				PlaySkillAnim("Spin360");
				PlaySkillAnim(_Side);

				if (GetSide() == eSide.RIGHT_SIDE)
				{
					SetRollDestinationInstant(Roll(Vector3.up, 45f));	
				}
				else
				{
					SetRollDestinationInstant(Roll(Vector3.up, -45f));	
				}
				break;
			case EJumpSkillType.SKILL_SPIN720:
				PlaySkillAnim("Spin720");
				PlaySkillAnim(_Side);
				break;
			case EJumpSkillType.SKILL_NONE:
				PlaySkillAnim("Idle");  	// must be first keyframe of board.
				break;
		}
		// Any grip other than none fires Grip on the main Animator with the grip value as an
		// integer.
		switch(_ReservedSkillJumpType2)
		{
			case EJumpSkillType2.SKILL2_NONE:
				break;
			default:
				PlayTriggerAnimation("Grip");
				GetAnimator().SetInteger("GripType", (int)_ReservedSkillJumpType2);
				break;
		}
		// Both reservations are cleared, so a second call plays only Idle.
		_ReservedSkillJumpType = EJumpSkillType.SKILL_NONE;
		_ReservedSkillJumpType2 = EJumpSkillType2.SKILL2_NONE;
	}

	public void ResetControllerOrientation()
	{
        Vector3 vCameraPos = SnowboardDefinitions.GetMainCamera().transform.position;
		vCameraPos.y = 0;
		// Faces the camera's position dropped to y = 0, then resets the roll and yaw children to
		// identity.
		transform.LookAt(vCameraPos);
		
		
		_MainActorRoll.transform.localRotation = Quaternion.identity;
		_CharacterControllerObject.transform.localRotation = Quaternion.identity;
	}
	
	
	public bool IsInputEnabled()
	{
		return _InputEnabled;
	}

	public bool IsInTutorial()
	{
		return _GameWorld.GetTutorialSystem().IsInTutorial();
	}
	
	public TutorialSystem GetTutorialSystem()
	{
		return _GameWorld.GetTutorialSystem();
	}
	
	public void ResetVelocity()
	{
		_currentVelocity = Vector3.zero;
	}
	
	public Vector3 GetVelocity()
	{
		return _currentVelocity;
	}
	
	public eDirection GetCurrentDir()
	{
		// A direction is reported only while boarding; x velocity of exactly 0, or any other
		// state, gives DIR_NONE.
		if ( IsInState(BoardingState.GetInstance()) )
		{
			if(_currentVelocity.x > 0)
			{
				return eDirection.DIR_RIGHT;
			}
			else if(_currentVelocity.x < 0)
			{
				return eDirection.DIR_LEFT;
			}
		}
		
		return eDirection.DIR_NONE;
	}

	bool ProcessSideAction()
	{
		// Acts only on a pending launch while not already jumping. A failed judgement or BAD_JUMP
		// turns into a grind and ends the game uncleared, and the pending velocity is cleared
		// either way.
		if ( 0 < _jumpVelocity.magnitude && _isJumping == false )
		{
			if (GetCommandPlayer().GetFinalJudgeResult() != EConfirmJudgeResult.JUDGE_FAILURE && _JumpLevel != eJumpLevel.BAD_JUMP)
			{
				DoJumping();
			}
			else
			{
				CommandFailedGrinding();
				_isGameOver = true;
				_isClear = false;
			}
					
			_jumpVelocity = Vector3.zero;
			return true;
		}
		return false;
	}

	void DoJumping()
	{
		// Skill or jump camera work and command scoring happen once per jump.
		if (_isJumping == false)
		{
			PlaySkillOrJustJump();
			FinishCommandSuccess();
		}

		_isJumping = true;

		ResetVelocity();
		// The current velocity is replaced by the jump scaled by the fixed timestep: 500 × 0.02
		// gives 10 upward.
		_currentVelocity += _jumpVelocity * Time.fixedDeltaTime;
		accelerationOff();
	}

	void CheckNeedToJump()
	{
		bool bNeedJump = false;
		float fStickTo = 0f;
		
		// A jump is needed only when past the left edge moving left, or past the right edge moving
		// right.
		if (_JumpTriggerSetLeft.transform.position.x > transform.position.x)
		{
			if (GetCurrentDir() == eDirection.DIR_LEFT)
			{
				bNeedJump = true;
				fStickTo = _JumpTriggerSetLeft.transform.position.x;
			}
		}
		else if (_JumpTriggerSetRight.transform.position.x < transform.position.x)
		{
			if (GetCurrentDir() == eDirection.DIR_RIGHT)
			{
				bNeedJump = true;
				fStickTo = _JumpTriggerSetRight.transform.position.x;
			}
		}
		
		

		if (bNeedJump)
		{
			_EdgeJump = true;
			SetSkillReserved(true);
			// A jump is only requested here; it launches on the next ProcessSideAction. After a
			// grind, or while already jumping, the rider grinds instead.
			if (_GrindingIsDone == false && _isJumping == false)
			{
				TryLevelJump();
				ClampPosition(fStickTo);
				SetDirectionChangeState();
			}
			else
			{
				ChangeState(GrindingState.GetInstance());
			}
			
			// The command index advances on every edge crossing, whether the rider jumps or
			// grinds.
			GetCommandPlayer().IncreaseNextCommandIndex();
		}
	}
	
	void TryJump(float fVelocity)
	{
		// Only records the pending launch; DoJumping applies it.
		_jumpVelocity = new Vector3(0, fVelocity, 0);
		
	}

	float _GrindingTime = 0;
	public bool _GrindingLimitEnable = false;
	JumpTriggerBoundary _GrindingBoundary;
	
	public bool DoGrinding()
	{		
		if (_PreparingToStop)
		{
			return false;
		}
		
		// Each boundary can be grinded once; _GrindingIsDone then makes the next edge crossing
		// grind until ResetGrindingDone.
		if (_GrindingBoundary && _GrindingBoundary.IsGrinded()==false )
		{
			_GrindingBoundary.Grinded();
			ChangeState(GrindingState.GetInstance());
			ResetVelocity();
			
			_GrindingIsDone = true;
			return true;
		}
		return false;
	}
	
	void DoGrindingAnimation()
	{
		Quaternion q;
		
		// Sets a 35° roll toward the side each frame; any other side leaves the roll unchanged.
		if (_Side == eSide.LEFT_SIDE)
		{
			 q = Quaternion.AngleAxis(-35, Vector3.forward);
			SetRollDestination(q * Vector3.up);
		}
		else if (_Side == eSide.RIGHT_SIDE)
		{
			 q = Quaternion.AngleAxis(35, Vector3.forward);
			SetRollDestination(q * Vector3.up);
		}
	}

	public void ResetGrindingDone()
	{
		_GrindingIsDone = false;
	}
	
	bool _GrindingIsDone = false;
	
	void CommandFailedGrinding()
	{
		DoGrinding();
	}
	
	public void ContactWithJumpBoundary(JumpTriggerBoundary boundary)
	{
		if (_GrindingBoundary != boundary)
		{
			_GrindingBoundary = boundary;
		}
		
		if (null != _GrindingBoundary)
		{
			// Null clears the boundary but keeps _LastContactedLevel.
			_LastContactedLevel = _GrindingBoundary.GetLevel();
		}
	}
	
	public JumpTriggerBoundary GetContactingJumpBoundary()
	{
		return _GrindingBoundary;
	}
	
	public void RemoveGrindingTime()
	{
		 _GrindingTime -= _DeltaTime;
	}
	public void ResetGrindingTime()
	{
		_GrindingTime = 0.2f;
	}
	
	public bool HasGrindingTime()
	{
		return _GrindingTime > 0;
	}

	bool _GroundSticking = false;
	GameObject	_GroundStickingChecker;
	
	void InitGroundSticking()
	{
		_GroundStickingChecker = transform.FindChild("GroundStickingChecker").gameObject;
	}
	
	public void EnableGroundSticking()
	{
		_GroundSticking = true;
	}
	
	public void DisableGroundSticking()
	{
		_GroundSticking = false;
	}


	void ForceStickingOnGround()
	{
		float fNewY = GetGroundHeight();
		// With sticking on and not grinding, y is set to the ground height, which is 0 if nothing
		// is hit; otherwise the body is only raised.
		if (_GroundSticking && IsGrinding() == false)
		{
			SetPositionTo(new Vector3(GetPosition().x, fNewY, GetPosition().z));
		}
		else
		{
			if(GetPosition().y < fNewY)
			{
				SetPositionTo(new Vector3(GetPosition().x, fNewY, GetPosition().z));
			}
		}

	}

	public bool InputJumpJudge()
	{
		if (GetCommandPlayer().IsPlaying())
		{
			// Judging is refused while airborne before the start line.
			if(HasPassedStartLine() == false && _IsInAir == true)
			{
				return false;
			}
			
			if (GetCommandPlayer().InputJumpJudgeProcess())
			{
				// On success the command player's last skill set is queued for ConsumeSkillJump.
				ReserveSkillJump(GetCommandPlayer()._LastSkillSet);
				return true;
			}
			else
			{
				_JumpLevel = eJumpLevel.LEVEL1;	// 실패했을때도 기본 점프랑 같이 날아가도록.(점프 모션은 드라이버에서..)
			}
		}
		else
		{
			GetCommandPlayer()._StylishSystem.FinishCommandIfSuccess();
		}
		
		return false;
	}

	bool _isGameOver = false;
	public void GameOver()
	{
		_isGameOver = true;
	}
	
	public bool IsGameOver()
	{
		return _isGameOver;
	}

	bool _isPassedEndLine = false;
	public void SetPassedEndLine(bool isPassed)
	{
		_isPassedEndLine = isPassed;
	}

	public void SetClear(bool isClear)
	{
		_isClear = isClear;
	}

    bool _isClear = false;
	public bool IsClear()
	{
		return _isClear;
	}
	
	int _baseScore = 0;
	float _boardGradeBonusRate;
	void InitScore()
	{
		SnowboardItemData EquippedBoard  = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		// The board-grade bonus rate is read once at start from the equipped board's grade.
		_boardGradeBonusRate = DataManager.GetInstance().GetBonusScoreRateByBoardGrade(EquippedBoard.GetCsv()._BoardProperties._BoardGrade);
	}

	public void SetBaseScore(int jumpLevel)
	{
		// The base score comes from the skill-score CSV for the given level and feeds every bonus
		// below.
		_baseScore = CalculateBaseScore(jumpLevel);
	}

	int CalculateBaseScore(int jumpLevel)
	{
		return (DataManager.GetInstance().GetCsvManager().GetSkillScore(jumpLevel).GetScore());
	}
	
	void CheckRemainDistanceBonusScore()
	{
		// With base 1000 at position 0.3, 700 is added; past the far wall the rate is clamped to
		// 0.
		float remainDistanceRate = 1f - DirectionAppliedCurrentPositionInPipe();
		int bonusScore = CalculateRemainDistanceBonus(remainDistanceRate);
		if (0 < bonusScore)
		{
			AddScoreWithText(bonusScore,"SPEED BONUS");
		}
	}

	void CheckCommandScore()
	{
		int finalCommandScore = CalculateFinalCommandScore();
		if (0 < finalCommandScore)
		{
			AddScoreWithText(finalCommandScore , "SUCCESS BONUS");
		}
	}

	public void CheckGripBonusScore()
	{
		int skill2Level = (int)GetCommandPlayer()._LastSkillSet._Skill2;
		// Levels 6 to 9 add the full base score and 1 to 5 add half; any other value adds nothing.
		if (6 <= skill2Level && skill2Level < 10)
		{
			AddScoreWithText(_baseScore * 1f, "SUPER GRIP BONUS");
		}
		else if(1 <= skill2Level && skill2Level < 6)
		{
			AddScoreWithText(_baseScore * 0.5f, "GRIP BONUS");
		}
	}
	
	
	int CalculateFinalCommandScore()
	{
		int gradeBonusScore = CalculateGradeBonusScore();
		int boardBonusScore = CalculateBoardBonusScore();
		int judgeBonusScore = CalculateJudgeBonusScore(_finalJudgeResult);
		int comboScore = CalculateComboScore();
		
		// With base 1000, grade rate 0.1, board rate 0.2, GREAT and 12 combos: 1000 + 100 + 200 +
		// 1000 + 1300 = 3600.
		int finalScore = _baseScore + gradeBonusScore + boardBonusScore + judgeBonusScore + comboScore;
		return finalScore;
	}
	
	int CalculateGradeBonusScore()
	{
		return (int)(_baseScore * _boardGradeBonusRate);
	}
	
	int CalculateBoardBonusScore()
	{
		SnowboardItemData EquippedBoard  = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		
		return (int)(_baseScore * EquippedBoard.GetCsv()._BoardProperties.BonusScoreRate);
	}
	
	int CalculateJudgeBonusScore(EConfirmJudgeResult judgeResult)
	{
		float rateByJudge = 0f;
		switch (judgeResult)
		{
		case EConfirmJudgeResult.JUDGE_GREAT:
			rateByJudge = 1f;
			break;
		case EConfirmJudgeResult.JUDGE_GOOD:
			rateByJudge = 0.5f;
			break;
		default:
			rateByJudge = 0f;
			break;
		}
		
		// GREAT adds the full base score, GOOD adds half, and any other result adds nothing.
		int score = (int)(_baseScore * rateByJudge);
		return score;
	}
	
	int CalculateComboScore()
	{
		// Base 1000 with multiplier 13 gives 0.1 × 13 × 1000 = 1300.
		return (int)(0.1f * GetMultiplierByCombo() * _baseScore);
	}
	
	int CalculateRemainDistanceBonus(float remainDistanceRate)
	{
		if (remainDistanceRate < 0)
		{
			remainDistanceRate = 0;
		}
		int score = (int)(_baseScore * remainDistanceRate);
		return score;
	}
	
	void AddScoreWithText(float fScore, string Text)
	{
		// The cast truncates toward zero, so 499.5 adds 499.
		GetPlayerInfoSystem().AddTotalScore((int)fScore);
		_UIManager.UpdateObtainedScore((int)fScore, Text);
	}

	// Speed.
	private float _speedRate = 1f;

	/// <summary>
	/// The speed rate defaults to 1 and can be restored here.
	/// </summary>
	public void ResetMoveSpeed()
	{
		_speedRate = 1f;
	}
	public void SetMoveSpeed(float speedRate)
	{
		_speedRate = speedRate;
	}
	private float GetMoveDeltaTime()
	{
		// Scales only movement integration (forward, steering and position); gravity and roll use
		// _DeltaTime directly, so a rate of 0.5 halves travel but not the fall.
		return _DeltaTime * _speedRate;
	}
}
