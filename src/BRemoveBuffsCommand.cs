/// <summary>
/// Holds the skill and the SkillSettingType for per-buff damage, both set together by Init.
/// </summary>
public class BRemoveBuffsCommand : BBaseCommand
{
	public BSkillModel skill;
	public SkillSettingType dealDamageForEachBuffRemoved;

	public void Init(BSkillModel skill, SkillSettingType dealDamageForEachBuffRemoved)
	{
		this.skill = skill;
		this.dealDamageForEachBuffRemoved = dealDamageForEachBuffRemoved;
	}
}
