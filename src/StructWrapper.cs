/// <summary>
/// Balances payload naming the wallet "UserData" (BossPortal stores attacks left and the next
/// attack time this way); it is sent as its JSON, {"UserData":...}.
/// </summary>
public class StructWrapper<T>
{
	public T UserData;

	public StructWrapper(T value)
	{
		UserData = value;
	}
}
