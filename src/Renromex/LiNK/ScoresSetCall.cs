using System;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// Posts the account's own score. Mode "NONE" replaces the score, "INCREMENT" adds to it; the
	/// answer holds the stored score. The meta is not kept, since no answer gives it back.
	/// </summary>
	public class ScoresSetCall
	{
		private readonly string sessionID;

		public ScoresSetCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string leaderboardId, int score, string meta, string mode, long expiryMs, Action<HttpError, ScoreModel> callback)
		{
			HttpError.Answer(() => new ScoreModel() { score = Leaderboards.Set(sessionID, leaderboardId, score, mode, expiryMs) }, callback);
		}
	}
}
