/*
 * Hosts one detail view chosen by item type and passes it a slot on the next Update. SetType
 * destroys any existing view and instantiates the matching prefab under this transform, with local
 * position, rotation and scale reset. SetData only records the slot and raises a flag; the next
 * Update hands the slot to the view's SetData. SetType must have created a view before that Update
 * runs, because OnInfoUpdated calls into it directly.
 */
using System;
using UnityEngine;

public class ItemDetailInfoSlot : MonoBehaviour
{
	public GameObject _RaiderPreb;
	public GameObject _DeckPreb;
	public GameObject _TailPreb;
	public GameObject _BadgePreb;
	
	public enum EDetailInfoType
	{
		RAIDER,
		DECK,
		TAIL,
		BADGE,
	}

	private ItemDetailInfoBase	_Instance;
	private bool				_NeedToUpdate;
	private BagItemSlot			_ItemSlot;

	void Start()
	{
	}

	void Update()
	{
		if (_NeedToUpdate)
		{
			_NeedToUpdate = false;
			OnInfoUpdated();
		}
	}

	public void SetType(EDetailInfoType Type)
	{
		GameObject ObjectToBeCreated = null;

		switch (Type)
		{
			case EDetailInfoType.BADGE:
				ObjectToBeCreated = _BadgePreb;
				break;
			case EDetailInfoType.DECK:
				ObjectToBeCreated = _DeckPreb;
				break;
			case EDetailInfoType.RAIDER:
				ObjectToBeCreated = _RaiderPreb;
				break;
			case EDetailInfoType.TAIL:
				ObjectToBeCreated = _TailPreb;
				break;
		}

		if (null != _Instance)
		{
			DestroyObject(_Instance.gameObject);
			_Instance = null;
		}

		if (null != ObjectToBeCreated)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(ObjectToBeCreated);
			// Resetting the local transform after parenting places the view exactly on this object
			// at unit scale.
			obj.transform.parent = this.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			_Instance = obj.GetComponent<ItemDetailInfoBase>();
		}
	}

	public void SetData(BagItemSlot slot)
	{
		_ItemSlot = slot;
		_NeedToUpdate = true;
	}

	protected void OnInfoUpdated()
	{
		_Instance.SetData(_ItemSlot);
	}
}
