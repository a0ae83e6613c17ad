using UnityEngine;

public class JumpTriggerSet : MonoBehaviour {
	/// <summary>
	/// Side shared by the child triggers and passed to the player.
	/// </summary>
	public eSide						_Side;

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
}
