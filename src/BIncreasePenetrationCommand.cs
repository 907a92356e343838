public class BIncreasePenetrationCommand : BBaseCommand
{
	public DamageType damageType;
	public float amount;

	public void Init(DamageType damageType, float amount)
	{
		this.damageType = damageType;
		this.amount = amount;
	}
}
