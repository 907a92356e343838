// Stand-in for the AppsFlyer SDK (not the real SDK): there is no attribution service here; the keys are not used.
public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key)
	{
	}

	public static void setAppID(string appleAppId)
	{
	}
}
