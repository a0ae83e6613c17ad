/*
 * Maps names to dispenser prefabs. Init copies the serialized name and prefab pairs into a
 * dictionary, and GetDispenser looks names up there, so Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class DispenserItem
{
	public string		_Name;
	public GameObject	_Dispenser;
}

public class DispenserPackage : MonoBehaviour
{
	public DispenserItem[] _DispenserPrefabs;

	private Dictionary<string, GameObject> _Prefabs = new Dictionary<string, GameObject>();

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void Init()
	{
		for (int i = 0; i < _DispenserPrefabs.Length; ++i)
		{
			// Dictionary.Add throws on a repeated key, so names must be distinct and Init can
			// succeed only once per component.
			_Prefabs.Add(_DispenserPrefabs[i]._Name, _DispenserPrefabs[i]._Dispenser);
		}
	}

	public GameObject GetDispenser(string name)
	{
		GameObject prefab;
		// An unknown name leaves prefab null, so null is returned.
		_Prefabs.TryGetValue(name, out prefab);
		return prefab;
	}
}
