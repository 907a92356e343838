using System;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class ScoresGetRanksCall
	{
		public void Call(string leaderboardId, string[] userIds, Action<HttpError, RankModel[]> callback)
		{
			throw new NotImplementedException();
		}
	}
}
