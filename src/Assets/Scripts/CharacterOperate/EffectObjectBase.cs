/*
 * Treats an effect's whole hierarchy as one unit: the layer is set recursively, and every
 * ParticleSystem on it or its children is played, stopped or tested.
 */
using UnityEngine;

// an effect made of particle systems, played and stopped together
public class EffectObjectBase : MonoBehaviour {
	public void SetLayer(int layer) {
		SetLayer(transform, layer);
	}

	private static void SetLayer(Transform target, int layer) {
		target.gameObject.layer = layer;
		for (int i = 0; i < target.childCount; ++i) {
			SetLayer(target.GetChild(i), layer);
		}
	}

	public bool IsPlaying() {
		// This returns true as soon as any one system plays; an effect with none reports false.
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>()) {
			if (particle.isPlaying) {
				return true;
			}
		}
		return false;
	}

	public void Play() {
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>()) {
			particle.Play();
		}
	}

	public void Stop() {
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>()) {
			particle.Stop();
		}
	}
}
