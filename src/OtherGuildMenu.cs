using System;

public class OtherGuildMenu : Menu
{
	public TMPro.TextMeshProUGUI lblName;

	// Shows another player's guild.
	public void Open(Guild guild)
	{
		lblName.text = guild.name;
		Show();
	}
}
