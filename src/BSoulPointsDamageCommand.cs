/// <summary>
/// Carries only the skill it comes from, which Init sets.
/// </summary>
public class BSoulPointsDamageCommand : BBaseCommand
{
	public BSkillModel skill;

	public void Init(BSkillModel skill)
	{
		this.skill = skill;
	}
}
