/// <summary>
/// Adds one crit immunity count on each apply; repeated applies stack.
/// </summary>
public class BImmuneToCritsCommand : BBaseCommand
{

	public override void Apply(BUnitModel unit)
	{
		unit.stats.immuneToCritsCount++;
	}
}
