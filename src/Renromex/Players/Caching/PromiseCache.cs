using System;
using RSG;
using Renromex.Players.LocalStorage;

namespace Renromex.Players.Caching
{
	public class PromiseCache : Cache
	{
		public override IPromise<object> Get(string key, float cacheTimeMinutes, LocalStorageBackedHttpDataLoader loader)
		{
			throw new NotImplementedException();
		}
	}
}
