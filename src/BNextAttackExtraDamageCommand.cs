/// <summary>
/// Sets the unit's next-attack extra damage and its percent flag, overwriting any earlier value
/// rather than adding to it.
/// </summary>
public class BNextAttackExtraDamageCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;

	public void Init(float amount, bool isPercent)
	{
		this.amount = amount;
		this.isPercent = isPercent;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.nextAttackExtraDamage = amount;
		unit.stats.nextAttackExtraDamageIsPercent = isPercent;
	}
}
