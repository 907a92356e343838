/*
 * Base of string-keyed caches of a loader's promise, such as PromiseCache.
 */
using RSG;
using Renromex.Players.LocalStorage;

namespace Renromex.Players.Caching
{
	public abstract class Cache
	{
		public abstract IPromise<object> Get(string key, float cacheTimeMinutes, LocalStorageBackedHttpDataLoader loader);
	}
}
