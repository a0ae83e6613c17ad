/*
 * Loads the BadgePackage prefab from Resources once, keeps that instance in a static field and
 * returns its BadgePackage component. Callers then pick a BadgeSet by index and instantiate its
 * badge prefab.
 */
using UnityEngine;

[System.Serializable]
public class BadgeSet
{
	public GameObject _Badge1;
	
    public GameObject GetBadge1Instance() {
        // Returns null when no badge prefab is assigned. Otherwise each call creates a new copy.
        if (null != _Badge1) {
            return (GameObject)GameObject.Instantiate(_Badge1);
        }
        return null;
    }
}

public class BadgePackage : MonoBehaviour {
	public BadgeSet[]			_BadgeSets;

    /// <summary>
    /// Shared by all callers, so every later GetInstance call reuses the first instance.
    /// </summary>
    private static GameObject _Container = null;


	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}

	public BadgeSet GetBadgeSet(int Index)
	{
        // An index outside _BadgeSets throws IndexOutOfRangeException.
        return _BadgeSets[Index];
	}

    public static BadgePackage GetInstance()
    {
        if (null == _Container) {
            GameObject prefab = (GameObject)Resources.Load("Prefab/BadgePackage");
            _Container = GameObject.Instantiate(prefab) as GameObject;
        }

        return _Container.GetComponent<BadgePackage>();
    }
}
