using System.Collections.Generic;

public class BIncreaseDefenseCommand : BBaseCommand
{
	public BSkillModel skill;
	public float amount;
	public List<SkillCode> skills;

	public void Init(BSkillModel skill, float amount, List<SkillCode> skills)
	{
		this.skill = skill;
		this.amount = amount;
		this.skills = skills;
	}

	// A percent for listed skills is only kept; with none listed the amount is flat defence.
	public override void Apply(BUnitModel unit)
	{
		if (skills.Count == 0)
		{
			unit.stats.defense += amount;
		}
	}
}
