public class BReduceDamageReceivedCommand : BBaseCommand
{
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}
}
