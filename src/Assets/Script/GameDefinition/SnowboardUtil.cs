/*
 * Static helpers for characters and effects: icon textures from Resources, depth-first transform
 * searches for the character-mesh tag or a named bone, attaching effect copies and badges, and
 * placing a world point in UI camera space.
 */
using UnityEngine;

public class SnowboardUtil
{
	public static string ICON_PATH = "Icon/";

	public static Texture LoadBoardItemTexture(string iconName)
	{
		return Resources.Load<Texture>(ICON_PATH + iconName);
	}

	/// <summary>
	/// The search is pre-order and depth-first: a node is tested before its children, and the first
	/// match in child order wins. It gives null when no node has the tag.
	/// </summary>
	public static GameObject FindCharacterMesh(Transform current)
	{
		if (current.gameObject.CompareTag(SnowboardDefinitions.TAG_CHARACTER_MESH))
		{
			return current.gameObject;
		}

		for (int i = 0; i < current.childCount; ++i)
		{
			GameObject found = FindCharacterMesh(current.GetChild(i));
			if (null != found)
			{
				return found;
			}
		}
		return null;
	}

	public static Transform SearchHierarchyForBone(Transform current, string name)
	{
		if (current.name == name)
		{
			return current;
		}

		for (int i = 0; i < current.childCount; ++i)
		{
			Transform found = SearchHierarchyForBone(current.GetChild(i), name);
			if (null != found)
			{
				return found;
			}
		}
		return null;
	}

	public static EffectObjectBase CreateEffectAndAttachToHand(Transform character, string handName, EffectObjectBase effect)
	{
		if (null == effect)
		{
			return null;
		}

		Transform hand = SearchHierarchyForBone(character, handName);
		GameObject effectObject = (GameObject)GameObject.Instantiate(effect.gameObject);
		EffectObjectBase newEffect = effectObject.GetComponent<EffectObjectBase>();
		// With no bone of that name, the copy goes on the character root. The zero local position
		// and rotation then set it at that parent's origin.
		newEffect.transform.parent = (null != hand) ? hand : character;
		newEffect.transform.localPosition = Vector3.zero;
		newEffect.transform.localRotation = Quaternion.identity;
		return newEffect;
	}

	public static void AddBadgeToCharacter(int badgeID, GameObject character)
	{
		GameObject badge = SnowboardDefinitions.GetBadgePackage().GetBadgeSet(badgeID).GetBadge1Instance();
		if (null != badge)
		{
			badge.transform.parent = character.transform;
			badge.transform.localPosition = Vector3.zero;
		}
	}

	// a world point as the main camera sees it, in the NGUI camera's world space
	public static Vector3 GetScreenPosFromNGUICamera(Camera uiCamera, Vector3 worldPos)
	{
		Vector3 viewPos = Camera.main.WorldToViewportPoint(worldPos);
		// Example: a point at the centre of the main camera's view, viewport (0.5, 0.5), maps to
		// the centre of the UI camera's view.
		Vector3 uiPos = uiCamera.ViewportToWorldPoint(viewPos);
		uiPos.z = 0f;
		return uiPos;
	}
}
