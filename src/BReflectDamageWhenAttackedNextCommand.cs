public class BReflectDamageWhenAttackedNextCommand : BBaseCommand
{
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}
}
