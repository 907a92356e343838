using UnityEngine;

public class GuildController : MonoBehaviour
{
	public static GuildSystem guildSystem = new GuildSystem();

	public static GuildController Instance { get; private set; }

	public GuildsMenu guildsMenu;

	private void Awake()
	{
		Instance = this;
	}

	public void OpenMenu(GuildOpenForMenu menu)
	{
		switch (menu)
		{
			case GuildOpenForMenu.Guilds:
				guildsMenu.Open();
				break;
		}
	}
}
