using System;
using System.Collections.Generic;

public class GuildSystem
{
	public void GetTop100Guilds(Action<List<Guild>> callback)
	{
		throw new NotImplementedException();
	}

	// The only caller passes false as the third argument; its meaning is not known.
	public void ListGuilds(bool forceGet, List<GuildStatus> statuses, bool unknown, Action<List<Guild>> callback)
	{
		throw new NotImplementedException();
	}

	public void SearchGuilds(string filter, Action<List<Guild>> callback)
	{
		throw new NotImplementedException();
	}

	public Guild GetGuildForID(string guildId)
	{
		throw new NotImplementedException();
	}
}
