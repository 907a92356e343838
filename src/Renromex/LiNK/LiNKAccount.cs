/*
 * The constructor binds one call object per bank and score operation to the account's session id,
 * so every operation reached through these properties is handed that session. Bank_AddBalances and
 * Bank_SetBalances are the same class, told apart only by the add flag it passes on to
 * Wallets.Set.
 */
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

			Bank_GetBalances = new BankGetBalancesCall(sessionID);
			Bank_AddBalances = new BankSetBalancesCall(sessionID, true);
			Bank_SetBalances = new BankSetBalancesCall(sessionID, false);

			Scores_GetScores = new ScoresGetScoresCall(sessionID);
			Scores_Set = new ScoresSetCall(sessionID);
			Scores_Set_Anon = new ScoresSetAnonCall(sessionID);
			Scores_GetRanks = new ScoresGetRanksCall(sessionID);
			Scores_GetRank = new ScoresGetRankCall(sessionID);
		}

		/// <summary>
		/// Only the constructor sets these, so an account keeps one id, name and session for its
		/// whole life.
		/// </summary>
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
