/*
 * Holds a text label and three finger pointers, _Finger1 for right, _Finger2 for left and _Finger3
 * for jump, which are all hidden at Start and then switched one by one.
 */
using UnityEngine;

public class InGameSpeechBubble : MonoBehaviour {

	public UILabel _Label;

	public GameObject _Finger1;
	public GameObject _Finger2;
	public GameObject _Finger3;
	// Use this for initialization
	void Start () {
		ShowRightFinger(false);
		ShowLeftFinger(false);
		ShowJumpFinger(false);
	}

	public void ShowRightFinger(bool val)
	{
		NGUITools.SetActive(_Finger1, val);
	}
	
	public void ShowLeftFinger(bool isShow)
	{
		NGUITools.SetActive(_Finger2, isShow);
	}
	
	public void ShowJumpFinger(bool val)
	{
		NGUITools.SetActive(_Finger3, val);
	}
	
	public void SetText(string text)
	{
		_Label.text = text;
	}
}
