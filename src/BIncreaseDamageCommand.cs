/*
 * Raises the unit's damage, as a percent or as a flat value, when no skills are listed. Init
 * leaves applyToSkills null, which counts as none, so a command set up only by Init raises the
 * unit's damage for all skills.
 */
using System.Collections.Generic;

public class BIncreaseDamageCommand : BBaseCommand
{
	public List<SkillCode> applyToSkills;
	public float amount;
	public bool isPercent;

	public void Init(float amount, bool isPercent)
	{
		this.amount = amount;
		this.isPercent = isPercent;
	}

	// With skills listed, only those skills deal more (BUnitModel.FillAllSkills).
	public override void Apply(BUnitModel unit)
	{
		if (applyToSkills == null || applyToSkills.Count == 0)
		{
			if (isPercent)
			{
				unit.stats.increaseDamagePercent += amount;
			}
			else
			{
				unit.stats.increaseDamage += amount;
			}
		}
	}
}
