/// <summary>
/// A serializable pair holding one EJumpSkillType and one EJumpSkillType2.
/// </summary>
[System.Serializable]
public class SkillSet
{
	public EJumpSkillType _Skill1;
	public EJumpSkillType2 _Skill2;
}
