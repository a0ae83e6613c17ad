/*
 * Holds the current and previous state for one PlayerControl and forwards calls to them.
 * ChangeState exits the old state before entering the new one, and UpdateState runs only the
 * current state.
 */
using UnityEngine;

namespace PlayerState
{
  public class PlayerStateMachine
  {
    private PlayerControl _PC;
    private BaseState _CurrentState;
    private BaseState _PrevState;

    public PlayerStateMachine(PlayerControl PC)
    {
      _PC = PC;
    }

    public bool ChangeState(BaseState State)
    {
      // Asking for the state that is already current returns false with no exit or re-entry; the
      // states are shared singletons, so this compares the same instance.
      if (State != _CurrentState)
      {
        _PrevState = _CurrentState;
        if (null != _PrevState)
        {
          _PrevState.ExitState(_PC);
        }

        _CurrentState = State;

        // Returns the new state's EnterState result.
        return _CurrentState.EnterState(_PC);
      }
      return false;
    }

    public bool UpdateState()
    {
      if (null != _CurrentState)
      {
        return _CurrentState.UpdateState(_PC);
      }
      return false;
    }

    public BaseState GetCurrentState()
    {
      return _CurrentState;
    }

    public BaseState GetPrevState()
    {
      return _PrevState;
    }
  }
}
