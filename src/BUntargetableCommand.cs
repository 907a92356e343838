/// <summary>
/// Raises the count that keeps enemies from picking the unit.
/// </summary>
public class BUntargetableCommand : BBaseCommand
{
	public override void Apply(BUnitModel unit)
	{
		unit.stats.untargetableCount++;
	}
}
