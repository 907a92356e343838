#pragma warning disable CS8981 // the lower-case name is the one src uses
/// <summary>
/// Balances payload naming the wallet "UserData" (HeroBattleData stores guild marks this way);
/// it is sent as its JSON, {"UserData":...}.
/// </summary>
public class kj<T>
{
	public T UserData;

	public kj(T value)
	{
		UserData = value;
	}
}
