using UnityEngine;

public class MainAudioListener : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        AudioListener.volume = 1.0f;
    }


    // Update is called once per frame
    void Update()
    {

    }
}
