using UnityEngine;

public class CommandButton : MonoBehaviour
{
	public ECommandKeyType		_KeyType;
	private CommandController	_Controller;

	public void SetController(CommandController Controller)
	{
		_Controller = Controller;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public void ClickEvent()
	{
		_Controller.OnPushKey(_KeyType);
	}
}
