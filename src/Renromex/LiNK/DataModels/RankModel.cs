/*
 * A leaderboard place as the score calls return it: rank and total.
 */
namespace Renromex.LiNK.DataModels
{
	public class RankModel
	{
		public int rank;
		public int total;
	}
}
