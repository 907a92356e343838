using System;

public class StoreController
{
	public void TryPurchaseItem(string productId, Action<bool, string> callback)
	{
		throw new NotImplementedException();
	}
}
