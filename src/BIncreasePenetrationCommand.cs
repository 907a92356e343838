/// <summary>
/// Adds amount to the unit's penetration for one damage type; AllResistances adds it to every type.
/// </summary>
public class BIncreasePenetrationCommand : BBaseCommand
{
	public DamageType damageType;
	public float amount;

	public void Init(DamageType damageType, float amount)
	{
		this.damageType = damageType;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.penetration.Add(damageType, amount);
	}
}
