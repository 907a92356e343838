/// <summary>
/// The "attacksLeft" and "nextAttackTime" currencies inside a UserDataWallet payload.
/// </summary>
public class BossAttackCurrencies<T1, T2>
{
	public T1 attacksLeft;
	public T2 nextAttackTime;

	public BossAttackCurrencies(T1 attacksLeft, T2 nextAttackTime)
	{
		this.attacksLeft = attacksLeft;
		this.nextAttackTime = nextAttackTime;
	}
}
