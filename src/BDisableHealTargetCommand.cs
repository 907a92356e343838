/// <summary>
/// Adds one to the unit's heal-disabling count on each apply.
/// </summary>
public class BDisableHealTargetCommand : BBaseCommand
{
	public override void Apply(BUnitModel unit)
	{
		unit.stats.disableHealCount++;
	}
}
