/*
 * Set up by its constructor rather than by an Init method, and with no Apply override, so applying
 * it changes no stats.
 */
using System.Collections.Generic;

public class BInstantlyRemoveActiveSkillCooldownsCommand : BBaseCommand
{
	public BSkillModel skill;
	public float amount;
	public List<SkillCode> skills;

	public BInstantlyRemoveActiveSkillCooldownsCommand(BSkillModel skill, float amount, List<SkillCode> skills)
	{
		this.skill = skill;
		this.amount = amount;
		this.skills = skills;
	}
}
