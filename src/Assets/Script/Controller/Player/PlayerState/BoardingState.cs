/*
 * Plain riding state. Entry clears pending Falling and Landing animator triggers and resets game
 * speed. Each update steers horizontally only once the start line is passed, then runs the shared
 * per-frame update.
 */
using UnityEngine;

namespace PlayerState
{
  public class BoardingState : BaseState
  {
    private static BoardingState _Instance;

    public BoardingState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static BoardingState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new BoardingState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl Controller)
    {
      // ResetTrigger drops a trigger that was set but not yet consumed, so a leftover Falling or
      // Landing cannot fire once this state is entered.
      Controller.GetAnimator().ResetTrigger("Falling");
      Controller.GetAnimator().ResetTrigger("Landing");
      Controller.ResetGameSpeed();
      return true;
    }

    public override bool UpdateState(PlayerControl Controller)
    {
      if (Controller.HasPassedStartLine())
      {
        Controller.UpdateDefaultHorizontalMovement();
      }
      Controller.UpdateCommonState();
      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      return true;
    }
  }
}
