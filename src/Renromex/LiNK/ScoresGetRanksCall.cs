using System;
using System.Linq;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// The places of the users (accounts or anonymous ids) that are on a leaderboard; users with no
	/// score are left out.
	/// </summary>
	public class ScoresGetRanksCall
	{
		private readonly string sessionID;

		public ScoresGetRanksCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string leaderboardId, string[] userIds, Action<HttpError, RankModel[]> callback)
		{
			HttpError.Answer(() => Leaderboards.GetRanks(sessionID, leaderboardId, userIds).Select(place => new RankModel() { rank = place.rank, total = place.total }).ToArray(), callback);
		}
	}
}
