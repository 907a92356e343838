/// <summary>
/// Has no Init, so the field is set directly and then added to the unit's stat.
/// </summary>
public class BNextTurnIncreasesDodgeChanceCommand : BBaseCommand
{
	public float nextTurnIncreasesDodgeChance;

	public override void Apply(BUnitModel unit)
	{
		unit.stats.nextTurnIncreasesDodgeChance += nextTurnIncreasesDodgeChance;
	}
}
