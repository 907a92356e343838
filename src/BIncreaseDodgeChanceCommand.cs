using System.Collections.Generic;

public class BIncreaseDodgeChanceCommand : BBaseCommand
{
	public float amount;
	public List<SkillCode> skills;

	public void Init(float amount, List<SkillCode> skills)
	{
		this.amount = amount;
		this.skills = skills;
	}

	// With skills listed, the bonus is for those skills' dodge effects (BUnitModel.FillAllSkills).
	public override void Apply(BUnitModel unit)
	{
		if (skills.Count == 0)
		{
			unit.stats.dodgeChance += amount;
		}
	}
}
