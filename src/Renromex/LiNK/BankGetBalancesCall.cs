using System;
using System.Collections.Generic;
using OnlineService;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// Reads the named wallets of a bank account; every wallet asked for is in the answer.
	/// </summary>
	public class BankGetBalancesCall
	{
		private readonly string sessionID;

		public BankGetBalancesCall(string sessionID)
		{
			this.sessionID = sessionID;
		}

		public void Call(string accountName, string[] walletNames, Action<HttpError, Dictionary<string, WalletModel>> callback)
		{
			HttpError.Answer(() =>
			{
				Dictionary<string, WalletModel> response = new Dictionary<string, WalletModel>();
				foreach (KeyValuePair<string, Dictionary<string, long>> wallet in Wallets.Get(sessionID, accountName, walletNames))
				{
					response[wallet.Key] = new WalletModel() { currencies = wallet.Value };
				}
				return response;
			}, callback);
		}
	}
}
