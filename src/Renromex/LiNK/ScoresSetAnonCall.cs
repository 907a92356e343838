using System;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class ScoresSetAnonCall
	{
		public void Call(string leaderboardId, string userId, int score, string meta, string mode, long expiryMs, Action<HttpError, ScoreModel> callback)
		{
			throw new NotImplementedException();
		}
	}
}
