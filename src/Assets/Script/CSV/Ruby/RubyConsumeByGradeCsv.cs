using System;
using System.Linq;

/* this classs has information about how much ruby will be consumed if skill upgraded from the current Lv */
public class RubyConsumeByGradeCsv
{
	int[] _ConsumeRubyList = new int[6]; /* from 1 to 6 lv will be index 0 to 5, Lv 0 is Null */

    public RubyConsumeByGradeCsv()
    {
    }

	public int GetRubyConsumeByMasterLv(int NextStarNum)
	{
        if (NextStarNum == 0)
        {
            return 0;
        }
        
		return _ConsumeRubyList[NextStarNum - 1];
	}

	public void LoadDataFromLine(string line)
	{
		string[] token = line.Split(',');
        int iToken = 0;
		for (int i = 0; i < _ConsumeRubyList.Length; ++i)
		{
			_ConsumeRubyList[i] = int.Parse(token[iToken++]);
		}
	}

}
