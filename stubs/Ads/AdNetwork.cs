// Stand-in for the ad networks (the device ad SDK and the Kongregate and IronSource web ads), not a real ad service:
// no ad is ready unless a test's own call makes it so; showing one records it and uses it up.
using System.Collections.Generic;

public static class AdNetwork
{
	// Ready ads as "<network>:<kind>", e.g. "device:rewarded".
	public static HashSet<string> ReadyAds = new HashSet<string>();
	public static List<string> Shown = new List<string>();

	public static bool IsReady(string network, string kind)
	{
		return ReadyAds.Contains(network + ":" + kind);
	}

	public static void Show(string network, string kind, string placement)
	{
		ReadyAds.Remove(network + ":" + kind);
		Shown.Add(network + ":" + kind + ":" + placement);
	}
}
