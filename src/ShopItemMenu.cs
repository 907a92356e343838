using System;

public class ShopItemMenu : Menu
{
	public void Open(ShopTab tab)
	{
		throw new NotImplementedException();
	}
}
