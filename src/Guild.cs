/// <summary>
/// A guild as the online service last described it. GuildSystem keeps one object per guild ID.
/// </summary>
public class Guild
{
	// A guild with this many join requests waiting is full: the apply-to-join list leaves it out.
	public static int maxPendingMembers = 10;

	public string guildID;
	public string name;
	public int prestige;
	public GuildStatus status;
	public int numMembers;
	public int numMembersPending;
}
