/// <summary>
/// Sets, rather than adds, the unit's extra attack damage and the number of attacks it lasts,
/// overwriting any earlier bonus.
/// </summary>
public class BIncreaseAttackDamageForTurnsCommand : BBaseCommand
{
	public int turns;
	public float amount;

	public void Init(int turns, float amount)
	{
		this.turns = turns;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.increasedDamageForAttack = amount;
		unit.stats.increasedDamageAttackCount = turns;
	}
}
