/// <summary>
/// Lowers the unit's extra heal, percent or flat as isPercent chooses; nothing clamps the result,
/// so values can go below zero.
/// </summary>
public class BReduceHealEffectCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;

	public void Init(float amount, bool isPercent)
	{
		this.amount = amount;
		this.isPercent = isPercent;
	}

	public override void Apply(BUnitModel unit)
	{
		if (isPercent)
		{
			unit.stats.extraHealPercent -= amount;
		}
		else
		{
			unit.stats.extraHealHP -= amount;
		}
	}
}
