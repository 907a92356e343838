using System;
using System.Collections.Generic;
using OnlineService;
using UnityEngine;

/// <summary>
/// Asks the online service for guilds. Each guild ID always gives the same Guild object, refreshed by
/// every answer, so a listed guild can be compared with the player's own by reference.
/// </summary>
public class GuildSystem
{
	Dictionary<string, Guild> guilds = new Dictionary<string, Guild>();
	Dictionary<string, List<Guild>> lastLists = new Dictionary<string, List<Guild>>();

	public void GetTop100Guilds(Action<List<Guild>> callback)
	{
		Answer(() => Guilds.Top(100), callback);
	}

	// GuildsMenu passes false for shouldGet while its last sync of that list is under a minute old: the
	// last answer for these statuses is given again. The meaning of the third argument (always false) is
	// not known; it is not used.
	public void ListGuilds(bool shouldGet, List<GuildStatus> statuses, bool unknown, Action<List<Guild>> callback)
	{
		string key = string.Join(",", statuses);
		if (!shouldGet && lastLists.ContainsKey(key))
		{
			callback(lastLists[key]);
			return;
		}

		Answer(() => Guilds.List(statuses.ConvertAll(status => status.ToString())), delegate (List<Guild> list)
		{
			if (list != null)
			{
				lastLists[key] = list;
			}
			callback(list);
		});
	}

	public void SearchGuilds(string filter, Action<List<Guild>> callback)
	{
		Answer(() => Guilds.Search(filter), callback);
	}

	// Only guilds already received are known; null for any other ID.
	public Guild GetGuildForID(string guildId)
	{
		Guild guild = null;
		if (guildId != null)
		{
			guilds.TryGetValue(guildId, out guild);
		}
		return guild;
	}

	// A failed call answers null.
	void Answer(Func<List<Guilds.Record>> call, Action<List<Guild>> callback)
	{
		List<Guilds.Record> records;
		try
		{
			records = call();
		}
		catch (Exception e)
		{
			Debug.LogWarning("Guilds not received: " + e.Message);
			callback(null);
			return;
		}

		callback(records.ConvertAll(Refresh));
	}

	Guild Refresh(Guilds.Record record)
	{
		Guild guild;
		if (!guilds.TryGetValue(record.ID, out guild))
		{
			guild = new Guild();
			guild.guildID = record.ID;
			guilds[record.ID] = guild;
		}
		guild.name = record.Name;
		guild.status = (GuildStatus)Enum.Parse(typeof(GuildStatus), record.Status);
		guild.prestige = record.Prestige;
		guild.numMembers = record.Members;
		guild.numMembersPending = record.MembersPending;
		return guild;
	}
}
