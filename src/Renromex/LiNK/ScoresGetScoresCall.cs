using System;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class ScoresGetScoresCall
	{
		public void Call(string leaderboardId, string[] userIds, Action<HttpError, ScoreModel[]> callback)
		{
			throw new NotImplementedException();
		}
	}
}
