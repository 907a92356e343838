/*
 * Chooses which ad network shows an interstitial or rewarded video: each call asks the connectors
 * in list order and uses the first whose ad is ready. Init and the Add calls fill that list,
 * skipping any name already present.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class AdsHelper : NKDontDestroySingleton<AdsHelper>
{
	// Ad networks in the order they are asked; the web connectors go before the device one.
	private List<string> connectors = new List<string>();

	public void Init()
	{
		if (!connectors.Contains("device"))
		{
			connectors.Add("device");
		}
	}

	public void AddKongConnector()
	{
		AddConnector("kongregate");
	}

	public void AddIronSourceConnector()
	{
		AddConnector("ironsource");
	}

	private void AddConnector(string network)
	{
		if (!connectors.Contains(network))
		{
			// Inserting at the front makes the most recently added connector the first one asked.
			connectors.Insert(0, network);
		}
	}

	public IEnumerator ShowInterstitialIfReady()
	{
		string network = connectors.Find(c => AdNetwork.IsReady(c, "interstitial"));
		if (network != null)
		{
			AdNetwork.Show(network, "interstitial", null);
			yield return null;
		}
	}

	public void ShowRewardedIfReady(Action<bool, string> callback, string placement)
	{
		string network = connectors.Find(c => AdNetwork.IsReady(c, "rewarded"));
		if (network == null)
		{
			callback(false, "No video is available right now. Please try again later.");
			return;
		}
		AdNetwork.Show(network, "rewarded", placement);
		// Success is reported as soon as Show returns, with no message.
		callback(true, null);
	}
}
