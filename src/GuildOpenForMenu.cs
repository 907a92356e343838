/// <summary>
/// Menus GuildController.OpenMenu can open; Guilds is the only one.
/// </summary>
public enum GuildOpenForMenu
{
	Guilds,
}
