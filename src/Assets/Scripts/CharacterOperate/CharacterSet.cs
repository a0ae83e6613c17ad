using UnityEngine;

// character prefabs, indexed by character ID (eCharacterType)
public class CharacterSet : MonoBehaviour {
	public GameObject[]		_Characters;

	/// <summary>
	/// An index past the end of _Characters throws.
	/// </summary>
	public GameObject GetCharacter(int index) {
		return _Characters[index];
	}
}
