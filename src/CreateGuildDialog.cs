using System;

public class CreateGuildDialog : Menu
{
	public void Open()
	{
		throw new NotImplementedException();
	}
}
