using UnityEngine;
using System.Collections.Generic;
using System;

public class CommandPlayer : MonoBehaviour
{
	public SkillSet _LastSkillSet;

	private PlayerControl _PlayerControl = null;

	public CommandViewer _CommandViewer = null;

	public StylishCommandSystem _StylishSystem = null;

	private SnowboardItemData _equippedBoard = null;
	private CommandListData _ListData = null;
	private bool _allCommandsDone = false;
	private int _playedCommandIndex = 0;
	private int _commandTryCount = 0;
	private bool _invoked = false;
	private bool _isPlaying = false;
	private bool _isCommandPlay = false;
	private bool _isCommandPlaySuccess = false;


	private EConfirmJudgeResult _finalJudgeResult;

	public bool _FinishCommandInput = false;

	private float _InputElapsedTime = 0.0f;
	private float _LastInputElapsedTime = 0.0f;
	private float _ElapsedTimeForClear = 0.0f;

	private CommandSet _CurrentCommandSet = null;

	//---------------------
	private int _commandKeyCount = 0;
	private int _comboCount = 0;
	private System.Collections.Generic.List< CommandSet > _ContestComboList =
		new System.Collections.Generic.List< CommandSet >( );
	private bool _SoundEnabled = true;

	private float _CommandSkillPlayEndPoint = 1f;
	private float _CommandSkillPlayStartPoint = 0.9f;


	System.Collections.Generic.Dictionary<eJumpLevel, System.Collections.Generic.List< EJumpSkillType> > 
		_jumpSkillTypeTable = new System.Collections.Generic.Dictionary<eJumpLevel, System.Collections.Generic.List<EJumpSkillType>>();

	// Use this for initialization
	void Start( )
	{
		_SoundEnabled = DataManager.GetInstance().GetLocalGameData().IsEffectOn();
		_PlayerControl = SnowboardDefinitions.GetPlayerController( );
		_equippedBoard = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		InitSkillTypeListByJumpLevel();

		_ListData = _equippedBoard.GetCommandList( );
		_ListData.Shuffle( );

		// 보드 최초 입장시 판정 카운터를 리셋한다.
		DataManager.GetInstance().ResetJudgementCount();
	}

	// Update is called once per frame
	void Update( )
	{
		if ( IsAvailable( ) )
		{
			AddElapsedTime( _PlayerControl._DeltaTime );

			if ( IsMovingPipe( ) )
			{
				if ( StartNextCommandPlay( ) )
				{
					if ( !_allCommandsDone )
					{
						_CommandViewer.CommandPlayBegin();
					}
					else
					{
						_CommandViewer.HideSkillCommandSet();
						_CommandViewer.GetController().ShowCommandButtons(false);
						_CommandViewer.GetController().ShowConfirmButtons(false);
					}
				}

				if ( _isCommandPlay )
				{
					float distanceValue = _PlayerControl.DirectionAppliedCurrentPositionInPipe( ); // Get Pipe

					if ( 0.2f <= distanceValue )
					{
						if ( _commandKeyCount <= 0 )
						{
							CommandFailed( );
						}
						else if ( (int)_equippedBoard.GetCsv()._BoardProperties._BoardGrade > (int)EBoardGrade.B_PLUS )
						{
							if ( !HasMoreKey( ) )
							{
								CommandSucceeded();
							}
							else
							{
								// 고등급 보드에서 남은 키가 있을 경우 .. 실패
								CommandFailed();
							}
						}
						else
						{
							// 그외 상황..
							CommandSucceeded();
						}
					}
				}
			}

			CheckKeyList( );
		}
		else
		{
			if ( _PlayerControl.IsJumpingDown() == false )
			{
				_CommandViewer.GetController().ShowController( false );
			}

			_CommandViewer.HideSkillCommandSet();
		}
	}

	public bool IsAvailable( )
	{
		return ( _PlayerControl.IsInAir( ) == false && _PlayerControl.HasPassedStartLine( ) && _PlayerControl.IsPreparingToStop( ) == false );
	}

	public int GetAllCommandNum()
	{
		return _ListData.GetAllComboList().Count;
	}

	// 커맨드 셋을 랜덤으로 생성해준다.
	private CommandSet CreateRandomCommand( int skillLevel )
	{
		CommandSet tempCommand = new CommandSet();

		tempCommand.MakeHorizontalRandomSet( skillLevel );

		return tempCommand;
	}

	
	private CommandSet GetCommandForContest( int idx )
	{
		return _ContestComboList[ idx ];
	}

	// 파라메터만 스타일리시 시스템에 line으로 전달
	private void ProcessStylishPlay( ECommandKeyType KeyType )
	{

		_StylishSystem.OnKey(KeyType);

	}

	public bool IsPlaying( )
	{
		return _isPlaying;
	}
	
	private void CompletedSkillCommand( bool Succeeded )
	{
		if ( Succeeded )
		{
			switch ( _finalJudgeResult )
			{
			case EConfirmJudgeResult.JUDGE_GOOD:
			case EConfirmJudgeResult.JUDGE_GREAT:
				IncreaseCombo( );
				break;
			default:
				ResetCombo( );
				break;
			}
		}
		else
		{
			_CurrentCommandSet.SetSucceeded( false );

			ResetCombo( );
		}

		_CommandViewer.ShowCombo( _comboCount );
	}

	public float GetCurrentSkillPlayCheckPosition()
	{
		float distanceValue = _PlayerControl.DirectionAppliedCurrentPositionInPipe( ); // Get Pipe
		if ( distanceValue >= _CommandSkillPlayStartPoint )
		{
			float playLengthTotal = _CommandSkillPlayEndPoint - _CommandSkillPlayStartPoint; // Length for correct second times

			float playLength = (distanceValue - _CommandSkillPlayStartPoint);

			if (playLength > 0)
			{
				playLength = playLength / playLengthTotal;
			}

			return playLength;
		}
		else
		{
			return 0;
		}
	}

	public bool FinishCommandSuccess( )
	{
		bool isCommandSuccess = IsCommandPlaySuccess( );
		if (isCommandSuccess == true)
		{
			_PlayerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_SPECTATORS_BEST_SCORE, 1.0f);
		}

		CompletedSkillCommand( isCommandSuccess );

		_CommandViewer.FinishSkillCommandSet();
		_CommandViewer.GetController().ShowCool( isCommandSuccess );

		return isCommandSuccess;
	}

	public void ShowCommandBackGround( bool val )
	{
		_CommandViewer.ShowBackGround( val );
	}

	public void IncreaseNextCommandIndex( )
	{
		_playedCommandIndex += 1;
		_commandTryCount += 1;

		if ( GetAllCommandNum( ) <= _playedCommandIndex )
		{
			_allCommandsDone = true;
		}
	}

	public int GetPlayedCommandIndex( )
	{
		return _playedCommandIndex;
	}

	public int GetRemainTryCount( )
	{
		int remainCount = GetAllCommandNum( ) - _commandTryCount;

		if ( remainCount < 0 )
			remainCount = 0;

		return remainCount;
	}

	bool StartNextCommandPlay( )
	{
		if ( !_invoked )
		{
			_invoked = true;
			Play( );
			
			return true;
		}

		return false;
	}

	public void StopCurrentCommandPlay( )
	{
		if ( _invoked )
		{
			_invoked = false;

			_PlayerControl.GetTutorialSystem().SkillSuccess(_FinishCommandInput && _isCommandPlaySuccess);

			SetFinishedCommandInput(false);

			if (_CurrentCommandSet.IsProcessDone() == false)
			{
				_CurrentCommandSet.SetProcessedDone(true);
				CommandFailed( );
				_CommandViewer.GetEffectPlayer().PlayEffect(EConfirmJudgeResult.JUDGE_FAILURE);
				DataManager.GetInstance().AddJudgementCount(EConfirmJudgeResult.JUDGE_FAILURE);
			}
			
			Stop( );
		}
	}

	public void Play( )
	{
		_isPlaying = true;
		ResetFinalJudgeResult( );
	
		SetNewCommandSet( );
		_commandKeyCount = 0;
		_CommandViewer.SetSkillCommandSet(_CurrentCommandSet);

		// 오보드가 아니라면.. 감속.
		if ( _allCommandsDone == false )
		{
			_isCommandPlay = true;

			if(((int)_equippedBoard.GetCsv()._BoardProperties._BoardGrade) >= (int)EBoardGrade.S)
			{
				_PlayerControl.SetMoveSpeed( 0.1f );
			}
			else if (((int)_equippedBoard.GetCsv()._BoardProperties._BoardGrade) >= (int)EBoardGrade.A_PLUS)
			{
				_PlayerControl.SetMoveSpeed(0.11f);
			}
			else
			{
				_PlayerControl.SetMoveSpeed( 0.12f );
			}
		}
	}

	public void Stop( )
	{
		_isPlaying = false;

		_CommandViewer.GetController().ShowIndicator( false );
	}

	public bool IsCommandPlaySuccess( )
	{
		return _isCommandPlaySuccess;
	}

	private void SetCommandPlaySuccess( bool isSuccess )
	{
		_isCommandPlaySuccess = isSuccess;
	}
	
	private void ResetFinalJudgeResult()
	{
		_finalJudgeResult = EConfirmJudgeResult.JUDGE_FAILURE;
	}

	public EConfirmJudgeResult GetFinalJudgeResult( )
	{
		return _finalJudgeResult;
	}

	private void CommandSucceeded( )
	{
		if ( _CurrentCommandSet.IsSucceeded( ) == false )
		{
			_CurrentCommandSet.SetSucceeded( true );
			SetCommandPlaySuccess( true );

			_CommandViewer.CommandPlayEnd();
			_PlayerControl.OnSucceededInCommand( true );
		}

		int checkInputTime = _commandKeyCount * 10;

		_PlayerControl.DecideJumpLevel( checkInputTime );
		_PlayerControl.SetBaseScore( (int)_PlayerControl.GetCurrentJumpLevel() );

		_LastSkillSet._Skill1 = GetSkillTypeByJumpLevel(_PlayerControl.GetCurrentJumpLevel());

		_isCommandPlay = false;

		_PlayerControl.ResetMoveSpeed( );
	}

	private void CommandFailed( )
	{
		_CurrentCommandSet.SetSucceeded( false );

		_CommandViewer.GetController().ShowIndicator( false );
		_PlayerControl.OnSucceededInCommand( false );
		_CommandViewer.ShowCombo( 0 );
		SetCommandPlaySuccess( false );
		_CommandViewer.HideSkillCommandSet();




		_isCommandPlay = false;

		_PlayerControl.ResetMoveSpeed( );


		_CommandViewer.GetEffectPlayer().PlayEffect(EConfirmJudgeResult.JUDGE_FAILURE);
	}

	public bool IsSucceeded( )
	{
		if ( null == _CurrentCommandSet )
		{
			return false;
		}

		return _CurrentCommandSet.IsSucceeded( );
	}

	//
	public void InputCommandJudgeProcess( ECommandKeyType keyType )
	{
		if ( CanInputForCommandPlay( ) )
		{
			if ( _CurrentCommandSet == null && _isPlaying == false )
				return;

			ProcessSkillCommandPlay( keyType );
		}
		else if ( _PlayerControl.IsJumpingDown( ) )
		{
			ProcessStylishPlay( keyType );
		}
	}

	private void ProcessSkillCommandPlay(ECommandKeyType keyType)
	{

		if ( _isCommandPlay == false )
		{
			return;
		}

		if (_SoundEnabled)
		{
			int soundIndex = _CurrentCommandSet._CurrentIndex % 10; // 크지않은..그냥 0x01이나 1~4정도 갖는ㄴ값으로 고 ㅎ
			_PlayerControl.GetEffectSoundPlayer().PlayCommandSound((ECommandSound)soundIndex, 1.0f);
		}

		if ( JudgeKeyInput( keyType ) )
		{
			if ( !HasMoreKey( ) )
			{
				CommandSucceeded( );
			}
		}
		else
		{
			if ( (int)_equippedBoard.GetCsv()._BoardProperties._BoardGrade > (int)EBoardGrade.B_PLUS )
			{
				CommandFailed( );
			}
			else if ( _commandKeyCount == 0 ) // 최소 하나는 받게한다는 전제하에 동작.
			{
				CommandFailed( );
			}
			else
			{
				CommandSucceeded( );
			}
		}
	}

	private bool CanInputForCommandPlay( )
	{
		return _PlayerControl.IsBoarding( ) && _PlayerControl.HasPassedStartLine( ) && _PlayerControl.IsInputEnabled( );
	}

	private bool JudgeKeyInput( ECommandKeyType keyType )
	{
		if ( _CurrentCommandSet != null && !_CurrentCommandSet.IsMissed( ) )
		{
			if ( _CurrentCommandSet._CurrentIndex == 0 )
			{
				ResetInputTime( );
			}

			if ( _CurrentCommandSet.CheckRightKeyInput( keyType ) )
			{
				AccumulateInputTime( );
				RecordLastInputTime( );

				_commandKeyCount += 1;
				_CommandViewer.JudgeCommand(_CurrentCommandSet._CurrentIndex - 1);

				return true;
			}
		}

		return false;
	}

	private bool HasMoreKey( )
	{
		if ( _CurrentCommandSet != null )
			return _CurrentCommandSet.HasMoreKey( );
		else
			return false;
	}

	//>>> 입력 완료 여부 설정.
	private void SetFinishedCommandInput( bool val )
	{
		_FinishCommandInput = val;
	}
	//<<<

	/// <summary>
	/// commandplay 떄 누르는 놈 처리하는 곳
	///해당 커맨드 플레이에서 성공(또는 실패) 판단 결정.
	/// </summary>
	public bool InputJumpJudgeProcess( )
	{
		if ( CanInputForCommandPlay( ) == false || _CurrentCommandSet == null )
		{
			return false;
		}

		// 기술을 정확하게 성공한 상황이어야 한다
		if ( IsSucceeded() == false )
		{
			return false;
		}

		// 키 입력 처리가 끝나면 토스트 등이 일찍 사라지므로 가장 먼저 처리한다.
		_CommandViewer.GetController().ShowConfirmButtons( false );
		_CommandViewer.JumpPowerUI.SetActive(false);
		
		bool isSucceeded = false;
		
		eEffectSound resultEffectSound = eEffectSound.EFFECT_JUDGE_FAILURE;

		if ( _FinishCommandInput == false ) // 딱 한번 판정이 실행되도록 만든다
		{
			_CurrentCommandSet.SetProcessedDone( true );
			SetFinishedCommandInput(true);

			//+ 모든 타이밍 인디케이터를 죽인후.. 지금처럼 판단하게 한다.
			_CommandViewer.GetController().ShowIndicator( false );

			float circleScale = _CommandViewer.GetController().GetTimingIndicator().GetCircleScale();
			if ( circleScale >= 0.8f && circleScale <= 1.2f )
			{
				if ( circleScale < 0.9f ) // Not Bad
				{
					_finalJudgeResult = EConfirmJudgeResult.JUDGE_NOT_BAD;

					_LastSkillSet._Skill2 = EJumpSkillType2.SKILL2_NONE;
				}
				else if ( circleScale < 0.98f ) // Good
				{
					_finalJudgeResult = EConfirmJudgeResult.JUDGE_GOOD;

					// "Normal" Skill GOOD~
					int rand = UnityEngine.Random.Range(1, 6);

					_LastSkillSet._Skill2 = (EJumpSkillType2)rand;
				}
				else if ( circleScale < 1.02f ) // Great
				{
					_finalJudgeResult = EConfirmJudgeResult.JUDGE_GREAT;

					// "Good" Skill GREAT~
					int rand = UnityEngine.Random.Range(6, 10 );

					_LastSkillSet._Skill2 = (EJumpSkillType2)rand;
				}
				else if ( circleScale < 1.1f ) // Good 2
				{
					_finalJudgeResult = EConfirmJudgeResult.JUDGE_GOOD;

					// "Normal" Skill GOOD~
					int rand = UnityEngine.Random.Range(1, 6);
					_LastSkillSet._Skill2 = (EJumpSkillType2)rand;
				}
				else // Bad
				{
					_finalJudgeResult = EConfirmJudgeResult.JUDGE_NOT_BAD;

					_LastSkillSet._Skill2 = EJumpSkillType2.SKILL2_NONE;
				}

				//지금은 임시로 판정 결과에 사운드 출력. (EEFFECT_JUDGE_NOT_BAD, EEFFECT_JUDGE_GOOD, EEFFECT_JUDGE_GREAT 순으로 v)
				resultEffectSound = (eEffectSound)((int)eEffectSound.EFFECT_JUDGE_FAILURE + (int)_finalJudgeResult);

				// 성공.
				isSucceeded = true;
			}
			else
			{
				_finalJudgeResult = EConfirmJudgeResult.JUDGE_FAILURE;
				resultEffectSound = eEffectSound.EFFECT_JUDGE_FAILURE;

				SetCommandPlaySuccess(false);

				// 실패
				isSucceeded = false;
			}

			_PlayerControl.OnConfirmJudgement( _finalJudgeResult );

			// 연출 코드는 판정이 실행되는 곳에 넣을 것
			_CommandViewer.GetEffectPlayer().PlayEffect( _finalJudgeResult );

			//지금은 임시로 판정 결과에 사운드 출력. (EEFFECT_JUDGE_NOT_BAD, EEFFECT_JUDGE_GOOD, EEFFECT_JUDGE_GREAT 순으로 v)
			_PlayerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound( resultEffectSound, 1.0f );

			DataManager.GetInstance().AddJudgementCount(_finalJudgeResult);
		}

		return isSucceeded;
	}

	private bool IsMovingPipe( )
	{
		float distanceValue = _PlayerControl.DirectionAppliedCurrentPositionInPipe( );

		if (0.05f <= distanceValue && (distanceValue < _CommandSkillPlayStartPoint)) return true; else return false; // if True
	}

	///// <summary>
	///// 초기화 영역
	///// </summary>
	public void ResetInputTime( )
	{
		_InputElapsedTime = 0.0f;
		_LastInputElapsedTime = 0.0f;
		_ElapsedTimeForClear = 0.0f;
	}

	private void AddElapsedTime( float fTime )
	{
		_InputElapsedTime += fTime;
	}

	private float GetTimeBetweenInput( )
	{
		return _InputElapsedTime - _LastInputElapsedTime;
	}

	private void AccumulateInputTime( )
	{
		_ElapsedTimeForClear += GetTimeBetweenInput( );
	}

	private void RecordLastInputTime( )
	{
		_LastInputElapsedTime = _InputElapsedTime;
	}
	
	// OnScreenButton 누르고, 각종 키 누르는 영역
	private void CheckKeyList( )
	{
		if ( Input.GetKeyDown( KeyCode.Keypad4 ) || Input.GetKeyDown( KeyCode.LeftArrow ) )
		{
			InputCommandJudgeProcess( ECommandKeyType.K_1 );
		}
		if ( Input.GetKeyDown( KeyCode.Keypad6 ) || Input.GetKeyDown( KeyCode.RightArrow ) )
		{
			InputCommandJudgeProcess( ECommandKeyType.K_2 );
		}
		if ( Input.GetKeyDown( KeyCode.Keypad8 ) || Input.GetKeyDown( KeyCode.UpArrow ) )
		{
			InputCommandJudgeProcess( ECommandKeyType.K_3 );
		}
		if ( Input.GetKeyDown( KeyCode.Keypad2 ) || Input.GetKeyDown( KeyCode.DownArrow ) )
		{
			InputCommandJudgeProcess( ECommandKeyType.K_4 );
		}
		if ( Input.GetKeyDown( KeyCode.Keypad0 ) || Input.GetKeyDown( KeyCode.Space ) )
		{
			_PlayerControl.InputJumpJudge( );
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			_PlayerControl.GetPlayerInfoSystem().SetInfinityLife();
		}
#if UNITY_EDITOR || DEVELOPMENT_BUILD
		if (Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			DataManager.GetInstance().IncreaseObtainedRubyNum(100);
		}
#endif
	}

	public CommandSet GetCurrentCommandSet( )
	{
		return _CurrentCommandSet;
	}

	private void SetNewCommandSet()
	{
		CommandSet targetCommandSrc = GetCommandFromAllList(_playedCommandIndex % GetAllCommandNum());

		_CurrentCommandSet = CreateRandomCommand(targetCommandSrc.GetSkillLevel());

		if (_allCommandsDone)
		{
			_equippedBoard.IsMaster = true;
			_PlayerControl.SetClear(true);
			_PlayerControl.GameOver();
		}

		_CurrentCommandSet.Reset();
	}

	private CommandSet GetCommandFromAllList( int index )
	{
		if ( index < GetAllCommandNum( ) )
			return _ListData.GetAllComboList( )[ index ];
		else
			return _ListData.GetAllComboList( )[ GetAllCommandNum( ) - 1 ];
	}

	private CommandSet GetCommandSetInSpecificRange( int iPercentModifier )
	{
		int listSize = _ListData.GetAllComboList().Count;
		int minRangeNum = 0;
		if( listSize > 0 )
		{
			minRangeNum = listSize / iPercentModifier;
			if( minRangeNum > 0 )
			{
				minRangeNum = listSize - minRangeNum;
			}
		}
		
		return GetRandomCommandFromToMax(minRangeNum, listSize);
	}

	public CommandSet GetRandomCommandFromToMax( int iFrom, int iNum )
	{
		int rand = UnityEngine.Random.Range(iFrom, iNum);
		return GetCommandFromAllList(rand);
	}

	private void IncreaseCombo()
	{
		_comboCount += 1;

		DataManager.GetInstance().SetMaxCombo(_comboCount);
	}

	private void ResetCombo()
	{
		_comboCount = 0;
	}

	public int GetComboCount( )
	{
		return _comboCount;
	}

	private void InitSkillTypeListByJumpLevel()
	{
		List< EJumpSkillType > tempListLevel1 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel2 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel3 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel4 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel5 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel6 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel7 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel8 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel9 = new System.Collections.Generic.List< EJumpSkillType >( );
		List< EJumpSkillType > tempListLevel10 = new System.Collections.Generic.List< EJumpSkillType >( );

		tempListLevel1.Add( EJumpSkillType.SKILL_NONE );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL1, tempListLevel1);

		tempListLevel2.Add( EJumpSkillType.SKILL_SPIN90_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL2, tempListLevel2);

		tempListLevel3.Add( EJumpSkillType.SKILL_SPIN180_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL3, tempListLevel3);

		tempListLevel4.Add( EJumpSkillType.SKILL_SPIN270_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL4, tempListLevel4);


		tempListLevel5.Add(EJumpSkillType.SKILL_SPIN360);
		tempListLevel5.Add( EJumpSkillType.SKILL_SPIN360_01 );
		tempListLevel5.Add( EJumpSkillType.SKILL_SPIN360_02 );
		tempListLevel5.Add( EJumpSkillType.SKILL_SPIN0X360_01 );
		tempListLevel5.Add( EJumpSkillType.SKILL_SPIN0X360_02 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL5, tempListLevel5);
	
		tempListLevel6.Add( EJumpSkillType.SKILL_SPIN540_01 );
		tempListLevel6.Add( EJumpSkillType.SKILL_SPIN540_02 );
		tempListLevel6.Add( EJumpSkillType.SKILL_SPIN0Z360_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL6, tempListLevel6);
		
		tempListLevel7.Add(EJumpSkillType.SKILL_SPIN720);
		tempListLevel7.Add( EJumpSkillType.SKILL_SPIN720_01 );
		tempListLevel7.Add( EJumpSkillType.SKILL_SPIN900_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL7, tempListLevel7);

		tempListLevel8.Add( EJumpSkillType.SKILL_SPIN1080_01 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL8, tempListLevel8);
		
		tempListLevel9.Add( EJumpSkillType.SKILL_SPINCOMBO_01 );
		tempListLevel9.Add( EJumpSkillType.SKILL_SPINCOMBO_02 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL9, tempListLevel9);
		
		tempListLevel10.Add( EJumpSkillType.SKILL_SPINCOMBO_03 );
		tempListLevel10.Add( EJumpSkillType.SKILL_SPINCOMBO_04 );
		_jumpSkillTypeTable.Add(eJumpLevel.LEVEL10, tempListLevel10);
	}

	private EJumpSkillType GetSkillTypeByJumpLevel(eJumpLevel jumpLevel)
	{
		if (jumpLevel == eJumpLevel.BAD_JUMP)
		{
			return EJumpSkillType.SKILL_NONE;
		}

		List< EJumpSkillType > tempPlayList = _jumpSkillTypeTable[ jumpLevel ];

		int randIndex = UnityEngine.Random.Range(0, tempPlayList.Count );

		return tempPlayList[ randIndex ];
	}
}
