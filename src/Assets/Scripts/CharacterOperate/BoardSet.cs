using UnityEngine;

// board prefabs, indexed by the board table's ResourceIndex
public class BoardSet : MonoBehaviour {
	public GameObject[]		_Boards;

	/// <summary>
	/// An index past the end of _Boards throws.
	/// </summary>
	public GameObject GetBoard(int index) {
		return _Boards[index];
	}
}
