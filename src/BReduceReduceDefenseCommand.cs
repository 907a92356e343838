/*
 * Raises the share of defence cuts the unit shrugs off, which BReduceDefenseCommand reads; the
 * skill and skill list are kept but ignored.
 */
using System.Collections.Generic;

public class BReduceReduceDefenseCommand : BBaseCommand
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

	public override void Apply(BUnitModel unit)
	{
		unit.stats.reduceReduceDefensePercent += amount;
	}
}
