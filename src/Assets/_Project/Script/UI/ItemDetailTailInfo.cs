/*
 * Tail item detail view that fills the name and description from the item's csv, and blanks both
 * when there is no slot or no item.
 */
using UnityEngine;

public class ItemDetailTailInfo : ItemDetailInfoBase 
{
	public UILabel _Name;

	MyTailItemData GetConcreteItemData()
	{
		return (MyTailItemData)GetSlot().GetItemData();
	}

	protected override void OnDataChanged()
	{
		base.OnDataChanged();

		if (null != GetSlot() && null != GetConcreteItemData())
		{
			_Name.text = GetConcreteItemData().GetCsv()._BaseProperties._ItemName;
			_Desc.text = GetConcreteItemData().GetCsv()._BaseProperties._Desc;
		}
		else
		{
			_Name.text = string.Empty;
			_Desc.text = string.Empty;
		}
	}
}
