/*
 * Writes text into the label under the SpeechBubble child, finding that label on first use and
 * caching it.
 */
using UnityEngine;

public class TutorialPaper : MonoBehaviour
{
	UILabel _DescLabel;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void Validate()
	{
		if(null == _DescLabel)
		{
			_DescLabel = transform.FindChild("SpeechBubble").GetComponentInChildren<UILabel>();
		}
	}

	public void SetDesc(string text)
	{
		Validate();
		_DescLabel.text = text;
	}
}
