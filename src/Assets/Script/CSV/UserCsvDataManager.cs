/*
 * Reads two CSV tables out of Unity Resources text assets and serves rows from them. Init loads
 * the play-times table, then the level table; each loader decodes the asset as UTF-8, skips the
 * first line as a header and parses every later line into one row object. The getters return rows
 * by position, the last row, or the first row whose needed exp reaches a given value. Init needs
 * to run before any getter, because the lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public class UserCsvDataManager
{
	List<UserCsvData> _UserCsvDataPlayTimes = new List<UserCsvData>();
    List<UserCsvDataLv> _UserCsvDataLv = new List<UserCsvDataLv>();
    
    private TextReader GetTextReaderToFile(string path)
	{
        // This decodes the asset's bytes as UTF-8 and wraps the text in a StringReader, so each
        // ReadLine returns one CSV row.
        return new StringReader(Encoding.UTF8.GetString((UnityEngine.Resources.Load(path) as UnityEngine.TextAsset).bytes));
	}
    public void Init()
    {
        LoadUserCsvDataByPlayTimes();
        LoadUserCsvDataByLv();
    }
    private void LoadUserCsvDataByPlayTimes()
    {
        TextReader textReader = GetTextReaderToFile("Data/UserStatusDataPlayTimes");
        if (textReader == null) return;
        
		string line;
		int i = 0;
		while ((line = textReader.ReadLine()) != null)
		{

            if (i != 0)
            {
			    UserCsvData tmpUserCsv = new UserCsvData();
			    tmpUserCsv.LoadDataFromLine(line);
                _UserCsvDataPlayTimes.Add(tmpUserCsv);
            }
			++i;
		}
    }
    private void LoadUserCsvDataByLv()
    {
        TextReader textReader = GetTextReaderToFile("Data/UserStatusDataLv");
        if (textReader == null) return;
        
		string line;
		int i = 0;
		while ((line = textReader.ReadLine()) != null)
		{

            if (i != 0)
            {
			    UserCsvDataLv tmpUserCsvDataLv = new UserCsvDataLv();
			    tmpUserCsvDataLv.LoadDataFromLine(line);
                _UserCsvDataLv.Add(tmpUserCsvDataLv);
            }
			++i;
		}
    }
    public UserCsvData GetUserCsvDataPlayTimes()
    {
        // Only the first data row is used. An empty table throws ArgumentOutOfRangeException.
        return _UserCsvDataPlayTimes[0];
    }
    public UserCsvDataLv GetUserCsvDataLv(int Lv)
    {
        // Negative levels fall back to row 0, and levels past the end give null. For example, with
        // 5 rows, -2 returns row 0 and 5 returns null.
        if (Lv < 0) Lv = 0;
        if (Lv < _UserCsvDataLv.Count)
        {
            return _UserCsvDataLv[Lv];
        }
        return null;
    }
    
    public UserCsvDataLv GetLastUserCsvDataLv()
    {
        return _UserCsvDataLv[_UserCsvDataLv.Count-1];
    }

    /// <summary>
    /// This scans in file order and returns the first row whose NeedExp is at least Exp, so the
    /// rows need ascending NeedExp. For example, with needs of 10, 30 and 60, an Exp of 25 returns
    /// the 30 row, and an Exp of 70 returns null.
    /// </summary>
    public UserCsvDataLv GetUserCsvWithExp(int Exp)
    {
        for (int i = 0; i < _UserCsvDataLv.Count; ++i)
        {
            if (_UserCsvDataLv[i].GetNeedExp() >= Exp)
            {
                return _UserCsvDataLv[i];
            }
        }
        return null;
    }
}
