/*
 * Rising part of a jump. Past the start line, entry stops the command player, stores whether its
 * play succeeded, consumes the skill jump and plays a sound for the final judge result. For the
 * three graded results it also moves the camera to a lerped position with a random offset and
 * field of view. Each update bleeds game speed, faster after a successful skill. Once vertical
 * velocity turns downward in the air, it checks the grip bonus and switches to
 * TransitionJumpState.
 */
using UnityEngine;

namespace PlayerState
{
  public class StartJumpState : BaseState
  {
    private static StartJumpState _Instance;

    /// <summary>
    /// Set on entry and read by each update to choose how fast speed drops.
    /// </summary>
    private bool _SkillSucceeded;

    public StartJumpState()
    {
      _Index = PlayerState.BaseState.GetNextStateIndex();
    }

    public static StartJumpState GetInstance()
    {
      if (_Instance == null)
      {
        _Instance = new StartJumpState();
      }
      return _Instance;
    }

    public override bool EnterState(PlayerControl playerControl)
    {
      // Before the start line, entry does nothing else, so the command player is untouched and
      // _SkillSucceeded keeps the value from an earlier entry.
      if (false == playerControl.HasPassedStartLine())
      {
        return true;
      }
      playerControl.GetCommandPlayer().StopCurrentCommandPlay();
      _SkillSucceeded = playerControl.GetCommandPlayer().IsCommandPlaySuccess();
      playerControl.ConsumeSkillJump();

      EConfirmJudgeResult confirmResult = playerControl.GetCommandPlayer().GetFinalJudgeResult();
      // Each listed judge result picks its own jump sound at volume 0.5; any other result plays
      // the failure sound.
      switch (confirmResult)
      {
        case EConfirmJudgeResult.JUDGE_GREAT:
          playerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_JUMP_GREAT, 0.5f);
          break;

        case EConfirmJudgeResult.JUDGE_GOOD:
          playerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_JUMP_PERFECT, 0.5f);
          break;

        case EConfirmJudgeResult.JUDGE_NOT_BAD:
          playerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_JUMP_GOOD, 0.5f);
          break;
        default:
          playerControl.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_JUMP_FAILURE, 0.5f);
          break;
      }

      // Base camera offset is the side's numeric value times -2 along x. A side value of 1 gives
      // (-2, 0, 0); a value of 0 gives no sideways offset.
      Vector3 camera_vPos = (float)playerControl.GetSide() * (-Vector3.right) * 2f;
      if (playerControl.GetCommandPlayer().GetFinalJudgeResult() == EConfirmJudgeResult.JUDGE_GREAT)
      {
        // A great result lowers the camera by 2 to 3 units and pulls it back 1 to 2, with the
        // narrowest field of view (20 to 25). The other graded results raise the camera instead.
        camera_vPos -= (Vector3.up) * Random.Range(2f, 3f);
        camera_vPos += (Vector3.back) * Random.Range(1f, 2f);
        float fovTarget = Random.Range(20f, 25f);
        SnowboardDefinitions.GetMainCamera().SetTargetFov(fovTarget, 2f);
        // Game mode is switched off in all three graded branches and switched on only in the
        // fallback branch.
        SnowboardDefinitions.GetMainCamera()._CamGameMode = false;
        SnowboardDefinitions.GetMainCamera().SetCameraPosLerp(playerControl.transform.position + (camera_vPos), false);
      }
      else if (playerControl.GetCommandPlayer().GetFinalJudgeResult() == EConfirmJudgeResult.JUDGE_GOOD)
      {
        camera_vPos += (Vector3.up) * Random.Range(2f, 3f);
        camera_vPos += (Vector3.back) * Random.Range(1f, 2f);
        // Good targets a field of view of 25 to 35, and not-bad below targets 40 to 50, each wider
        // than great.
        float fovTarget = Random.Range(25f, 35f);
        SnowboardDefinitions.GetMainCamera().SetTargetFov(fovTarget, 2f);
        SnowboardDefinitions.GetMainCamera()._CamGameMode = false;
        SnowboardDefinitions.GetMainCamera().SetCameraPosLerp(playerControl.transform.position + (camera_vPos), false);
      }
      else if (playerControl.GetCommandPlayer().GetFinalJudgeResult() == EConfirmJudgeResult.JUDGE_NOT_BAD)
      {
        camera_vPos += (Vector3.up) * Random.Range(2f, 3f);
        camera_vPos += (Vector3.back) * Random.Range(1f, 2f);
        float fovTarget = Random.Range(40f, 50f);
        SnowboardDefinitions.GetMainCamera().SetTargetFov(fovTarget, 2f);
        SnowboardDefinitions.GetMainCamera()._CamGameMode = false;
        SnowboardDefinitions.GetMainCamera().SetCameraPosLerp(playerControl.transform.position + (camera_vPos), false);
      }
      else
      {
        // Any other result leaves the camera position and field of view untouched and only sets
        // game mode on.
        SnowboardDefinitions.GetMainCamera()._CamGameMode = true;
      }
      return true;
    }

    public override bool UpdateState(PlayerControl playerControl)
    {
      if (_SkillSucceeded)
      {
        // At 60 frames per second deltaTime is about 0.0167, so speed drops about 0.02 per frame
        // after a success and about 0.008 otherwise.
        playerControl.IncreaseGameSpeedByAmount(-Time.deltaTime * 1.2f);
      }
      else
      {
        playerControl.IncreaseGameSpeedByAmount(-Time.deltaTime * 0.5f);
      }

      // The switch happens before UpdateCommonState, which still runs in the same frame.
      if (0 > playerControl.GetVelocity().y && playerControl.IsInAir())
      {
        playerControl.CheckGripBonusScore();
        playerControl.ChangeState(TransitionJumpState.GetInstance());
      }
      playerControl.UpdateCommonState();

      return true;
    }

    public override bool ExitState(PlayerControl Controller)
    {
      return true;
    }
  }
}
