/*
 * Runs the empty ChangeLanguage on each enable; _Country is not read here.
 */
using UnityEngine;

public class LocalizationData : MonoBehaviour 
{
	public LocalizationCountry _Country;

	void Start()
	{
	}

	void OnEnable()
	{
		ChangeLanguage();
	}

	public void ChangeLanguage()
	{

	}

	void Update()
	{
	}
}
