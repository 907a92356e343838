/// <summary>
/// Adds amount to the unit's damage reduction percent; repeated applies stack additively.
/// </summary>
public class BReduceDamageCommand : BBaseCommand
{
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.reduceDamagePercent += amount;
	}
}
