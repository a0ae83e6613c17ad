using UnityEngine;

public class EndPoint : MonoBehaviour {
	private PlayerControl _PlayerController;
	// Use this for initialization
	private void Start () {
		_PlayerController = SnowboardDefinitions.GetPlayerController();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER))
        {
            _PlayerController.SetPassedEndLine(true);
        }
	}
}
