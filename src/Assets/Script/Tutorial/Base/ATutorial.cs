/*
 * Base for one tutorial step. Init stores the TutorialSystem, which GetPC forwards to, so Init
 * must run before GetPC. StartTutorial, TutorialUpdate and ExitTutorial call virtual hooks that
 * subclasses override, along with CheckInput and SkillSuccess.
 */
using UnityEngine;

public class ATutorial : MonoBehaviour
{
	string _Name;

	float _ElapsedTime;

	protected TutorialSystem _TutorialSystem;

	/// <summary>
	/// Subclasses set this; IsCompleted only reports it.
	/// </summary>
	protected bool _Completed;

	public ATutorial(){}
	
	public void SetName(string name)
	{
		_Name = name;
	}

	public void Init(TutorialSystem tutorialSystem)
	{
		_TutorialSystem = tutorialSystem;
	}

	public bool TutorialUpdate()
	{
		// Time builds up from the first update and is not reset by StartTutorial. UpdateImpl
		// returns true by default.
		_ElapsedTime += Time.deltaTime;

		return UpdateImpl();
	}

	protected virtual bool UpdateImpl()
	{
		return true;
	}

	public float GetElapsedTime()
	{
		return _ElapsedTime;
	}

	public string GetName()
	{
		return _Name;
	}

	public PlayerControl GetPC()
	{
		return _TutorialSystem.GetPC();
	}

	public void StartTutorial()
	{
		StartTutorialImpl();
	}

	protected virtual void StartTutorialImpl()
	{
	}

	public bool ExitTutorial()
	{
		return ExitTutorialImpl();
	}

	protected virtual bool ExitTutorialImpl()
	{
		return true;
	}

	public virtual bool CheckInput(PlayerControl Controller)
	{
		return true;
	}

	public bool IsCompleted()
	{
		return _Completed;
	}

	public virtual void SkillSuccess(bool Success)
	{
	}
}
