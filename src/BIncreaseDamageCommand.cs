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
}
