/// <summary>
/// Holds and parses a badge item's one extra CSV column, the SKU name, read after the base columns.
/// </summary>
public class BadgeProperties
{
    public string _SkuName;
}

public class BadgeItemCsv : ItemCsvBase
{
    public BadgeProperties _BadgeProperties = new BadgeProperties();

	protected override void LoadSubPropertiesFromLine(int iStartPoint, string[] token)
    {
        _BadgeProperties._SkuName = token[iStartPoint++];
    }
}
