using System;

public class ConfirmDialog : Menu
{
	public event Action OkClickedEvent;
	public event Action YesClickedEvent;
	public event Action NoClickedEvent;

	public void ShowOk(string message)
	{
		throw new NotImplementedException();
	}

	public void ShowYesNo(string message)
	{
		throw new NotImplementedException();
	}
}
