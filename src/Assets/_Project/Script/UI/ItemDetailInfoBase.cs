/*
 * Base for item detail views bound to a bag slot. SetData stores the slot and calls OnDataChanged,
 * which shows the children only when the slot holds item data.
 */
using UnityEngine;

public class ItemDetailInfoBase : MonoBehaviour 
{
	public UILabel _Desc;

	private BagItemSlot			_ItemSlot;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnEnable()
	{
		// With no slot yet, the children are hidden and OnEnableImpl runs; once a slot is set,
		// enabling changes nothing.
		if (null == GetSlot())
		{
			ShowChilds(false);
			OnEnableImpl();
		}
	}

	protected virtual void OnEnableImpl()
	{
	}

	protected virtual void OnDataChanged()
	{
		bool ShowData = GetSlot().GetItemData() != null;
		ShowChilds(ShowData);
	}

	protected void ShowChilds(bool val)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(val);
		}
	}

	public void SetData(BagItemSlot slot)
	{
		_ItemSlot = slot;
		OnDataChanged();
	}

	public BagItemSlot GetSlot()
	{
		return _ItemSlot;
	}
}
