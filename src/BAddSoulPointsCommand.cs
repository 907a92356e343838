/// <summary>
/// Adds a fixed amount to the unit's starting soul energy when applied.
/// </summary>
public class BAddSoulPointsCommand : BBaseCommand
{
	public int amount;

	public void Init(int amount)
	{
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.initialSoulEnergy += amount;
	}
}
