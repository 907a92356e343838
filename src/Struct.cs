/// <summary>
/// The "attacksLeft" and "nextAttackTime" currencies inside a StructWrapper wallet payload.
/// </summary>
public class Struct<T1, T2>
{
	public T1 attacksLeft;
	public T2 nextAttackTime;

	public Struct(T1 item1, T2 item2)
	{
		attacksLeft = item1;
		nextAttackTime = item2;
	}
}
