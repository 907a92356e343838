/// <summary>
/// Stores the tab it was opened on, then shows the menu.
/// </summary>
public class ShopItemMenu : Menu
{
	public ShopTab tab;

	public void Open(ShopTab tab)
	{
		this.tab = tab;
		Show();
	}
}
