/*
 * Character detail view that fills the name and description after the base shows or hides the
 * children, and clears both labels when the slot holds no character.
 */
using UnityEngine;

public class ItemDetailRaiderInfo : ItemDetailInfoBase
{
	public UITexture		_IconTexture;
	public UILabel			_Name;

	protected override void OnDataChanged()
	{
		base.OnDataChanged();
		if (GetCharacterData() != null)
		{
			_Desc.text = GetCharacterData().GetCsvData()._BaseProperties._Desc;
			_Name.text = GetCharacterData()._Name;
		}
		else
		{
			_Name.text = string.Empty;
			_Desc.text = string.Empty;
		}
	}
	 
	private CharacterItemData GetCharacterData()
	{
		return (CharacterItemData)GetSlot().GetItemData();
	}
}
