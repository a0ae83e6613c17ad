using UnityEngine;

public class DispenserSetPackage : MonoBehaviour
{
  public GameObject[] _DispenserSets;

	// Use this for initialization
	void Start ()
  {
	}
	
	// Update is called once per frame
	void Update ()
  {
	}

  public GameObject GetDispenserSet(int idx)
  {
    if (idx < _DispenserSets.Length)
    {
      return _DispenserSets[idx];
    }
    return null;
  }
}
