using UnityEngine;

public class CommandConfirmButton : MonoBehaviour
{
	private PlayerControl _PlayerController;

	public void SetController(CommandController Controller)
	{
		
	}

	// Use this for initialization
	void Start()
	{
		_PlayerController = SnowboardDefinitions.GetPlayerController();
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public void OnClickEvent()
	{
		_PlayerController.InputJumpJudge();
	}
}
