using System.Collections.Generic;

/* a board's commands: each CommandSet keeps only its skill level (the number of keys to play) */
public class CommandListData
{
    List<CommandSet> _AllComboList = new List<CommandSet>();

    public void CreateCommandSet(int skillLevel)
    {
        CommandSet commandSet = new CommandSet();
        commandSet.SetSkillLevel(skillLevel);
        _AllComboList.Add(commandSet);
    }

    /// <summary>
    /// A Fisher–Yates shuffle in place. Range(0, i + 1) gives 0 to i, so every order is equally
    /// likely. Every holder of this board's data sees the new order.
    /// </summary>
    public void Shuffle()
    {
        for (int i = _AllComboList.Count - 1; i > 0; --i)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            CommandSet temp = _AllComboList[i];
            _AllComboList[i] = _AllComboList[j];
            _AllComboList[j] = temp;
        }
    }

    public List<CommandSet> GetAllComboList()
    {
        return _AllComboList;
    }
}
