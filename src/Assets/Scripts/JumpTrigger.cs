/*
 * Trigger inside a jump trigger set that tells the player controller which side it belongs to on
 * entry and resets its grinding state on exit.
 */
using UnityEngine;

public class JumpTrigger : MonoBehaviour {
	private PlayerControl				_PlayerController;
	private JumpTriggerSet              _JumpTriggerSet;

	// Use this for initialization
	private void Start () {
		_PlayerController = SnowboardDefinitions.GetPlayerController();
        // Requires the parent object to carry the JumpTriggerSet holding the side.
        _JumpTriggerSet = transform.parent.gameObject.GetComponent<JumpTriggerSet>();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}

	private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER)) {
            _PlayerController.SetSide(_JumpTriggerSet._Side);
		}
	}
	
	private void OnTriggerStay(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER)
            && _PlayerController.IsLanded())
        {
		}
	}
	
	private void OnTriggerExit(Collider collider) {
		if( collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER) ){
            _PlayerController.ResetGrindingDone();
		}
	}
	
	/// <summary>
	/// Keeps the trigger's x and y and takes only the given z, so it slides along with the
	/// character.
	/// </summary>
	public void UpdateCharacterPosition(Vector3 vPos) {
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, vPos.z);	
	}	
}
