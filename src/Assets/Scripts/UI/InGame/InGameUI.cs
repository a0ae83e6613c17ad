/*
 * Gives access to the InGameMenuPanel found among its children and forwards tutorial speech bubble
 * calls to _SpeechBubble. The bubble starts hidden, and ShowSpeechBubble activates it before
 * setting its text.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {

	InGameMenuPanel _inGamePanel;
	public InGameSpeechBubble _SpeechBubble;
	// Use this for initialization
	void Start () {
		_inGamePanel = GetComponentInChildren<InGameMenuPanel>();
		HideSpeechBubble();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public InGameMenuPanel GetInGameMenuPanel()
	{
		return _inGamePanel;
	}

	public void SetTutorialMode(bool val)
	{
		// Tutorial mode hides the child named WindowPanel, and leaving tutorial mode shows it
		// again.
		NGUITools.SetActive(transform.FindChild("WindowPanel").gameObject, !val);
	}

	public void HideHUD(bool val)
	{
		// Passing true hides the panel's Menu child; passing false shows it.
		NGUITools.SetActive(_inGamePanel.transform.FindChild("Menu").gameObject, !val);
	}

	public void ShowSpeechBubble(string text)
	{
		NGUITools.SetActive(_SpeechBubble.gameObject, true);
		_SpeechBubble.SetText(text);
	}

	public void ShowRightFinger(bool val)
	{
		_SpeechBubble.ShowRightFinger(val);
	}

	public void ShowLeftFinger(bool isShow)
	{
		_SpeechBubble.ShowLeftFinger(isShow);
	}
	
	public void ShowJumpFinger(bool val)
	{
		_SpeechBubble.ShowJumpFinger(val);
	}

	public void HideSpeechBubble()
	{
		NGUITools.SetActive(_SpeechBubble.gameObject, false);
	}
}
