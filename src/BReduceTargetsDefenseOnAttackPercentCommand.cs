/// <summary>
/// Adds percent to the unit's reduce-targets-defence-on-attack stat; repeated applies stack
/// additively.
/// </summary>
public class BReduceTargetsDefenseOnAttackPercentCommand : BBaseCommand
{
	public float percent;

	public void Init(float percent)
	{
		this.percent = percent;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.reduceTargetsDefenceOnAttackPercent += percent;
	}
}
