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
}
