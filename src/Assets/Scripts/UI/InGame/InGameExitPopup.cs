using UnityEngine;

public class InGameExitPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Unity calls this on every activation of the popup. It does nothing here.
	/// </summary>
	void OnEnable()
	{
	}
}
