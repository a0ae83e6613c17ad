/// <summary>
/// Parses one user CSV row. The first column must still parse as an int, and the second becomes the
/// play coupon count that GetPlayCouponNum returns.
/// </summary>
public class UserCsvData
{
    private int _PlayCouponNum;
    
    public int GetPlayCouponNum()
    {
        return _PlayCouponNum;
    }
   
    public void LoadDataFromLine(string line)
    {
        string[] token = line.Split(',');
        int iToken = 0;
        int playTimes = int.Parse(token[iToken++]);
        _PlayCouponNum  = int.Parse(token[iToken++]);
    }
    
}
