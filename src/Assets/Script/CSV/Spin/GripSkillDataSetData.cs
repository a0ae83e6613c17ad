/*
 * Loads a CSV of named, levelled rows of jump skill types and draws one type at random from every
 * row at or below a given level. GripSkillSetData.LoadFromFile skips the header line and hands
 * each other line to GripSkillData.LoadDataFromLine. GetRandomSkillUnderLv then pools the types of
 * all qualifying rows and picks one uniformly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* when jumping, this class allows to get possibility of jump skill with random */

public class GripSkillData
{
    List<EJumpSkillType2> _GripList = new List<EJumpSkillType2>();
    public string _Name{get;set;}
    public int _Level{get;set;}
    
    public void LoadDataFromLine(string line)
    {
        string[] token = line.Split(',');
        int iToken = 0;

        _Name = token[iToken++];
        _Level = int.Parse(token[iToken++]);
        
        // Every column after name and level is a skill type id; blank cells, such as those from
        // trailing commas, are skipped.
        for (int i = iToken; i < token.Length; ++i)
        {
            if (token[i] != string.Empty)
            {
                _GripList.Add((EJumpSkillType2)int.Parse(token[i]));
            }
        }
    }
    
    public List<EJumpSkillType2> GetList()
    {
        return _GripList;
    }
}

public class GripSkillSetData {
    
	private List<GripSkillData> _SpinList = new List<GripSkillData>();
    
    private List<EJumpSkillType2> GetAvailableSkillList(int LvUnder)
    {
        List<EJumpSkillType2> AvailableSkillList = new List<EJumpSkillType2>();
        for (int i = 0; i < _SpinList.Count; ++i)
        {
            // A type listed in several qualifying rows is added once per row, so it is more likely
            // to be picked.
            if (_SpinList[i]._Level <= LvUnder)
            {
                _SpinList[i].GetList().ForEach((p) => {AvailableSkillList.Add(p);});
            }
        }  
        return AvailableSkillList;       
    }
    
    public EJumpSkillType2 GetRandomSkillUnderLv(int LvUnder)
    {
        List<EJumpSkillType2> AvailableSkillList = GetAvailableSkillList(LvUnder);
        // The int overload of Random.Range excludes the upper bound, so index stays within
        // 0..Count-1. If no row has a level at or below LvUnder, Count is 0 and indexing the empty
        // list throws ArgumentOutOfRangeException.
        int index = UnityEngine.Random.Range(0, AvailableSkillList.Count);
        return AvailableSkillList[index];
    }

    public void LoadFromFile(string fileName)
	{
        System.IO.TextReader textReader = ItemCsvManager.GetTextReaderToFile(fileName);
        if (textReader == null) 
            return;
        
		string line;
		int i = 0;
		while ((line = textReader.ReadLine()) != null)
		{

            // i counts the lines read, so only the first line, the header, is skipped.
            if (i != 0)
            {
			    GripSkillData tmpSpinData = new GripSkillData();
			    tmpSpinData.LoadDataFromLine(line);
                _SpinList.Add(tmpSpinData);
            }
			++i;
		}
	}

};
