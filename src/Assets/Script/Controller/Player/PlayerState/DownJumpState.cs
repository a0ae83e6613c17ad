/*
 * Falling part of a jump. Entry clears the reserved skill, starts the falling animation and
 * re-arms a one-shot flag. Past the start line, each update fires the Falling trigger once near
 * the ground and raises game speed. Exit clears the edge-jump flag.
 */
using UnityEngine;

namespace PlayerState
{
  public class DownJumpState : BaseState
  {
    private static DownJumpState _Instance;
    private bool _AniTransitionDone;

    public DownJumpState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static DownJumpState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new DownJumpState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl Controller)
    {
      // Re-armed on every entry because the one shared instance is reused for every fall.
      _AniTransitionDone = false;
      Controller.SetSkillReserved(false);
      Controller.DoFallingAnimation();
      return true;
    }

    public override bool UpdateState(PlayerControl Controller)
    {
      if (Controller.HasPassedStartLine())
      {
        float ground_height = Controller.GetGroundHeight();
        if (!_AniTransitionDone)
        {
          // A height above ground under 5 fires the trigger: y 12 over ground 8 is 4, so it fires;
          // y 15 over ground 8 is 7, so it waits.
          if (
            (Controller.transform.position.y - ground_height) < 5f
            )
          {
            _AniTransitionDone = true;

            Controller.GetAnimator().SetTrigger("Falling");
          }
        }

        // Adds deltaTime each frame, about 1 unit of game speed per second of falling.
        Controller.IncreaseGameSpeedByAmount(Time.deltaTime);
      }


      Controller.UpdateCommonState();
      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      Controller.SetEdgeJump(false);
      return true;
    }
  }
}
