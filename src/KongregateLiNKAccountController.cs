/// <summary>
/// Kongregate's sign-in hook for a guest playing as the local player: start-up runs again, now
/// with the Kongregate token, and the profile service gives the local player the account.
/// </summary>
public class KongregateLiNKAccountController
{
	public static void LoginHandler()
	{
		NKSingleton<Main>.Instance.ResetAndLoadTitleScreen();
	}
}
