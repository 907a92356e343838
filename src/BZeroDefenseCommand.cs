public class BZeroDefenseCommand : BBaseCommand
{
	// The command carries no values, so there is nothing to set.
	public void Init()
	{
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.zeroDefenseCount++;
	}
}
