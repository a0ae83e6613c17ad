/*
 * Attached to each map piece to hand it back for reuse once the player has passed it. Start caches
 * the player controller and fixes physics and shadows on walkable track pieces. Update compares
 * depth each frame, and after a piece falls far enough behind it is passed to the map creator
 * once; SetAddedForRecycle rearms that handover when the piece is reused.
 */
using UnityEngine;

public class MapAdditionalInfo : MonoBehaviour
{
    private bool _DisposablePart = false;   // 가짜 추가 파츠 
    void Start()
    {
        _PlayerControl = SnowboardDefinitions.GetPlayerController();

        // 밟을 수 있는 Track인 경우 추가생성 태스크를 지정함.
        if (gameObject.CompareTag(SnowboardDefinitions.TAG_TRACK))
        {
            // 얘네는 움직이지 않도록 설정해둠. w_w
            // AddComponent로 추가한 녀석들이라 Inspector에서 보이지는 않음.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Kinematic and gravity-free so track pieces stay put when collided with.
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            gameObject.GetComponent<MeshRenderer>().receiveShadows = true;
        }
    }
    /// <summary>
    /// Walks the whole child hierarchy recursively, applying the current _RendererEnabled value to
    /// every MeshRenderer found.
    /// </summary>
    private void EnableAllRenderers( GameObject obj )
    {
        if ( null == obj ) return; 
        if ( null != obj.GetComponent<MeshRenderer>() )
        {
            obj.GetComponent<MeshRenderer>().enabled = _RendererEnabled;
        }
        if ( obj.transform.childCount > 0 )
        {
            for ( int i = 0; i < obj.transform.childCount; i++ )
            {
                EnableAllRenderers(obj.transform.GetChild(i).gameObject);
            }
        }
    }
    bool _RendererEnabled = true;
    void Update()
    {
        // Positive when the piece is ahead of the player along z; for example, a piece at z 100
        // with the player at z 260 gives -160.
        float distance = transform.position.z - _PlayerControl.transform.position.z;

        // 뒤로 이동하는 놈은 평가하지 않음.
        if (distance < -150.0f && false == _AddedForRecycle && false == _DisposablePart)
        {
            _AddedForRecycle = true;
            SnowboardDefinitions.GetGameWorld().GetStageMaker().GetMapCreator().SetBehindMap(gameObject);
        }
    }
    public UnityEngine.GameObject[] _LightObjects;
    /// <summary>
    /// Clearing this lets a reused piece be handed back again once it falls behind.
    /// </summary>
    public void SetAddedForRecycle(bool val)
    {
        _AddedForRecycle = val;
    }
    public void SetDisposablePart( bool bVal )
    {
        _DisposablePart = bVal; 
    }
    public void ShowLight(bool val)
    {
        for ( int i = 0; i < _LightObjects.Length; i++ )
        {
            _LightObjects[i].SetActive(val);
        }
    }
    
    private PlayerControl _PlayerControl;
    private bool _AddedForRecycle = false;
}
