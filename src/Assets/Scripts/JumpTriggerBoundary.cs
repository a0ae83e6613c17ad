/*
 * Boundary trigger of a jump set that reports contact to the player controller and records whether
 * it was grinded. Entry clears the flag and registers this boundary. Exit sets the flag only when
 * the controller still names this boundary as its current contact, so a boundary replaced by a
 * later one stays unmarked.
 */
using UnityEngine;

public class JumpTriggerBoundary : MonoBehaviour {
	private PlayerControl				_PlayerController;
	private JumpTriggerSet				_JumpTriggerSet;

	public eJumpLevel					_Level;
    private bool _Grinded = false;



	// Use this for initialization
	private void Start () {
		_PlayerController = SnowboardDefinitions.GetPlayerController();
		_JumpTriggerSet = transform.parent.gameObject.GetComponent<JumpTriggerSet>();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}

	private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER)) {
            _Grinded = false;
            _PlayerController.ContactWithJumpBoundary(this);
		}
	}

    public void Grinded() {
        _Grinded = true;
    }

    public bool IsGrinded() {
        return _Grinded;
    }

    public eJumpLevel GetLevel() {
        return _Level;
    }

    /// <summary>
    /// Side comes from the parent JumpTriggerSet.
    /// </summary>
    public eSide GetSide() {
        return _JumpTriggerSet._Side;
    }

	private void OnTriggerExit(Collider collider) {
		if( collider.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER) ){
            if (_PlayerController.GetContactingJumpBoundary() == this) {
                Grinded();
            }
		}
	}
}
