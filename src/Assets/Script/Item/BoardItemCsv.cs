/// <summary>
/// Parses the board-specific columns of an item table row into BoardProperties: the grade name, the
/// bonus score rate and the resource index, read in that order from iStartPoint. It then attaches
/// the board's command list, looked up by the row's item ID.
/// </summary>
public class BoardProperties
{
    public EBoardGrade _BoardGrade;
    public float BonusScoreRate;
    public int ResourceIndex;
    public CommandListData _CommandListData;
}

public class BoardItemCsv : ItemCsvBase
{
    public BoardProperties _BoardProperties = new BoardProperties();

	protected override void LoadSubPropertiesFromLine(int iStartPoint, string[] token)
    {
        _BoardProperties._BoardGrade        = (EBoardGrade)System.Enum.Parse(typeof(EBoardGrade), token[iStartPoint++]);
        _BoardProperties.BonusScoreRate     = float.Parse(token[iStartPoint++]);
        _BoardProperties.ResourceIndex      = int.Parse(token[iStartPoint++]);
        // ItemCsvManager.Init loads the command lists first
        _BoardProperties._CommandListData   = DataManager.GetInstance().GetCsvManager().FindBoardCommandList(_BaseProperties._ItemID);
    }
}
