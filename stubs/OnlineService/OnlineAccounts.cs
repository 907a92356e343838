// Stand-in for the LiNK online account service (not the real service): in memory, one account per provider user with a LiNK ID it keeps, a session per sign-in, and each account's uploaded save.
using System;
using System.Collections.Generic;

namespace OnlineService
{
	public static class OnlineAccounts
	{
		public class Account
		{
			public string LiNKID;
			public string DisplayName;
			public List<string> Providers = new List<string>();
			public string Save;
		}

		// When set, every call fails with this error code, e.g. "ERR_API_IS_NOT_AVAILABLE" while the service is down.
		public static string Error;

		// provider + ":" + user id -> LiNK ID
		static readonly Dictionary<string, string> linkIDs = new Dictionary<string, string>();
		static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		// session ID -> LiNK ID
		static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

		// The first sign-in of a provider's user makes the account; every sign-in opens a new session.
		public static Account SignIn(string provider, string userID, string displayName, out string sessionID)
		{
			Check();
			if (string.IsNullOrEmpty(userID))
			{
				throw new Exception("ERR_INVALID_TOKEN");
			}

			string key = provider + ":" + userID;
			if (!linkIDs.TryGetValue(key, out string linkID))
			{
				linkID = Guid.NewGuid().ToString("N");
				linkIDs[key] = linkID;
				accounts[linkID] = new Account { LiNKID = linkID, DisplayName = displayName };
				accounts[linkID].Providers.Add(provider);
			}

			sessionID = Guid.NewGuid().ToString("N");
			sessions[sessionID] = linkID;
			return accounts[linkID];
		}

		public static void Upload(string sessionID, string save)
		{
			Find(sessionID).Save = save;
		}

		// The account's last upload, or null when it has none.
		public static string Download(string sessionID)
		{
			return Find(sessionID).Save;
		}

		// The LiNK ID of the session's account; other parts of the service are reached with the session this way.
		public static string LiNKID(string sessionID)
		{
			return Find(sessionID).LiNKID;
		}

		static Account Find(string sessionID)
		{
			Check();
			if (sessionID == null || !sessions.TryGetValue(sessionID, out string linkID))
			{
				throw new Exception("ERR_INVALID_SESSION");
			}
			return accounts[linkID];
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
