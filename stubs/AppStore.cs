// Stand-in for the app store (not a real store): every purchase is answered "not purchased" unless a test's own call
// has approved that product first; the approval is used up by the one purchase it lets through.
using System.Collections.Generic;

public static class AppStore
{
	static readonly HashSet<string> approved = new HashSet<string>();

	public static void ApprovePurchase(string productId)
	{
		approved.Add(productId);
	}

	public static bool Purchase(string productId)
	{
		return approved.Remove(productId);
	}
}
