using UnityEngine;

public class PlaySoundWhenEnabled : MonoBehaviour
{
    public AudioClip _Audio;

    // Use this for initialization
    void Start()
    {
    }
    
    void OnEnable()
    {
        NGUITools.PlaySound(_Audio);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
