/// <summary>
/// Adds the given number of turns to the unit's damage immunity count.
/// </summary>
public class BImmuneToDamageCommand : BBaseCommand
{
	public int turns;

	public void Init(int turns)
	{
		this.turns = turns;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.immuneToDamageCount += turns;
	}
}
