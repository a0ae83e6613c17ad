/// <summary>
/// Item rows are parsed from one comma-separated line: four shared columns in order, then the
/// subclass's columns from the next index.
/// </summary>
public class BaseProperties
{
    public int _ItemID;
    public string _ItemName;
    public string _IconName;
    public string _Desc;
}

/* ID,Name,Icon,Desc, then the sub class's columns */
public abstract class ItemCsvBase
{
    public BaseProperties _BaseProperties = new BaseProperties();

    public void LoadPropertiesFromLine(string line)
    {
        // Fields may not contain commas: Split honours no quotes, so a comma would shift every
        // later column.
        string[] token = line.Split(',');
        int iToken = 0;
        _BaseProperties._ItemID     = int.Parse(token[iToken++]);
        _BaseProperties._ItemName   = token[iToken++];
        _BaseProperties._IconName   = token[iToken++];
        _BaseProperties._Desc       = token[iToken++];
        LoadSubPropertiesFromLine(iToken, token);
    }

    protected abstract void LoadSubPropertiesFromLine(int iStartPoint, string[] token);
}
