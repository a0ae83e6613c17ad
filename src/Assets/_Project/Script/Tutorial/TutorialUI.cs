/*
 * Holds five tutorial panels and hides all of them on Start through NGUITools.SetActive.
 * ShowTutorial returns false without touching any panel. ShowAndSetDesc activates one panel and
 * passes the text to its TutorialPaper component.
 */
using UnityEngine;

public class TutorialUI : MonoBehaviour 
{
	public enum eTutorialType
	{
		TUTORIAL_GRINDING_AFTER_JUMP,
		TUTORIAL_GRINDING_BEFORE_JUMP,
		TUTORIAL_MANUAL_JUMP,
		TUTORIAL_SKILL,
		TUTORIAL_FEVER,
	};

	public GameObject _TutorialGrinding;
	public GameObject _TutorialDownGrinding;
	public GameObject _TutorialJump;
	public GameObject _TutorialSkill;
	public GameObject _TutorialFever;

	void Start() 
	{
		HideAllTutorial();
	}

	public bool ShowTutorial()
	{
		return false;
	}

	void Update() 
	{
	}

	private void HideAllTutorial()
	{
		NGUITools.SetActive(_TutorialGrinding, false);
		NGUITools.SetActive(_TutorialDownGrinding, false);
		NGUITools.SetActive(_TutorialJump, false);
		NGUITools.SetActive(_TutorialFever, false);
		NGUITools.SetActive(_TutorialSkill, false);
	}

	void ShowAndSetDesc(GameObject tutorialPaper, string text)
	{
		NGUITools.SetActive(tutorialPaper, true);
		// The panel must carry a TutorialPaper component, because the result of GetComponent is
		// used without a check.
		tutorialPaper.GetComponent<TutorialPaper>().SetDesc(text);
	}
}
