/*
 * Each frame reads the active toggle of group 1 and copies its ButtonData tab index into _TabIndex
 * when it differs.
 */
using UnityEngine;

public class LobbyRankList : MonoBehaviour 
{
    private int _TabIndex;

    void Start () 
    {
    }

    void Update () 
    {
        UIToggle activeToggle = UIToggle.GetActiveToggle(1); // 1은 슬롯이 5개 + 스크롤바 0번 레벨이니까 1번이 토글이다.

        if( null != activeToggle )
        {
            if (_TabIndex != activeToggle.GetComponent<ButtonData>()._TabIndex)
            {
                _TabIndex = activeToggle.GetComponent<ButtonData>()._TabIndex;
            }
        }
	}
}
