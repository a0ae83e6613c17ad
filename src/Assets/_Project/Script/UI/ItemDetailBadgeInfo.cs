/*
 * Badge detail view. After the base shows or hides the children depending on whether the slot
 * holds data, it fills the name and description from the badge's csv, or blanks both when there is
 * no item.
 */
using UnityEngine;

public class ItemDetailBadgeInfo : ItemDetailInfoBase 
{
	public UILabel		_Name;

	MyBadgeItemData GetBadgeItemData()
	{
		return (MyBadgeItemData)GetSlot().GetItemData();
	}

	protected override void OnDataChanged()
	{
		base.OnDataChanged();

		if (GetBadgeItemData() != null)
		{
			_Name.text = GetBadgeItemData().GetCsv()._BaseProperties._ItemName;
			_Desc.text = GetBadgeItemData().GetCsv()._BaseProperties._Desc;
		}
		else
		{
			_Name.text = string.Empty;
			_Desc.text = string.Empty;
		}
	}
}
