namespace Renromex.LiNK
{
	/// <summary>
	/// A signed-in LiNK account: its ID and name, and the session that calls to the online service
	/// are made with.
	/// </summary>
	public class LiNKAccount
	{
		public LiNKAccount(string id, string displayName, string sessionID)
		{
			ID = id;
			DisplayName = displayName;
			SessionID = sessionID;
		}

		public string ID { get; private set; }
		public string DisplayName { get; private set; }
		public string SessionID { get; private set; }

		public BankGetBalancesCall Bank_GetBalances { get; private set; }
		public BankSetBalancesCall Bank_AddBalances { get; private set; }
		public BankSetBalancesCall Bank_SetBalances { get; private set; }

		public ScoresGetScoresCall Scores_GetScores { get; private set; }
		public ScoresSetCall Scores_Set { get; private set; }
		public ScoresSetAnonCall Scores_Set_Anon { get; private set; }
		public ScoresGetRanksCall Scores_GetRanks { get; private set; }
		public ScoresGetRankCall Scores_GetRank { get; private set; }
	}
}
