using UnityEngine;

public class EndReadyPoint : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER))
        {
            SnowboardDefinitions.GetPlayerController().PreparingToStop();
		}
	}	
}
