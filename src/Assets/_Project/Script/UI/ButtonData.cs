/*
 * Holds an inspector-set tab index and value for a button; its lifecycle hooks and ShowBackGround
 * do nothing.
 */
using UnityEngine;

[AddComponentMenu("GameContents/ButtonData")]
public class ButtonData : MonoBehaviour
{
	public int			_TabIndex;
	public string		_Value;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnDisable()
	{
	}

	void OnEnable()
	{
	}

	public void ShowBackGround(bool val)
	{
	}
}
