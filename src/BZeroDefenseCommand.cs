public class BZeroDefenseCommand : BBaseCommand
{
	public void Init()
	{
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.zeroDefenseCount++;
	}
}
