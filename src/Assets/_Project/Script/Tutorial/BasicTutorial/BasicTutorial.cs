/*
 * Runs a one-step input tutorial through the object returned by GetPC(). Once the command player
 * starts playing, UpdateImpl shows a prompt and a finger on the left or right side. When the
 * command succeeds, it points at jump, pauses the game and unpauses after one second. SkillSuccess
 * ends the step. On success it marks the tutorial completed and hides the text after two seconds.
 * On failure it shows a retry prompt, unpauses and clears both flags, so UpdateImpl starts over.
 */
using UnityEngine;

public class BasicTutorial : ATutorial
{
	private bool _Started;
	private bool _Executed;

	private void Start()
	{
		
	}

	private void Update()
	{
		
	}

	public override void SkillSuccess(bool Success)
	{
		// Cancels a pending one-second unpause so it cannot fire after the result has been
		// handled.
		CancelInvoke("GoToNext");
		GetPC().ShowRightFinger(false);
		GetPC().ShowLeftFinger(false);
		GetPC().ShowJumpFinger(false);

		if (Success)
		{
			GetPC().ShowTutorialText(Localization.Get("LABEL_TUTORIAL_NOW_IS_TIME_TO_START"));
			Invoke("HideText", 2.0f);
			_Completed = true;
		}
		else
		{
			GetPC().ShowTutorialText(Localization.Get("LABEL_TUTORIAL_TRY_AGAIN"));
			GetPC().Pause(false, true);
			_Executed = false;
			_Started = false;
		}
	}

	private void HideText()
	{
		GetPC().HideTutorialText();
	}

	protected override bool UpdateImpl()
	{
		if (!_Started && GetPC().GetCommandPlayer().IsPlaying())
		{
			_Started = true;
			GetPC().ShowTutorialText(Localization.Get("LABEL_TUTORIAL_PUSH_INDICATED_BUTTON"));
		
			// A key value of 0 at the current index selects the left finger; any other value
			// selects the right one.
			if ((int)GetPC().GetCommandPlayer().GetCurrentCommandSet()._KeyList[GetPC().GetCommandPlayer().GetCurrentCommandSet()._CurrentIndex] == 0)
			{
				GetPC().ShowLeftFinger(true);
				GetPC().ShowRightFinger(false);
			}
			else
			{
				GetPC().ShowRightFinger(true);
				GetPC().ShowLeftFinger(false);
			}
			GetPC().ShowJumpFinger(false);
		}
		else if (GetPC().GetCommandPlayer().IsSucceeded() && !_Executed)
		{
			GetPC().ShowRightFinger(false);
			GetPC().ShowLeftFinger(false);
			GetPC().ShowJumpFinger(true);
			GetPC().ShowTutorialText(Localization.Get("LABEL_TUTORIAL_PUSH_JUMP_WHEN_OVERLAPPED"));
			_Executed = true;

			GetPC().Pause(true, true);
			Invoke("GoToNext", 1.0f);
		}

		return true;
	}

	void GoToNext()
	{
		GetPC().Pause(false, true);
	}

	protected override void StartTutorialImpl()
	{
		GetPC().SetInputEnabled(true);
		GetPC().ShowTutorialText(Localization.Get("LABEL_TUTORIAL_START"));
	}

	public override bool CheckInput(PlayerControl Controller)
	{
		return true;
	}
}
