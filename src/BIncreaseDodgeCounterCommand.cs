/// <summary>
/// Adds amount to the unit's dodge counter bonus; the skill is kept but Apply does not use it.
/// </summary>
public class BIncreaseDodgeCounterCommand : BBaseCommand
{
	public BSkillModel skill;
	public int amount;

	public void Init(BSkillModel skill, int amount)
	{
		this.skill = skill;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.dodgeCounterBonus += amount;
	}
}
