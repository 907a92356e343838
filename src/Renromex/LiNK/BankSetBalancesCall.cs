using System;
using Renromex.LiNK.Errors;

namespace Renromex.LiNK
{
	public class BankSetBalancesCall
	{
		// balances is a kj<kv<int>> or a StructWrapper<Struct<int, long>> payload.
		public void Call(string accountName, object balances, Action<HttpError, bool> callback)
		{
			throw new NotImplementedException();
		}
	}
}
