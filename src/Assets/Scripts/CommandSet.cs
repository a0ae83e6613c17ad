/*
 * Holds a sequence of expected command keys and tracks how far the player has matched it.
 * MakeHorizontalRandomSet appends keys, CheckRightKeyInput advances _CurrentIndex on each correct
 * key, and the index helpers report progress. Reset rewinds progress and flags but keeps the keys,
 * while ClearCommandKeys empties them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandSet {
	// runtime
	public int _CurrentIndex = 0;
	
	// Period proc
	private bool _Processed = false;
	private bool _Succeeded = false;
	private bool _Miss = false;
	
	public List<ECommandKeyType> _KeyList = new List<ECommandKeyType>();
	private int			_skillLevel	= 1 ;
	
	//////////////////////////////////////////

	public CommandSet() {

	}
	
	public void Reset(){
		_Miss = false;
		_Processed = false;
		_Succeeded = false;
		_CurrentIndex = 0;
	}
	
	public bool IsMissed(){
		return _Miss;
	}

	public void MakeHorizontalRandomSet(int commandLength) {
		// Appends rather than replaces, so earlier keys stay; each key is K_1 or K_2 with even
		// odds.
		for(int i = 0; i < commandLength; ++i){
			int dice = Random.Range(0, 100);
			if(dice<50){
				PushCommandKey(ECommandKeyType.K_1);
			}
			else{
				PushCommandKey(ECommandKeyType.K_2);
			}
		}		
	}	

	public void SetSkillLevel( int skillLevel ) {
		_skillLevel = skillLevel;
	}
	public int GetSkillLevel() {
		return _skillLevel;
	}

	public static ECommandKeyType NumToKeyType(int Number) {
		switch ( Number ) {
		 case 4 :	return ECommandKeyType.K_1;
		 case 6 :	return ECommandKeyType.K_2;	
		 case 8 :	return ECommandKeyType.K_3;	
		 case 2 :	return ECommandKeyType.K_4;	
		 // Any other number, such as 5, also maps to K_1.
		 default :	return ECommandKeyType.K_1;	
		}
	}

	private void PushCommandKey(ECommandKeyType Key){
		_KeyList.Add(Key);
	}
	
	public void ClearCommandKeys() {
		_KeyList.Clear ();
	}

	/// <summary>
	/// A wrong key sets the miss flag without moving the index; once every key is matched, further
	/// input returns true. An empty list counts as a miss.
	/// </summary>
	public bool CheckRightKeyInput(ECommandKeyType Key){

		if( 0 < _KeyList.Count ) {
			if(_CurrentIndex < _KeyList.Count){
				if( _KeyList[_CurrentIndex] == Key ){
					_Miss = false;
					_CurrentIndex++;
					return true;
				}
			}else{
				_Miss = false;
				return true;
			}
		}
		
		_Miss = true;
		return false;
	}

	public bool IsEmpty ()
	{
		if ( 0 == _KeyList.Count )
		return true;
		return false;
		
	}	
	
	public int GetKeyNum() {
		return _KeyList.Count;
	}
		
	public bool IsOutOfIndex() {
		if(_KeyList.Count == _CurrentIndex)		return true;		
		return false;			
	}

	public bool IsEndOfIndex() {
		// True while the last key is the next one expected: with 4 keys, at index 3.
		if(_KeyList.Count-1 == _CurrentIndex)		return true;		
		return false;			
	}
		
	public bool HasMoreKey() {
		return !IsOutOfIndex();
	}


	public void SetProcessedDone(bool Val) {
		_Processed = Val;
	}

	public bool IsProcessDone() {
		return _Processed;
	}

	public void SetSucceeded(bool Val) {
		_Succeeded = Val;
	}

	public bool IsSucceeded() {
		return _Succeeded;
	}
	
}
