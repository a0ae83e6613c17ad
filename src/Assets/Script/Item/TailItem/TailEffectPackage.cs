using UnityEngine;

/// <summary>
/// Each entry of _EffectsSet pairs a left and right hand effect, so the same idx selects a matched
/// pair.
/// </summary>
public class TailEffectPackage : MonoBehaviour
{
	public AirHandsEffect[] _EffectsSet;

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public EffectObjectBase GetLHandEffect(int idx)
	{
		return _EffectsSet[idx]._LHandParticle;
	}

	public EffectObjectBase GetRHandEffect(int idx)
	{
		return _EffectsSet[idx]._RHandParticle;
	}
}
