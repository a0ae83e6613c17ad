/*
 * Plays looping background music through a single AudioSource on a lazily created singleton. Awake
 * caches the AudioSource, and PlayMusic and StopMusic then use that cached source.
 */
using UnityEngine;

/// <summary>
/// Because of this attribute, adding this component also adds an AudioSource, so the GetComponent
/// call in initMusic finds one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    private static GameObject _container;

    private AudioSource _audioSource;

    public static SoundManager GetInstance()
    {
        // The test uses Unity's object null check, so a destroyed instance counts as missing and a
        // new container is made.
        if (!_instance)
        {
            _container = new GameObject();
            _container.name = "SoundManager";
            _instance = _container.AddComponent(typeof(SoundManager)) as SoundManager;
        }

        return _instance;
    }

    void Awake()
    {
        initMusic();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    private void initMusic()
    {
        _audioSource = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// A null clip is logged and ignored. Any other clip replaces the current one and plays looped
    /// at full volume.
    /// </summary>
    public void PlayMusic(AudioClip clip)
    {
        if (!clip)
        {
            Debug.Log("AudioClip is null!");
            return;
        }

        _audioSource.clip = clip;
        _audioSource.loop = true;
        _audioSource.volume = 1.0f;
        _audioSource.Play();
    }

    public void StopMusic()
    {
        _audioSource.Stop();
    }
}
