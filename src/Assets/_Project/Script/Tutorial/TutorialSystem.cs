/*
 * Keeps a name-keyed registry of tutorial components for one player controller and runs whichever
 * one is active. Init stores the controller, then adds a BasicTutorial component to this object
 * and registers it under BASIC_TUTORIAL. SetTutorial switches the active tutorial only while the
 * system is enabled. Update calls Execute, which ticks the active tutorial and clears it once it
 * reports completion. Input checks and skill results go to the active tutorial when there is one,
 * and CompletedTutorial unregisters and destroys a tutorial by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSystem : MonoBehaviour
{
	private PlayerControl					_PC;

	private Dictionary<string, ATutorial>	_Tutorials = new Dictionary<string, ATutorial>();
	private ATutorial						_CurTutorial;

	private bool							_Enabled;

	public static string BASIC_TUTORIAL = "BASIC_TUTORIAL";

	public void Init(PlayerControl PC)
	{
		_PC = PC;
		SetupTutorials();
	}

	public PlayerControl GetPC()
	{
		return _PC;
	}

	/// <summary>
	/// Both branches pass false as the first Pause argument; the second argument is always the
	/// negation of the new enabled flag.
	/// </summary>
	public void SetEnabled(bool val)
	{
		_Enabled = val;

		if(_Enabled)
		{
			GetPC().Pause(false, false);
		}
		else
		{
			GetPC().Pause(false, true);
		}
	}

	void Update()
	{
		Execute();
	}

	public void Execute()
	{
		if(null != _CurTutorial)
		{
			_CurTutorial.TutorialUpdate();
			if(_CurTutorial.IsCompleted())
				_CurTutorial = null;
		}		
	}

	public void WaitForTutorial()
	{
	}

	public void ProceedTutorial()
	{
	}

	public void SetTutorial(string name)
	{
		if(false == _Enabled)
			return;
		
		// When the outgoing tutorial's ExitTutorial returns true, it is dropped from the registry
		// so it cannot be chosen by name again; its component is not destroyed here.
		if(null != _CurTutorial && true == _CurTutorial.ExitTutorial())
		{
			_Tutorials.Remove(_CurTutorial.GetName());
		}

		ATutorial tutorial;
		if(_Tutorials.TryGetValue(name, out tutorial))
		{
			_CurTutorial = tutorial;
			_CurTutorial.StartTutorial();
		}
		else
		{
			// An unknown name leaves no tutorial active, so IsInTutorial then returns false.
			_CurTutorial = null;
		}
	}

	public void CompletedTutorial(string name)
	{
		ATutorial tutorial;
		if(_Tutorials.TryGetValue(name, out tutorial))
		{
			_Tutorials.Remove(name);
			Destroy(tutorial);
		}
	}

	void AddTutorial(ATutorial aTutorial)
	{
		aTutorial.Init(this);
		_Tutorials.Add(aTutorial.GetName(), aTutorial);
	}

	void SetupTutorials()
	{
		ATutorial tutorial = gameObject.AddComponent<BasicTutorial>();
		tutorial.SetName(BASIC_TUTORIAL);
		AddTutorial(tutorial);
	}

	public bool IsInTutorial()
	{
		if(null != _CurTutorial)
			return true;
		return false;
	}

	public bool CheckInputWithCondition()
	{
		if(null != _CurTutorial)
			return _CurTutorial.CheckInput(_PC);
		return false;
	}

	public bool IsEnabled()
	{
		return _Enabled;
	}

	public void SkillSuccess(bool Success)
	{
		if(null != _CurTutorial)
		{
			_CurTutorial.SkillSuccess(Success);
		}
	}
}
