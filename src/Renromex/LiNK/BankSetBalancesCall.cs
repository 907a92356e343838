using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using OnlineService;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	/// <summary>
	/// Sets (or, for Bank_AddBalances, adds to) the balances of a bank account. The payload's JSON
	/// names the wallets and their currencies, e.g. {"UserData":{"guildMarks":5}}.
	/// </summary>
	public class BankSetBalancesCall
	{
		private readonly string sessionID;
		private readonly bool add;

		public BankSetBalancesCall(string sessionID, bool add)
		{
			this.sessionID = sessionID;
			this.add = add;
		}

		// balances is a UserDataWallet of GuildMarksCurrencies or of BossAttackCurrencies.
		public void Call(string accountName, object balances, Action<HttpError, bool> callback)
		{
			HttpError.Answer(() =>
			{
				Wallets.Set(sessionID, accountName, JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, long>>>(JsonConvert.SerializeObject(balances)), add);
				return true;
			}, callback);
		}
	}
}
