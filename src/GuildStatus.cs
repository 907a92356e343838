/// <summary>
/// Guild states; GuildSystem parses the service's status text into these by name.
/// </summary>
public enum GuildStatus
{
	OpenToJoin,
	ApplyToJoin,
	Deleted,
	Disabled,
}
