/// <summary>
/// Each apply adds one to the unit's agro count, so repeated applies stack.
/// </summary>
public class BAgroCommand : BBaseCommand
{
	public override void Apply(BUnitModel unit)
	{
		unit.stats.agroCount++;
	}
}
