/*
 * One leaderboard score, as the score get and set calls return it.
 */
namespace Renromex.LiNK.DataModels
{
	public class ScoreModel
	{
		public int score;
	}
}
