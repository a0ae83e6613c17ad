/* Grade,Name: one row a grade, in EBoardGrade's order */
public class BoardGradeCsv
{
    EBoardGrade _Grade;
    string _GradeName;

    /// <summary>
    /// The first token may be an EBoardGrade name or number. Anything else throws.
    /// </summary>
    public void LoadDataFromLine(string line)
    {
        string[] token = line.Split(',');
        int iToken = 0;
        _Grade = (EBoardGrade)System.Enum.Parse(typeof(EBoardGrade), token[iToken++]);
        _GradeName = token[iToken++];
    }
}
