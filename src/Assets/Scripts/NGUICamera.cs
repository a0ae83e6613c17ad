using UnityEngine;

/// <summary>
/// Dummy camera used by NGUI.
/// </summary>

public class NGUICamera : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if ( Screen.height > 0 )
        {
            float deviceWidthByHeight = 16.0f / 9;
            float deviceWidth = (float)Screen.width / Screen.height;
            if ( deviceWidth > 0 )
            {
                GetComponent<Camera>().backgroundColor = Color.black;
                GetComponent<Camera>().orthographicSize = deviceWidthByHeight / deviceWidth; }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
