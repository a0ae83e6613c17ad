/*
 * Loads a CSV in which each row gives a level and the jump skill types usable at it, then picks
 * one type at random for an exact level. LoadFromFile skips the header and builds one
 * JumpSkillData per row. GetRandomSkill(Lv) finds the row with that level and draws from its list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JumpSkillData
{
    List<EJumpSkillType> _AvailableSpinList = new List<EJumpSkillType>();
    public string _Name{get;set;}
    public int _Level{get;set;}
    
    
    public void LoadDataFromLine(string line)
    {
        string[] token = line.Split(',');
        int iToken = 0;
   
        _Name = token[iToken++];
        _Level = int.Parse(token[iToken++]);
        
        for (int i = iToken; i < token.Length; ++i)
        {
            if (token[i] != string.Empty)
            {
                _AvailableSpinList.Add((EJumpSkillType)int.Parse(token[i]));
            }
        }
    }
    
    public EJumpSkillType GetRandomSkill()
    {
        // Range excludes its upper bound, so each listed entry has equal odds.
        int index = UnityEngine.Random.Range(0, _AvailableSpinList.Count);
        return _AvailableSpinList[index];
    }
}
public class JumpSkillDataSetData {
    
	private List<JumpSkillData> _SpinList = new List<JumpSkillData>();

    private JumpSkillData GetSkillList(int Lv)
    {
        for (int i = 0; i < _SpinList.Count; ++i)
        {
            // The first row with a matching level wins, and later rows with the same level are
            // never reached.
            if (_SpinList[i]._Level == Lv)
            {
                return _SpinList[i];
            }
        }
        return null;
    }

    public EJumpSkillType GetRandomSkill(int Lv)
    {
        // A level with no row makes GetSkillList return null, so this call throws
        // NullReferenceException.
        return GetSkillList(Lv).GetRandomSkill();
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

            if (i != 0)
            {
			    JumpSkillData tmpSpinData = new JumpSkillData();
			    tmpSpinData.LoadDataFromLine(line);
                _SpinList.Add(tmpSpinData);
            }
			++i;
		}
	}

};
