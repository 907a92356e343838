public class BDefyDeathCommand : BBaseCommand
{
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}
}
