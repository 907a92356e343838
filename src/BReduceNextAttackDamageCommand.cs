/// <summary>
/// Has no Init, so set the field directly before Apply adds it to the unit.
/// </summary>
public class BReduceNextAttackDamageCommand : BBaseCommand
{
	public float reduceNextAttackDamagePercent;

	public override void Apply(BUnitModel unit)
	{
		unit.stats.reduceNextAttackDamagePercent += reduceNextAttackDamagePercent;
	}
}
