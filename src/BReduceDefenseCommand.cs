/// <summary>
/// Lowers defence by an amount shrunk by the unit's reduction resistance: amount 10 with resistance
/// 0.3 takes 7 off.
/// </summary>
public class BReduceDefenseCommand : BBaseCommand
{
	public BSkillModel skill;
	public float amount;

	public void Init(BSkillModel skill, float amount)
	{
		this.skill = skill;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.defense -= amount * (1 - unit.stats.reduceReduceDefensePercent);
	}
}
