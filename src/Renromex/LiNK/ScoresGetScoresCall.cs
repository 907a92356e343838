using System;
using System.Linq;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// The scores of the users that are on a leaderboard; users with no score are left out.
	/// </summary>
	public class ScoresGetScoresCall
	{
		private readonly string sessionID;

		public ScoresGetScoresCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string leaderboardId, string[] userIds, Action<HttpError, ScoreModel[]> callback)
		{
			HttpError.Answer(() => Leaderboards.GetScores(sessionID, leaderboardId, userIds).Select(score => new ScoreModel() { score = score }).ToArray(), callback);
		}
	}
}
