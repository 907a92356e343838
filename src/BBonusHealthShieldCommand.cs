public class BBonusHealthShieldCommand : BBaseCommand
{
	public int hpAmount;

	public void Init(int amount)
	{
		hpAmount = amount;
	}
}
