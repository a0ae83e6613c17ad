/*
 * Parses one CSV row into a skill level and its score, which the two getters return after
 * LoadDataFromLine has run.
 */
using System;

public class SkillScoreByLvCsv
{
	int _SkillLv;
	int _Score;

	public SkillScoreByLvCsv()
	{
    }

	public int GetSkillLv()
	{
		return _SkillLv;
	}

	public int GetScore()
	{
		return _Score;
	}
	
	public void LoadDataFromLine(string line)
	{
		string[] token = line.Split(',');
        int iToken = 0;
		_SkillLv = int.Parse(token[iToken++]);
		_Score = int.Parse(token[iToken++]);
	 }

}
