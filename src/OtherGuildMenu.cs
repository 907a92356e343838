using TMPro;

public class OtherGuildMenu : Menu
{
	public TextMeshProUGUI lblName;

	// Shows another player's guild.
	public void Open(Guild guild)
	{
		lblName.text = guild.name;
		Show();
	}
}
