using System;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class ScoresSetCall
	{
		public void Call(string leaderboardId, int score, string meta, string mode, long expiryMs, Action<HttpError, ScoreModel> callback)
		{
			throw new NotImplementedException();
		}
	}
}
