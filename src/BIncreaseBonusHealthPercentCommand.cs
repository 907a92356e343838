/*
 * Only carries a percent and a skill list; without an Apply override it changes no stats.
 */
using System.Collections.Generic;

public class BIncreaseBonusHealthPercentCommand : BBaseCommand
{
	public float percent;
	public List<SkillCode> skills;

	public void Init(float percent, List<SkillCode> skills)
	{
		this.percent = percent;
		this.skills = skills;
	}
}
