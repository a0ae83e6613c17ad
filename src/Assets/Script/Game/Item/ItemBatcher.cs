/*
 * Hands out dispenser set prefabs in a configured, repeating order. Each call to
 * GetNextDispenserSetType maps the current position in _DispenserOrder to a set index in
 * DispenserSetPackage, then advances the position.
 */
using UnityEngine;

public class ItemBatcher : MonoBehaviour
{
	private int _DispenserIndex = 0;
  public GameObject _DispenserSets;
  DispenserSetPackage _DispenserSetPackage = null;
  public int[] _DispenserOrder;

  // Use this for initialization
  void Start ()
  {
	}
	
	// Update is called once per frame
	void Update ()
  {
	}

  int GetDispenserOrder(int idx)
  {
    if (idx < _DispenserOrder.Length)
    {
      return _DispenserOrder[idx];
    }
    // A position past the end of the order maps to set 0.
    return 0;
  }

  GameObject GetAvailableDispenserSet(int idx)
  {
    if (null == _DispenserSetPackage)
    {
      // Fetched lazily on first use from the _DispenserSets object.
      _DispenserSetPackage = _DispenserSets.GetComponent<DispenserSetPackage>();
    }
    return _DispenserSetPackage.GetDispenserSet(idx);
  }

  public GameObject GetNextDispenserSetType()
  {
    if (_DispenserOrder.Length > 0)
    {
      // Wraps before use: with an order of length 3, calls use positions 0, 1, 2, then 0 again.
      if (_DispenserIndex > (_DispenserOrder.Length - 1))
      {
        _DispenserIndex = 0;
      }

      GameObject ret = GetAvailableDispenserSet(GetDispenserOrder(_DispenserIndex));

      ++_DispenserIndex;

      return ret;
    }
    // An empty order returns null.
    return null;
  }
}
