/*
 * Watches key input for completed command sets and turns a completion into a grind. OnKey records
 * the first completed set and resets all sets; FinishCommandIfSuccess later consumes that record
 * by calling DoGrinding. Start creates a single command set.
 */
using UnityEngine;
using System.Collections.Generic;

public class StylishCommandSystem : MonoBehaviour
{
	private List<StylishCommandSet>	_CurrentCommandSets		= new List<StylishCommandSet>();
	private StylishCommandSet		_SuccessCommandSet;
	private PlayerControl			_PC;
	
	// Use this for initialization
	void Start ()
	{
		_PC	= SnowboardDefinitions.GetPlayerController();
		StylishCommandSet	NewCommandSet = new StylishCommandSet();
		NewCommandSet.Start();
		_CurrentCommandSets.Add(NewCommandSet);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void ResetAll()
	{
		for (int i = 0; i < _CurrentCommandSets.Count; ++i)
		{
			_CurrentCommandSets[i].Reset();
		}
	}
	
	public void OnKey(ECommandKeyType KeyType)
	{
		for (int i = 0; i < _CurrentCommandSets.Count; ++i)
		{
			// Only sets that report the same key are checked for completion.
			if (_CurrentCommandSets[i].HasSameKey(KeyType))
			{
				if (_CurrentCommandSets[i].IsCompleted())
				{
					// 스타일리쉬 콤보 된 것!!!
					OnStylishCommandCompleted(_CurrentCommandSets[i]);
					// Every set restarts after a completion, including the ones that did not
					// complete.
					ResetAll();		
					break;	// 일단 한개만 인식되게 break
				}				
			}
		}
	}
	
	private void OnStylishCommandCompleted(StylishCommandSet CompletedSet)
	{
		_SuccessCommandSet = CompletedSet;
	}
	
	public void FinishCommandIfSuccess()
	{
		if(null != _SuccessCommandSet)
		{
			_PC.DoGrinding();
			// Cleared so one completion triggers at most one grind.
			_SuccessCommandSet = null;
		}
	}
}
