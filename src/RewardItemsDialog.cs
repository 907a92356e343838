using System;

public class RewardItemsDialog : Menu
{
	public void Open(LootSet lootSet, string title)
	{
		throw new NotImplementedException();
	}
}
