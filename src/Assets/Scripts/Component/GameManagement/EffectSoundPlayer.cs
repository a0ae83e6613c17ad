using UnityEngine;

// a clip per eEffectSound and per ECommandSound; plays only when the effect option is on
public class EffectSoundPlayer : MonoBehaviour
{
	public AudioClip[]		_EffectSounds;
	public AudioClip[]		_CommandSounds;

	AudioSource				_AudioSource;
	float[]					_EndTimes;

	public void Init()
	{
		_AudioSource = GetComponent<AudioSource>();
		if (null == _AudioSource)
		{
			_AudioSource = gameObject.AddComponent<AudioSource>();
		}
		_EndTimes = new float[_EffectSounds.Length];
	}

	bool CanPlay(AudioClip[] clips, int index)
	{
		return DataManager.GetInstance().GetLocalGameData().IsEffectOn() && index < clips.Length && null != clips[index];
	}

	// not again while the same sound still plays
	public void PlayNotDuplicatedSound(eEffectSound sound, float volume)
	{
		int index = (int)sound;
		if (!CanPlay(_EffectSounds, index) || Time.time < _EndTimes[index])
		{
			return;
		}
		_EndTimes[index] = Time.time + _EffectSounds[index].length;
		_AudioSource.PlayOneShot(_EffectSounds[index], volume);
	}

	public void PlayCommandSound(ECommandSound sound, float volume)
	{
		if (CanPlay(_CommandSounds, (int)sound))
		{
			_AudioSource.PlayOneShot(_CommandSounds[(int)sound], volume);
		}
	}
}
