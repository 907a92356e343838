/// <summary>
/// Adds one stun immunity count on each apply; repeated applies stack.
/// </summary>
public class BImmuneToStunnedCommand : BBaseCommand
{

	public override void Apply(BUnitModel unit)
	{
		unit.stats.immuneToStunnedCount++;
	}
}
