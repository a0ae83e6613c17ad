/*
 * Play stores the first local position as home, activates the object at home plus _MoveOffset, and
 * Update eases it back home. AutoHide arms a single countdown, and the object is deactivated when
 * the countdown passes zero. A negative timer means no hide is pending.
 */
using UnityEngine;

// shows its object sliding in by _MoveOffset; AutoHide hides it after _HideDelay
public class MovementEffector : MonoBehaviour {
	public Vector3 _MoveOffset = new Vector3(0f, -30f, 0f);
	public float _MoveTime = 0.3f;
	public float _HideDelay = 1f;

	bool _Inited = false;
	Vector3 _Position;
	float _Elapsed;
	float _HideTimer = -1f;

	public void Play() {
		if (!_Inited) {
			_Position = transform.localPosition;
			_Inited = true;
		}
		NGUITools.SetActive(gameObject, true);
		transform.localPosition = _Position + _MoveOffset;
		_Elapsed = 0f;
		_HideTimer = -1f;
	}

	public void AutoHide() {
		if (gameObject.activeSelf && _HideTimer < 0f) {
			_HideTimer = _HideDelay;
		}
	}

	void Update () {
		if (_Inited) {
			_Elapsed += Time.deltaTime;
			// Lerp clamps t to 1, so the object rests at home after _MoveTime. For example, at
			// 0.15 s of 0.3 s it is halfway.
			transform.localPosition = Vector3.Lerp(_Position + _MoveOffset, _Position, _Elapsed / _MoveTime);
		}

		if (0f <= _HideTimer) {
			_HideTimer -= Time.deltaTime;
			if (_HideTimer < 0f) {
				NGUITools.SetActive(gameObject, false);
			}
		}
	}
}
