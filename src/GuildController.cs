/*
 * Scene singleton holding the shared GuildSystem and opening guild menus on request; only the
 * Guilds choice opens anything.
 */
using UnityEngine;

public class GuildController : NKSingleton<GuildController>
{
	public static GuildSystem guildSystem = new GuildSystem();

	public GuildsMenu guildsMenu;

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
