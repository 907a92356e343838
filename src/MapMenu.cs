using System;

public class MapMenu : Menu
{
	public void Open(int campaignId)
	{
		throw new NotImplementedException();
	}
}
