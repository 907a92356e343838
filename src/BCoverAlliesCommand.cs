/// <summary>
/// Only carries a cover amount; Apply is not overridden, so applying it changes no stats.
/// </summary>
public class BCoverAlliesCommand : BBaseCommand
{
	public float amount;

	public void Init(float amount)
	{
		this.amount = amount;
	}
}
