using System;
using System.Collections;

public class AdsHelper : NKDontDestroySingleton<AdsHelper>
{
	public void Init()
	{
		throw new NotImplementedException();
	}

	public void AddKongConnector()
	{
		throw new NotImplementedException();
	}

	public void AddIronSourceConnector()
	{
		throw new NotImplementedException();
	}

	public IEnumerator ShowInterstitialIfReady()
	{
		throw new NotImplementedException();
	}

	public void ShowRewardedIfReady(Action<bool, string> callback, string placement)
	{
		throw new NotImplementedException();
	}
}
