using UnityEngine;

public class MapPartsSet : MonoBehaviour
{
  public GameObject[] _Parts;

	// Use this for initialization
  void Start()
  {
	}
	
	// Update is called once per frame
  void Update()
  {
	}

  public GameObject GetPartAt(int idx)
  {
    return _Parts[idx];
  }

  public int GetMapNum()
  {
    return _Parts.Length;
  }
}
