/*
 * End-of-run state. Entry resets a timer, plays the finish sound, triggers the Finish animation
 * and resets orientation. Updates only count time and call ClearStage after 3 seconds; the shared
 * per-frame player update does not run here.
 */
using UnityEngine;

namespace PlayerState
{
	public class FinishBoardingState : BaseState
	{
		float _Timer = 0.0f;

		private static FinishBoardingState _Instance;

		public FinishBoardingState()
		{
			_Index = PlayerState.BaseState.GetNextStateIndex();
		}

		public static FinishBoardingState GetInstance()
		{
			if (_Instance == null)
			{
				_Instance = new FinishBoardingState();
			}
			return _Instance;
		}

		public override bool EnterState(PlayerControl Controller)
		{
			// The instance is shared, so the timer restarts on each entry.
			_Timer = 0.0f;
			Controller.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_FINISH, 1.0f);
			Controller.PlayTriggerAnimation("Finish");
			Controller.ResetControllerOrientation();
			return true;
		}

		public override bool UpdateState(PlayerControl Controller)
		{
			_Timer += Time.deltaTime;
			// Strictly over 3 seconds; every update from then on calls ClearStage while this state
			// stays current.
			if (3.0f < _Timer)
			{
				SnowboardDefinitions.GetGameWorld().ClearStage();
			}
			return true;
		}

		public override bool ExitState(PlayerControl Controller)
		{
			return true;
		}
	}
}
