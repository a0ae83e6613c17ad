/*
 * Each frame moves this object to the player's z and to 3.3 units above the track found by a
 * downward raycast.
 */
using UnityEngine;

public class JumpTriggerCenter : MonoBehaviour {
	private PlayerControl				_PC;
	
	// Use this for initialization
	private void Start () {
		_PC = SnowboardDefinitions.GetPlayerController();
	}
	
	// Update is called once per frame
	private void Update () {
		transform.position = new Vector3(transform.position.x, GetTrackHeight() + 3.3f, _PC.transform.position.z);		
	}
	
	private float GetTrackHeight()
	{
		RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, 100f);
		for (int i = 0; i < hits.Length; ++i)
		{
			if (hits[i].collider && hits[i].collider.CompareTag(SnowboardDefinitions.TAG_TRACK))
			{
				return hits[i].transform.position.y;
			}
		}

		// With no track within 100 units below, the height falls back to 0, placing the object at
		// y 3.3.
		return 0f;
	}
	
}
