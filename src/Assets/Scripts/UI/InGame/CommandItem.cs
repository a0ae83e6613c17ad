/*
 * Shows one key icon out of the first four child sprites, picked by casting the key type to an
 * index, so the child sprite order must match the enum order.
 */
using UnityEngine;

public class CommandItem : MonoBehaviour {

	UISprite[] _Sprites;
	// Use this for initialization
	void Start () {
		ValidateUI();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void ValidateUI()
	{
		if (_Sprites == null) {
			_Sprites = GetComponentsInChildren<UISprite>();
		}
	}

	public void SetType(ECommandKeyType KeyType, int depth)
	{
		// SetType can run on a freshly activated pooled item before its Start, so the sprites are
		// cached here too.
		ValidateUI();
		ShowAll(false);
		SetDepthAll(depth);
		NGUITools.SetActive(_Sprites[(int)KeyType].gameObject, true);
	}

	// 사실 테이블로 관리하여 바꿔도 되는 노가다 구간이죠..
	public void ShowAll(bool Val)
	{
		NGUITools.SetActive(_Sprites[0].gameObject, Val);
		NGUITools.SetActive(_Sprites[1].gameObject, Val);
		NGUITools.SetActive(_Sprites[2].gameObject, Val);
		NGUITools.SetActive(_Sprites[3].gameObject, Val);
	}

	public void SetDepthAll(int depth)
	{
		_Sprites[0].depth = depth;
		_Sprites[1].depth = depth;
		_Sprites[2].depth = depth;
		_Sprites[3].depth = depth;
	}

	public void PlayEffect()
	{

	}
}
