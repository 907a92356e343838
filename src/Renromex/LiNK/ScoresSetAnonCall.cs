using System;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// Posts a score for another id than the account's, such as a guild's. Mode "NONE" replaces the
	/// score, "INCREMENT" adds to it; the answer holds the stored score. The meta is not kept, since
	/// no answer gives it back.
	/// </summary>
	public class ScoresSetAnonCall
	{
		private readonly string sessionID;

		public ScoresSetAnonCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string leaderboardId, string userId, int score, string meta, string mode, long expiryMs, Action<HttpError, ScoreModel> callback)
		{
			HttpError.Answer(() => new ScoreModel() { score = Leaderboards.SetAnon(sessionID, leaderboardId, userId, score, mode, expiryMs) }, callback);
		}
	}
}
