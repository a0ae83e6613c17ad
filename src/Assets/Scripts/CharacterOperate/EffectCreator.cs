/*
 * Helpers for effector components. A particle prefab is copied as a child at this object's origin,
 * and a particle system is started or stopped only when its state differs. A clip plays through
 * one AudioSource, found or added on first use, when the effect option is on.
 */
using UnityEngine;

// base of the board effectors: effects made as children, and their sound
public class EffectCreator : MonoBehaviour {
	private AudioSource _AudioSource;
	private float _AudioEndTime;

	protected ParticleSystem CreateEffect(GameObject effectType) {
		if (null == effectType) {
			return null;
		}

		GameObject effect = (GameObject)Instantiate(effectType);
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
		return effect.GetComponent<ParticleSystem>();
	}

	protected void EnableParticle(ParticleSystem particle, bool enable) {
		if (null == particle || enable == particle.isPlaying) {
			return;
		}

		if (enable) {
			particle.Play();
		} else {
			particle.Stop();
		}
	}

	// not again while the last one still plays
	protected void PlayAudio(AudioClip clip) {
		if (null == clip || Time.time < _AudioEndTime || !DataManager.GetInstance().GetLocalGameData().IsEffectOn()) {
			return;
		}

		if (null == _AudioSource) {
			_AudioSource = GetComponent<AudioSource>();
			if (null == _AudioSource) {
				_AudioSource = gameObject.AddComponent<AudioSource>();
			}
		}

		// Example: a 1.5 s clip played at time 10 blocks any clip until 11.5.
		_AudioEndTime = Time.time + clip.length;
		_AudioSource.PlayOneShot(clip);
	}
}
