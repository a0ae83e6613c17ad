/*
 * Each frame the camera eases toward a destination and turns toward the player's look target, with
 * factors scaled by deltaTime. In game mode the destination is the camera target plus an offset
 * that AddOffset adds to and Update decays back to zero. Otherwise it is the position given to
 * SetCameraPosLerp. Field of view eases toward the value set by SetTargetFov, and
 * ReturnToDefaultFov restores the one read in Start.
 */
using UnityEngine;

// the main camera: follows the rider's CameraTarget (or a set position) and looks at its CameraLookTarget
public class FallowCamera : MonoBehaviour
{
	public bool		_CamGameMode = true;

	float			_DefaultFov;
	float			_TargetFov;
	float			_FovSpeed = 1f;
	float			_Velocity = 1f;
	float			_DirVelocity = 1f;
	Vector3			_Offset = Vector3.zero;
	Vector3			_LerpPosition;
	Camera			_Camera;

	void Start()
	{
		_Camera = GetComponent<Camera>();
		_DefaultFov = _Camera.fieldOfView;
		_TargetFov = _DefaultFov;
		_LerpPosition = transform.position;
	}

	void Update()
	{
		PlayerControl pc = SnowboardDefinitions.GetPlayerController();
		if (null == pc || null == pc.GetCameraTarget())
		{
			return;
		}

		float deltaTime = Time.deltaTime;
		Vector3 destination = _CamGameMode ? pc.GetCameraTarget().transform.position + _Offset : _LerpPosition;
		// The camera closes a fixed share of the remaining gap each frame. For example, with
		// deltaTime 0.02 and _Velocity 1 it moves 2% of the way.
		transform.position = Vector3.Lerp(transform.position, destination, deltaTime * _Velocity);

		Vector3 lookDir = pc.GetCameraLookTarget().transform.position - transform.position;
		// LookRotation of a zero vector has no direction, so the rotation is kept while the camera
		// sits on its look target.
		if (Vector3.zero != lookDir)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookDir), deltaTime * _DirVelocity);
		}

		_Offset = Vector3.Lerp(_Offset, Vector3.zero, deltaTime);
		_Camera.fieldOfView = Mathf.Lerp(_Camera.fieldOfView, _TargetFov, deltaTime * _FovSpeed);
	}

	public void SetTargetFov(float fov, float speed)
	{
		_TargetFov = fov;
		_FovSpeed = speed;
	}

	public void ReturnToDefaultFov()
	{
		_TargetFov = _DefaultFov;
	}

	// a position to move to while not in game mode
	public void SetCameraPosLerp(Vector3 position, bool immediately)
	{
		_LerpPosition = position;
		if (immediately)
		{
			transform.position = position;
		}
	}

	public void SetCameraVelocity(float velocity)
	{
		_Velocity = velocity;
	}

	public void SetCameraDirVelocity(float velocity)
	{
		_DirVelocity = velocity;
	}

	public void AddOffset(Vector3 offset)
	{
		_Offset += offset;
	}
}
