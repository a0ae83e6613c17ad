/*
 * Momentary turning state. Entry zeroes velocity, pushes back from a side, turns off ground
 * sticking, hands off to BoardingState and records the position where the change happened.
 */
using UnityEngine;

namespace PlayerState
{
  public class DirectionChangeState : BaseState
  {
    private static DirectionChangeState _Instance;

    public DirectionChangeState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static DirectionChangeState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new DirectionChangeState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl Controller)
    {
      Controller.ResetVelocity();

      // The opposite push is skipped when GetSide reports mid.
      if (EHorizontalDir.mid != Controller.GetSide())
      {
        Controller.ApplyOppositeHorizontalSpeedToSide();
      }

      Controller.DisableGroundSticking();

      // The hand-off happens inside this entry, and the position is recorded after it.
      Controller.ChangeState(BoardingState.GetInstance());

      Controller.SetLastChangeDirPosition(Controller.transform.position);

      return true;
    }

    public override bool UpdateState(PlayerControl Controller)
    {
      Controller.UpdateCommonState();
      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      return true;
    }
  }
}
