/*
 * Builds a stage from an indexed entry of stage data. CreateStage replaces any earlier MapCreator
 * instance with a new one and passes it the entry's map package and light flag. It then applies
 * the entry's ambient light, fog colour, skybox and main light rotation. GetMapCreator returns the
 * current instance, so CreateStage must have succeeded first.
 */
using UnityEngine;
using System;

[Serializable]
public class StageBatchingPair
{
  public string _MapName;
  public Vector3 _LightRotation;
  public Color _AmbientLight;
  public Color _FogColor;
  public Material _SkyBoxMaterial;
  public GameObject _MapPackage;
  public GameObject _ItemBatch;
}

public class StageMaker : MonoBehaviour
{
  public GameObject _MapCreatorType;
	public StageBatchingPair[] _BatchingPairs;
  public int _StageIndex;
  private GameObject _InstancedMapCreator = null;

  // Use this for initialization
	void Start ()
  {
	}
	
	// Update is called once per frame
	void Update ()
  {
	}

  public MapCreator GetMapCreator()
  {
    return _InstancedMapCreator.GetComponent<MapCreator>();
  }

  public StageBatchingPair GetStageBatchingPair(int idx)
  {
    if (idx < _BatchingPairs.Length)
    {
      return _BatchingPairs[idx];
    }
    return null;
  }

  public bool CreateStage(int idx, bool isLightOn)
  {
    StageBatchingPair batch = GetStageBatchingPair(idx);
    if (null != batch)
    {
      if (_InstancedMapCreator)
      {
        Destroy(_InstancedMapCreator);
        _InstancedMapCreator = null;
      }

      // Init runs right after Instantiate and before the new MapCreator's Start, so the package is
      // already set when it builds.
      _InstancedMapCreator = Instantiate(_MapCreatorType, Vector3.zero, Quaternion.identity) as GameObject;
      _InstancedMapCreator.GetComponent<MapCreator>().Init(batch._MapPackage, batch._ItemBatch, isLightOn);
      _InstancedMapCreator.transform.parent = transform;

      // Color.clear means keep the current setting, so fully transparent black can't be applied as
      // the ambient or fog colour.
      if (batch._AmbientLight != Color.clear)
      {
        RenderSettings.ambientLight = batch._AmbientLight;
      }

      if (batch._FogColor != Color.clear)
      {
        RenderSettings.fogColor = batch._FogColor;
      }

      if (batch._SkyBoxMaterial != null)
      {
        RenderSettings.skybox = batch._SkyBoxMaterial;
      }

      GameObject light = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_MAIN_LIGHT);
      if(light.GetComponent<Light>())
      {
        light.transform.rotation = Quaternion.Euler(batch._LightRotation.x, batch._LightRotation.y, batch._LightRotation.z);
      }
      
      return true;
    }
    return false;
  }
}
