/*
 * Board detail view that redraws when slot data changes and holds a board. It shows the grade
 * icon, the name, a master icon when the board is mastered, and two bonus percentages. One
 * percentage is looked up by the board's grade and the other is read from the board's csv.
 */
using UnityEngine;

public class ItemDetailDeckInfo : ItemDetailInfoBase 
{
	public GradeIconPack		_GradeIconPack;
	public UISprite				MasterIcon;
	public UILabel				_DeckName;
	public UILabel				GradeScoreBonusLabel;
	public UILabel				BoardScoreBonusLabel;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	protected override void OnDataChanged()
	{
		base.OnDataChanged();
		if (GetBoardData() != null)
		{
			UpdateBoardInfo();
		}
	}

	private SnowboardItemData GetBoardData()
	{
		return (SnowboardItemData)GetSlot().GetItemData();
	}

	private void UpdateBoardInfo()
	{
		_GradeIconPack.ShowGrade(GetBoardData().GetCsv()._BoardProperties._BoardGrade);
		_DeckName.text = GetBoardData().GetCsv()._BaseProperties._ItemName;

		NGUITools.SetActive(MasterIcon.gameObject, GetBoardData().IsMaster);

		UpdateSubInfo();
	}

	/// <summary>
	/// Redraws this view, then asks the slot to refresh its own data.
	/// </summary>
	private void RefreshMasterInfo()
	{
		UpdateBoardInfo();
		GetSlot().RefreshData();
	}

	private void UpdateSubInfo()
	{
		// Both bonus labels are optional; a null label is skipped.
		if (null != GradeScoreBonusLabel)
		{
			float ScoreBonus = DataManager.GetInstance().GetBonusScoreRateByBoardGrade(GetBoardData().GetCsv()._BoardProperties._BoardGrade);
			// The rate is scaled by 100 and truncated, e.g. 0.157 gives 15 and the label reads "15
			// %".
			int intScoreBonus = (int)(ScoreBonus * 100);
			GradeScoreBonusLabel.text = intScoreBonus.ToString() + " %";
		}

		if (null != BoardScoreBonusLabel)
		{
			float ScoreBonus = GetBoardData().GetCsv()._BoardProperties.BonusScoreRate;
			int intScoreBonus = (int)(ScoreBonus * 100);
			BoardScoreBonusLabel.text = intScoreBonus.ToString() + " %";
		}
	}
}
