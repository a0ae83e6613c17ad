/*
 * Rail grind state. Entry resets grinding time, stops any playing command, starts the grind
 * animation and sound, and pushes back from a side. Each update keeps the player stuck to the
 * ground with zero velocity while draining grinding time, and calls SetDirectionChangeState once
 * the time is used up. Exit clears the Grinding animator bool and passes null to
 * ContactWithJumpBoundary.
 */
using UnityEngine;

namespace PlayerState
{
  public class GrindingState : BaseState
  {
    private static GrindingState _Instance;

    public GrindingState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static GrindingState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new GrindingState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl Controller)
    {
      Controller.ResetGrindingTime();
      Controller.GetCommandPlayer().StopCurrentCommandPlay();
      Controller.GetAnimator().SetTrigger("Grinding");

      if (EHorizontalDir.mid != Controller.GetSide())
      {
        Controller.ApplyOppositeHorizontalSpeedToSide();
      }

      Controller.GetEffectSoundPlayer().PlayNotDuplicatedSound
        (eEffectSound.EFFECT_GRINDING, 1f);

      return true;
    }

    public override bool UpdateState(PlayerControl Controller)
    {
      Controller.AccelerationOn();
      Controller.EnableGroundSticking();
      // Velocity is zeroed every frame, after acceleration and sticking are applied and before the
      // shared update runs.
      Controller.ResetVelocity();
      Controller.RemoveGrindingTime();
      Controller.UpdateCommonState();

      // Checked after RemoveGrindingTime and UpdateCommonState, so the frame that uses up the last
      // time still runs a full grind update.
      if (false == Controller.HasGrindingTime())
      {
        Controller.SetDirectionChangeState();
      }

      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      Controller.GetAnimator().SetBool("Grinding", false);
      Controller.ContactWithJumpBoundary(null);
      return true;
    }
  }
}
