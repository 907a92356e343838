/// <summary>
/// Balances payload naming the wallet "UserData" (BossPortal stores attacks left and the next
/// attack time this way, HeroBattleData guild marks); it is sent as its JSON, {"UserData":...}.
/// </summary>
public class UserDataWallet<T>
{
	public T UserData;

	public UserDataWallet(T value)
	{
		UserData = value;
	}
}
