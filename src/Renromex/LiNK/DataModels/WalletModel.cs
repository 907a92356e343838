/*
 * One bank wallet: a balance per currency name, empty until filled.
 */
using System.Collections.Generic;

namespace Renromex.LiNK.DataModels
{
	public class WalletModel
	{
		public Dictionary<string, long> currencies = new Dictionary<string, long>();
	}
}
