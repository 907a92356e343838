using System;

/// <summary>
/// Buys app-store products for the game and reports whether the store charged for it.
/// </summary>
public class StoreController
{
	public void TryPurchaseItem(string productId, Action<bool, string> callback)
	{
		if (AppStore.Purchase(productId))
		{
			callback(true, null);
		}
		else
		{
			callback(false, "Not purchased: " + productId);
		}
	}
}
