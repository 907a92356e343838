// Stand-in for the online service's guild store (not the real service): in memory, the guilds and each player's member record, answering lists by status, the top guilds by prestige and name searches from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnlineService
{
	public static class Guilds
	{
		// A guild as the service answers it; prestige and member counts come from the member records.
		public class Record
		{
			public string ID;
			public string Name;
			public string Status;
			public int Prestige;
			public int Members;
			public int MembersPending;
		}

		public class Member
		{
			public string LiNKID;
			public string Name;
			public int Level;
			public int Prestige;
			public string GuildID;
			public bool Pending;
		}

		// When set, every call fails with this error code, as while the service is down.
		public static string Error;

		static readonly List<Record> guilds = new List<Record>();
		static readonly Dictionary<string, Member> members = new Dictionary<string, Member>();

		public static string Create(string name, string status)
		{
			Check();
			Record guild = new Record { ID = Guid.NewGuid().ToString("N"), Name = name, Status = status };
			guilds.Add(guild);
			return guild.ID;
		}

		public static void SetStatus(string guildID, string status)
		{
			Check();
			guilds.Find(guild => guild.ID == guildID).Status = status;
		}

		// Replaces the player's member record; its guild ID moves the player to that guild, or out of any with null.
		public static void SaveMember(Member member)
		{
			Check();
			members[member.LiNKID] = member;
		}

		public static List<Record> List(IEnumerable<string> statuses)
		{
			Check();
			return guilds.Where(guild => statuses.Contains(guild.Status)).Select(Answer).ToList();
		}

		public static List<Record> Top(int count)
		{
			Check();
			return guilds.Select(Answer).OrderByDescending(guild => guild.Prestige).Take(count).ToList();
		}

		// Lucene-style filter: "name:word" terms joined by spaces, any of which may match (OR); a trailing '~'
		// makes the term fuzzy, matching a word of the name within two edits. Best matches first.
		public static List<Record> Search(string filter)
		{
			Check();
			List<(string word, int edits)> terms = new List<(string word, int edits)>();
			foreach (string term in filter.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!term.StartsWith("name:"))
				{
					throw new Exception("ERR_INVALID_FILTER: " + term);
				}
				terms.Add((term.Substring(5).TrimEnd('~').ToLowerInvariant(), term.EndsWith("~") ? 2 : 0));
			}

			return guilds.Select(guild => (guild, hits: terms.Count(term => term.word.Length > 0
					&& guild.Name.ToLowerInvariant().Split(' ').Any(word => Distance(word, term.word) <= term.edits))))
				.Where(match => match.hits > 0).OrderByDescending(match => match.hits).Select(match => Answer(match.guild)).ToList();
		}

		public static void Clear()
		{
			guilds.Clear();
			members.Clear();
		}

		static Record Answer(Record guild)
		{
			List<Member> inGuild = members.Values.Where(member => member.GuildID == guild.ID).ToList();
			return new Record
			{
				ID = guild.ID,
				Name = guild.Name,
				Status = guild.Status,
				Prestige = inGuild.Where(member => !member.Pending).Sum(member => member.Prestige),
				Members = inGuild.Count(member => !member.Pending),
				MembersPending = inGuild.Count(member => member.Pending)
			};
		}

		// Levenshtein distance: the fewest single-letter insertions, deletions and changes from a to b.
		static int Distance(string a, string b)
		{
			int[] row = Enumerable.Range(0, b.Length + 1).ToArray();
			for (int i = 1; i <= a.Length; i++)
			{
				int diagonal = row[0];
				row[0] = i;
				for (int j = 1; j <= b.Length; j++)
				{
					int above = row[j];
					row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
					diagonal = above;
				}
			}
			return row[b.Length];
		}

		static void Check()
		{
			if (Error != null)
			{
				throw new Exception(Error);
			}
		}
	}
}
