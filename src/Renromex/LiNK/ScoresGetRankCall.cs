using System;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// The account's own place on a leaderboard: rank from 0 at the top, -1 when it has no score.
	/// </summary>
	public class ScoresGetRankCall
	{
		private readonly string sessionID;

		public ScoresGetRankCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string leaderboardId, Action<HttpError, RankModel> callback)
		{
			HttpError.Answer(() =>
			{
				(int rank, int total) place = Leaderboards.GetRank(sessionID, leaderboardId);
				return new RankModel() { rank = place.rank, total = place.total };
			}, callback);
		}
	}
}
