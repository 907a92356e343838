/// <summary>
/// Sets the unit's dodge counter skill and damage range, replacing any earlier dodge counter
/// instead of stacking with it; BIncreaseDodgeCounterCommand adds to a separate bonus.
/// </summary>
public class BDodgeCounterCommand : BBaseCommand
{
	public BSkillModel skill;
	public int minDamage;
	public int maxDamage;

	public void Init(BSkillModel skill, int minDamage, int maxDamage)
	{
		this.skill = skill;
		this.minDamage = minDamage;
		this.maxDamage = maxDamage;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.dodgeCounterSkill = skill;
		unit.stats.minDodgeCounterDamage = minDamage;
		unit.stats.maxDodgeCounterDamage = maxDamage;
	}
}
