/*
 * Only carries an amount and a skill list; applying it changes no stats.
 */
using System.Collections.Generic;

public class BIncreaseDurationCommand : BBaseCommand
{
	public List<SkillCode> applyToSkills;
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}
}
