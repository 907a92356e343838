public class BIncreaseAttackDamageForTargetCommand : BBaseCommand
{
	public BUnitModel owner;
	public float amount;

	public void Init(BUnitModel owner, float amount)
	{
		this.owner = owner;
		this.amount = amount;
	}
}
