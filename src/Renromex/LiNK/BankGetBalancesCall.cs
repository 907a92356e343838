using System;
using System.Collections.Generic;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class BankGetBalancesCall
	{
		public void Call(string accountName, string[] walletNames, Action<HttpError, Dictionary<string, WalletModel>> callback)
		{
			throw new NotImplementedException();
		}
	}
}
