public class Guild
{
	// The limit is game data that the scripts do not give.
	public static int maxPendingMembers;

	public int prestige;
	public GuildStatus status;
	public int numMembersPending;
}
