// Stand-in for the LiNK online service's leaderboards (not the real service): in memory, per board each user's score (a user is an account or an anonymous id such as a guild's) until it expires; "NONE" posts replace the score, "INCREMENT" posts add to it, and ranks are counted from the live scores.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnlineService
{
	public static class Leaderboards
	{
		class Entry
		{
			public int Score;
			public DateTime Expires;
		}

		// board ID -> user ID -> entry
		static readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();

		// Posts for the session's account.
		public static int Set(string sessionID, string boardID, int score, string mode, long expiryMs)
		{
			return SetAnon(sessionID, boardID, OnlineAccounts.LiNKID(sessionID), score, mode, expiryMs);
		}

		// Posts for the user named; every post moves the entry's expiry to expiryMs from now. Gives the stored score.
		public static int SetAnon(string sessionID, string boardID, string userID, int score, string mode, long expiryMs)
		{
			OnlineAccounts.LiNKID(sessionID);
			Dictionary<string, Entry> board = Live(boardID);
			Entry entry;
			if (!board.TryGetValue(userID, out entry))
			{
				entry = new Entry();
			}

			switch (mode)
			{
				case "NONE":
					entry.Score = score;
					break;
				case "INCREMENT":
					entry.Score += score;
					break;
				default:
					throw new Exception("ERR_INVALID_SCORE_MODE");
			}
			entry.Expires = Server.GetTime().AddMilliseconds(expiryMs);
			board[userID] = entry;
			return entry.Score;
		}

		// The scores of the users that are on the board, in the order asked.
		public static int[] GetScores(string sessionID, string boardID, string[] userIDs)
		{
			OnlineAccounts.LiNKID(sessionID);
			Dictionary<string, Entry> board = Live(boardID);
			return userIDs.Where(board.ContainsKey).Select(userID => board[userID].Score).ToArray();
		}

		// For each user on the board: how many scores are higher (0 is the top) and how many scores there are.
		public static (int rank, int total)[] GetRanks(string sessionID, string boardID, string[] userIDs)
		{
			OnlineAccounts.LiNKID(sessionID);
			Dictionary<string, Entry> board = Live(boardID);
			return userIDs.Where(board.ContainsKey).Select(userID => (board.Values.Count(other => other.Score > board[userID].Score), board.Count)).ToArray();
		}

		// The session's account's place; rank -1 when it is not on the board.
		public static (int rank, int total) GetRank(string sessionID, string boardID)
		{
			(int rank, int total)[] ranks = GetRanks(sessionID, boardID, new string[] { OnlineAccounts.LiNKID(sessionID) });
			return ranks.Length == 1 ? ranks[0] : (-1, Live(boardID).Count);
		}

		public static void Clear()
		{
			boards.Clear();
		}

		// The board without its expired entries.
		static Dictionary<string, Entry> Live(string boardID)
		{
			Dictionary<string, Entry> board;
			if (!boards.TryGetValue(boardID, out board))
			{
				board = new Dictionary<string, Entry>();
				boards[boardID] = board;
			}

			DateTime now = Server.GetTime();
			foreach (string userID in board.Keys.Where(userID => board[userID].Expires <= now).ToList())
			{
				board.Remove(userID);
			}
			return board;
		}
	}
}
