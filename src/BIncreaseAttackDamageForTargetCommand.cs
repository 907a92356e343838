/// <summary>
/// Makes the unit take more damage from one attacker: amount is added to any value already kept for
/// that owner, starting from 0.
/// </summary>
public class BIncreaseAttackDamageForTargetCommand : BBaseCommand
{
	public BUnitModel owner;
	public float amount;

	public void Init(BUnitModel owner, float amount)
	{
		this.owner = owner;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		float current;
		unit.stats.increasedDamageFromAttacker.TryGetValue(owner, out current);
		unit.stats.increasedDamageFromAttacker[owner] = current + amount;
	}
}
