/*
 * Tracks progress through a key sequence: each matching key advances the position, and a wrong key
 * rewinds it to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StylishCommandSet
{
	List<ECommandKeyType>	_KeyList		= new List<ECommandKeyType>();
	EStylishType			_Type;
	int						_KeyIndex		= 0;
	
	public void Start()
	{
		_KeyList.Add(ECommandKeyType.K_1);
	}
	
	void Update () {
		
	}
	
	public bool HasSameKey(ECommandKeyType Key)
	{
		if (_KeyList.Count > _KeyIndex)
		{
			// The index advances before the check, but Reset then puts a miss back at zero.
			if (_KeyList[_KeyIndex++] == Key)
			{
				return true;
			}
			Reset();
		}
		return false;
	}
	
	public bool IsCompleted()
	{
		return _KeyList.Count == _KeyIndex;
	}
	
	public void Reset()
	{
		_KeyIndex = 0;
	}
}
