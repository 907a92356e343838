/// <summary>
/// Adds one to the unit's soul-skill disable count on each apply.
/// </summary>
public class BDisableSoulSkillCommand : BBaseCommand
{
	public override void Apply(BUnitModel unit)
	{
		unit.stats.disableSoulSkillCount++;
	}
}
