/// <summary>
/// Keeps a tail item's SKU name and cash columns as raw strings. TailItemCsv fills them from the
/// two tokens that start at the index its ItemCsvBase parser passes in.
/// </summary>
public class TailProperties
{
    public string _SkuName;
    public string _Cash;
}

/* this class has every item informations */
public class TailItemCsv : ItemCsvBase
{
    public TailProperties _TailProperties = new TailProperties();

    public TailItemCsv()
    {
    }

	protected override void LoadSubPropertiesFromLine(int iStartPoint, string[] token)
    {
        _TailProperties._SkuName        = token[iStartPoint++];
        _TailProperties._Cash        = token[iStartPoint++];
    }
}
