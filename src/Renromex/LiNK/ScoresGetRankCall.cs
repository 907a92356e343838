using System;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class ScoresGetRankCall
	{
		public void Call(string leaderboardId, Action<HttpError, RankModel> callback)
		{
			throw new NotImplementedException();
		}
	}
}
