/// <summary>
/// Parses a character item's two extra CSV columns after the base ones; bool.Parse and int.Parse
/// throw on malformed text.
/// </summary>
public class CharacterProperties
{
    public bool _ForSale;
    public int _DefaultLv;
}

public class CharacterItemCsv : ItemCsvBase
{
    public CharacterProperties _CharacterProperties = new CharacterProperties();

	protected override void LoadSubPropertiesFromLine(int iStartPoint, string[] token)
    {
        _CharacterProperties._ForSale      = bool.Parse(token[iStartPoint++]);
        _CharacterProperties._DefaultLv    = int.Parse(token[iStartPoint++]);
    }
}
