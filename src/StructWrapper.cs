/// <summary>
/// Wallet payload wrapper around one value (BossPortal stores attacks left and the next attack
/// time this way).
/// </summary>
public class StructWrapper<T>
{
	public T value;

	public StructWrapper(T value)
	{
		this.value = value;
	}
}
