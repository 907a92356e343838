// Stand-in for the LiNK online service's bank (not the real service): in memory, per bank account name its wallets, each a set of named currency balances; a set replaces the balances sent, an add adds to them, and a read answers what was stored.
using System.Collections.Generic;

namespace OnlineService
{
	public static class Wallets
	{
		// account name -> wallet name -> currency -> balance
		static readonly Dictionary<string, Dictionary<string, Dictionary<string, long>>> accounts = new Dictionary<string, Dictionary<string, Dictionary<string, long>>>();

		// Each wallet asked for, with no balances when nothing was stored in it.
		public static Dictionary<string, Dictionary<string, long>> Get(string sessionID, string accountName, string[] walletNames)
		{
			OnlineAccounts.LiNKID(sessionID);
			Dictionary<string, Dictionary<string, long>> answer = new Dictionary<string, Dictionary<string, long>>();
			foreach (string walletName in walletNames)
			{
				answer[walletName] = new Dictionary<string, long>(Wallet(accountName, walletName));
			}
			return answer;
		}

		// balances: wallet name -> currency -> the new balance, or the change when add is true. Other currencies stay.
		public static void Set(string sessionID, string accountName, Dictionary<string, Dictionary<string, long>> balances, bool add)
		{
			OnlineAccounts.LiNKID(sessionID);
			foreach (KeyValuePair<string, Dictionary<string, long>> sent in balances)
			{
				Dictionary<string, long> wallet = Wallet(accountName, sent.Key);
				foreach (KeyValuePair<string, long> currency in sent.Value)
				{
					long balance;
					wallet.TryGetValue(currency.Key, out balance);
					wallet[currency.Key] = add ? balance + currency.Value : currency.Value;
				}
			}
		}

		public static void Clear()
		{
			accounts.Clear();
		}

		static Dictionary<string, long> Wallet(string accountName, string walletName)
		{
			Dictionary<string, Dictionary<string, long>> wallets;
			if (!accounts.TryGetValue(accountName, out wallets))
			{
				wallets = new Dictionary<string, Dictionary<string, long>>();
				accounts[accountName] = wallets;
			}

			Dictionary<string, long> wallet;
			if (!wallets.TryGetValue(walletName, out wallet))
			{
				wallet = new Dictionary<string, long>();
				wallets[walletName] = wallet;
			}
			return wallet;
		}
	}
}
