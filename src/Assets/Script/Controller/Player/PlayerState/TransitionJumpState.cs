/*
 * One-frame bridge between rising and falling. Entry records the current height as the last jump
 * height, and the first update switches to DownJumpState before running the shared update.
 */
using UnityEngine;

namespace PlayerState
{
  public class TransitionJumpState : BaseState
  {
    private static TransitionJumpState _Instance;

    public TransitionJumpState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static TransitionJumpState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new TransitionJumpState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl Controller)
    {
      // StartJumpState enters this state once vertical velocity turns negative in the air, so the
      // recorded y is about the top of the jump.
      Controller.SetLastJumpHeight(Controller.transform.position.y);
      return true;
    }

    public override bool UpdateState(PlayerControl Controller)
    {
      Controller.ChangeState(DownJumpState.GetInstance());
      Controller.UpdateCommonState();
      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      return true;
    }
  }
}
