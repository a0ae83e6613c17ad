/*
 * Builds dispenser layouts from named batches. Start first fills the DispenserPackage
 * name-to-prefab table, then spawns batch 0. Each spawn looks up the six names of one
 * DispenserBatch as prefabs and instantiates them as children of one new empty GameObject, in two
 * columns of three rows.
 */
using UnityEngine;
using System;

[Serializable]
public class DispenserBatch
{
	public string _Left3rdName;
	public string _Left2ndName;
	public string _Left1StName;

	public string _Right1StName;
	public string _Right2ndName;
	public string _Right3rdName;
}

public class CustomItemBatcher : MonoBehaviour
{
	public DispenserPackage _DispenserPackage;
	public DispenserBatch[] _Batches;

	// Use this for initialization
	void Start ()
	{ 
		// Must run before SpawnDispenserSet, because GetDispenser reads the table that Init fills.
		_DispenserPackage.Init();
		SpawnDispenserSet(0);
	}
	
	private GameObject CreateDispenser(GameObject parent, GameObject prefab, Vector3 vPos)
	{
		GameObject Dispenser	= Instantiate(prefab, vPos, Quaternion.identity) as GameObject;
		Dispenser.transform.parent = parent.transform;
		return Dispenser;
	}

	private GameObject SpawnDispenserSet(int idx)
	{		
		// Returns null when idx is not below _Batches.Length; with two batches, idx 2 spawns
		// nothing.
		if (idx < _Batches.Length)
		{
			GameObject parent = new GameObject();

			// The left column sits at x = -5 and the right at x = 5. The parent is a fresh object
			// at the origin, so these world positions are also the children's local positions.
			GameObject Left1St	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Left1StName), new Vector3(-5.0f, 0.0f, 0.0f));
			GameObject Left2nd	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Left2ndName), new Vector3(-5.0f, 5.0f, 0.0f));
			GameObject Left3rd	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Left3rdName), new Vector3(-5.0f, 10.0f, 0.0f));

			GameObject Right1St	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Right1StName), new Vector3(5.0f, 0.0f, 0.0f));
			GameObject Right2nd	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Right2ndName), new Vector3(5.0f, 5.0f, 0.0f));
			GameObject Right3rd	= CreateDispenser(parent, _DispenserPackage.GetDispenser(_Batches[idx]._Right3rdName), new Vector3(5.0f, 10.0f, 0.0f));

			return parent;			
		}
		return null;
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
