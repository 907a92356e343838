using System;

public class GameTipsDialog : Menu
{
	public void Open()
	{
		throw new NotImplementedException();
	}
}
