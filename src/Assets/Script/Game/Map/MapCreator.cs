/*
 * Lays a map out along the local Z axis from the prefabs of a MapPackage. Init must run before
 * Start, which flattens the package's start parts and every parts set into one ordered sequence
 * and instantiates all of it. Each part is placed at a running Z offset that grows by the part
 * length minus a small overlap. End parts join the sequence only when the map is finite. While the
 * map is infinite, a part handed to SetBehindMap is moved to the far end on the next Update, so
 * parts are reused rather than rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeatPartSetsInstance
{
  public GameObject[] _RepeatPartsSet;
  public int _RepeatNum;
}

public class MapSequenceInfo
{
  public GameObject _Part;
  public eMapPartType _PartType;
}

public class MapCreator : MonoBehaviour
{
  /// <summary>
  /// Depth of one part along Z; neighbouring parts are spaced 0.01 less than this, so they overlap
  /// slightly.
  /// </summary>
  public float _PartLength = 30.0f;

  private GameObject _MapPackage;
  private MapPackage _MapPackageComponent;
  /// <summary>
  /// Z position for the next placed part; it only ever grows.
  /// </summary>
  private float _TotalZPosition = 0;
  private RepeatPartSetsInstance[] _RepeatPartsSets;
  /// <summary>
  /// Position of the next entry of _MapPartsSequence to instantiate.
  /// </summary>
  private int _SequenceIndex;
  private List<MapSequenceInfo> _MapPartsSequence = new List<MapSequenceInfo>();
  private List<GameObject> _InstancedParts = new List<GameObject>();
  /// <summary>
  /// Part waiting to be moved on the next Update; null when nothing is pending.
  /// </summary>
  private GameObject _BehindPart;
  private bool _PreBuiltMap = true;
  private bool _InfiniteMap = true;
  bool _isLightOn = false;
  /// <summary>
  /// Must be called before Start, which reads _MapPackage; itemBatcher is not stored.
  /// </summary>
  public void Init(GameObject mapPackage, GameObject itemBatcher, bool isLightOn)
  {
    _MapPackage = mapPackage;
    _isLightOn = isLightOn;
	}

  // Use this for initialization
  void Start ()
  {
    // With no package set, no map is built.
    if (_MapPackage)
    {
      _MapPackageComponent = _MapPackage.GetComponent<MapPackage>();
      BuildMap();
    }
	}

  // Update is called once per frame
  void Update ()
  {
    if (_InfiniteMap && (null != _BehindPart))
    {
      PlacePart(_BehindPart, false);
      // The recycled part must carry a MapAdditionalInfo component.
      _BehindPart.GetComponent<MapAdditionalInfo>().SetAddedForRecycle(false);

      _BehindPart = null;
    }
	}

  public void SetBehindMap(GameObject MapPart)
  {
    _BehindPart = MapPart;
  }

  private GameObject BuildPart(GameObject prefab)
  {
    return Instantiate(prefab) as GameObject;
  }

  private void SetupBeginPart(GameObject mapPart)
  {
    mapPart.transform.parent = transform;
    PlacePart(mapPart, true);
  }

  private void SetupEndPart(GameObject mapPart)
  {
    mapPart.transform.parent = transform;
    PlacePart(mapPart, true);
  }

  private void SetupPart(GameObject mapPart)
  {
    mapPart.transform.parent = transform;
    PlacePart(mapPart, false);
  }

  private void PlacePart(GameObject mapPart, bool bDisposablePart)
  {
    mapPart.transform.localPosition = new Vector3(0, 0, _TotalZPosition);
    // With the default length of 30, parts land at Z 0, 29.99, 59.98 and so on.
    _TotalZPosition += _PartLength - 0.01f;
    if (mapPart.GetComponent<MapAdditionalInfo>())
    {
      // Only start and end parts are flagged as disposable; repeat parts and recycled parts pass
      // false.
      if (bDisposablePart)
      {
        mapPart.GetComponent<MapAdditionalInfo>().SetDisposablePart(true);
      }
      mapPart.GetComponent<MapAdditionalInfo>().ShowLight(_isLightOn);
    }
  }

  private MapSequenceInfo CreateSequenceInfo(GameObject part, eMapPartType type)
  {
    MapSequenceInfo info = new MapSequenceInfo();
    info._Part = part;
    info._PartType = type;

    return info;
  }

  private void PreparePartsList()
  {
    // The sequence order is start parts, then the parts of each set in set order, then end parts.
    for (int i = 0; i < _MapPackageComponent._StartPart.Length; ++i)
    {
      _MapPartsSequence.Add(CreateSequenceInfo(_MapPackageComponent._StartPart[i], eMapPartType.START_PART));
    }

    int RepeatSetsLen = _MapPackageComponent._MapPartsSets.Length;
    _RepeatPartsSets = new RepeatPartSetsInstance[RepeatSetsLen];

    for (int i = 0; i < RepeatSetsLen; ++i)
    {
      _RepeatPartsSets[i] = new RepeatPartSetsInstance();
      int len = _MapPackageComponent._MapPartsSets[i].GetComponent<MapPartsSet>()._Parts.Length;
      _RepeatPartsSets[i]._RepeatPartsSet = new GameObject[len];
      for (int j = 0; j < len; ++j)
      {
        // Each set's parts enter the sequence once, and each set object must carry a MapPartsSet
        // component.
        _MapPartsSequence.Add(CreateSequenceInfo(_MapPackageComponent._MapPartsSets[i].GetComponent<MapPartsSet>().GetPartAt(j), eMapPartType.REPEAT_PART));
      }
    }

    if (!_InfiniteMap)
    {
      for (int i = 0; i < _MapPackageComponent._EndPart.Length; ++i)
      {
        _MapPartsSequence.Add(CreateSequenceInfo(_MapPackageComponent._EndPart[i], eMapPartType.END_PART));
      }
    }
  }

  private void CreateMapPart(MapSequenceInfo info)
  {
    GameObject mapPart = Instantiate(info._Part) as GameObject;
    switch (info._PartType)
    {
      case eMapPartType.START_PART:
        SetupBeginPart(mapPart);
        break;

      case eMapPartType.REPEAT_PART:
        SetupPart(mapPart);
        break;

      case eMapPartType.END_PART:
        SetupEndPart(mapPart);
        break;
    }
    if (mapPart)
    {
      _InstancedParts.Add(mapPart);
    }
  }

  private bool DisposeNextPart()
  {
    if (_SequenceIndex < _MapPartsSequence.Count)
    {
      MapSequenceInfo info = _MapPartsSequence[_SequenceIndex];
      _SequenceIndex++;
      CreateMapPart(info);
      return true;
    }
    return false;
  }

  private void DisposeOnlyStartParts()
  {
    // Stops at the first entry that is not a start part, so only the leading run of start parts is
    // built here.
    while (_SequenceIndex < _MapPartsSequence.Count)
    {
      MapSequenceInfo info = _MapPartsSequence[_SequenceIndex];

      if (eMapPartType.START_PART == info._PartType)
      {
        _SequenceIndex++;
        CreateMapPart(info);
      }
      else
      {
        break;
      }
    }
  }

  private void BuildMap()
  {
    PreparePartsList();
    DisposeOnlyStartParts();
    // _PreBuiltMap starts true and is never reassigned in this class, so the remaining sequence is
    // instantiated at once.
    if (_PreBuiltMap)
    {
      while (DisposeNextPart()) ;
    }
  }
}
