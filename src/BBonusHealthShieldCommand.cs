/// <summary>
/// Adds hpAmount to the unit's bonus health shield; repeated applies stack.
/// </summary>
public class BBonusHealthShieldCommand : BBaseCommand
{
	public int hpAmount;

	public void Init(int amount)
	{
		hpAmount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.bonusHealthShield += hpAmount;
	}
}
