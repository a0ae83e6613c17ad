using UnityEngine;

// the game's music: one of its clips at random, looped, when the music option is on
public class BGMPlayer : MonoBehaviour
{
	public AudioClip[]		_BGMs;

	public void PlayRandomBGM()
	{
		if (!DataManager.GetInstance().GetLocalGameData().IsBgmOn() || 0 == _BGMs.Length)
		{
			return;
		}

		AudioSource source = GetComponent<AudioSource>();
		if (null == source)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		source.clip = _BGMs[Random.Range(0, _BGMs.Length)];
		source.loop = true;
		source.Play();
	}
}
