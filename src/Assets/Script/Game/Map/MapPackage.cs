using UnityEngine;
using System;

[Serializable]
public class RepeartPartsSet
{
  public GameObject[] _RepeatParts;
  public int _RepeatNum;
}

public class MapPackage : MonoBehaviour
{
  public GameObject[] _StartPart;
  public GameObject[] _EndPart;
  public GameObject[] _MapPartsSets;

	// Use this for initialization
	void Start ()
	{
	}

  // Update is called once per frame
  void Update()
  {
  }
}
