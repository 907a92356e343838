public class BReduceHealEffectCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;

	public void Init(float amount, bool isPercent)
	{
		this.amount = amount;
		this.isPercent = isPercent;
	}
}
