using UnityEngine;

public class CameraTarget : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	private void StartAnimation(string eventName)
	{
		
	}
}
