using System.Collections.Generic;

public class BReduceSkillCooldownsCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;
	public List<SkillCode> skills;

	public void Init(float amount, bool isPercent, List<SkillCode> skills)
	{
		this.amount = amount;
		this.isPercent = isPercent;
		this.skills = skills;
	}

	// A percent for all skills makes the unit's cooldowns faster; one for listed skills, or a number
	// of turns, is only kept for the battle to use.
	public override void Apply(BUnitModel unit)
	{
		if (isPercent && skills.Count == 0)
		{
			unit.stats.fasterCooldowns += amount;
		}
	}
}
