using UnityEngine;

public class AirHandsEffect : MonoBehaviour {
	public EffectObjectBase				_LHandParticle;
	public EffectObjectBase				_RHandParticle;

	// Use this for initialization
	private void Start () {
	}	
	
	// Update is called once per frame
	private void Update () {
	}
}
