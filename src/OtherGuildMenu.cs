using System;

public class OtherGuildMenu : Menu
{
	public void Open(Guild guild)
	{
		throw new NotImplementedException();
	}
}
