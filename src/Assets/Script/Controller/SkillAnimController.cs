using UnityEngine;

public class SkillAnimController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
}
