using UnityEngine;

public class GradeIconPack : MonoBehaviour 
{
	public UISprite[]		_Icons;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void HideAll()
	{
		for (int i = 0; i < _Icons.Length; i++)
		{
			NGUITools.SetActive(_Icons[i].gameObject, false);
		}
	}

	public void ShowGrade(EBoardGrade Grade)
	{
		HideAll();
		// A grade past the end of the icon array shows no icon; for example, grade 3 with 3 icons
		// hides all of them.
		if (Grade < (EBoardGrade)_Icons.Length)
		{
			NGUITools.SetActive(_Icons[(int)Grade].gameObject, true);
		}
	}
}
