using UnityEngine;

public class StartPoint : MonoBehaviour {
	private PlayerControl				_playerControl;


	// Use this for initialization
	private void Start () {
		_playerControl =  SnowboardDefinitions.GetPlayerController();
	}
	
	// Update is called once per frame
	private void Update () {
	}

	private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER)) {
            _playerControl.StartGame();
        }
	}	
}
