/// <summary>
/// The guild creation dialog; Open only shows it and sets nothing up.
/// </summary>
public class CreateGuildDialog : Menu
{
	public void Open()
	{
		Show();
	}
}
