/// <summary>
/// Holds one level row: column 0 is the displayed level and column 1 the needed exp. GetLv returns
/// that level minus one as a zero-based value. Columns 2 and 3 are parsed, then dropped.
/// </summary>
public class UserCsvDataLv
{
    private int _Lv;
    
    private int _NeedExp;

    public int GetLvForDisplay()
    {
        return _Lv;
    }
    
    public int GetLv()
    {
        return _Lv - 1;
    }
    
    public int GetNeedExp()
    {
        return _NeedExp;
    }
    
    public void LoadDataFromLine(string line)
    {
        string[] token = line.Split(',');
        int iToken = 0;
        _Lv = int.Parse(token[iToken++]);
        _NeedExp = int.Parse(token[iToken++]);
        int boardIndex  = int.Parse(token[iToken++]);
        float magnification  = float.Parse(token[iToken++]);
    }
}
