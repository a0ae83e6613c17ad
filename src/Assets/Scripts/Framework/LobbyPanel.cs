/*
 * Shows or hides the bag object on request; enabling the panel always closes the bag first.
 */
using UnityEngine;

public class LobbyPanel : MonoBehaviour 
{

    public MyBag _Bag;

    void Start () 
    {
        
	}

    private void OnEnable()
    {
        CloseBag();
    }
	
	void Update () 
    {
	
	}

    private void ShowBag(bool val)
    {
        NGUITools.SetActive(_Bag.gameObject, val);
    }

    public void OpenBag()
    {
        ShowBag(true);
    }

    public void CloseBag()
    {
        ShowBag(false);
    }
}
