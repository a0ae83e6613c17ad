/*
 * Base class for player states: every hook returns true by default, and a shared static counter
 * hands out increasing indices 0, 1, 2 and so on.
 */
using UnityEngine;

namespace PlayerState
{
  public class BaseState
  {
    public int _Index;

    private static int _StateIndex = 0;

    public static int GetNextStateIndex()
    {
      return _StateIndex++;
    }

    public virtual bool EnterState(PlayerControl Controller)
    {
      return true;
    }

    public virtual bool UpdateState(PlayerControl Controller)
    {
      return true;
    }

    public virtual bool ExitState(PlayerControl Controller)
    {
      return true;
    }

    public virtual bool OnKeyDown()
    {
      return true;
    }
  }
}
