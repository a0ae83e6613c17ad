using UnityEngine;

/// <summary>
/// Dummy camera used by NGUI.
/// </summary>

public class NGUICamera : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Guards the aspect division against a zero height.
        if ( Screen.height > 0 )
        {
            float designAspect = 16.0f / 9;
            float deviceAspect = (float)Screen.width / Screen.height;
            if ( deviceAspect > 0 )
            {
                GetComponent<Camera>().backgroundColor = Color.black;
                // Scales the size by design over device aspect. 16:9 gives 1, 4:3 gives 1.778 /
                // 1.333 ≈ 1.33, and 2:1 gives about 0.89.
                GetComponent<Camera>().orthographicSize = designAspect / deviceAspect; }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
