using System;
using System.Collections.Generic;
using RSG;
using Renromex.Players.LocalStorage;

namespace Renromex.Players.Caching
{
	/// <summary>
	/// Keeps each key's promise for the given minutes, so every caller in that time shares one load;
	/// a failed load is forgotten at once, so the next call tries again.
	/// </summary>
	public class PromiseCache : Cache
	{
		private Dictionary<string, (IPromise<object> promise, DateTime expires)> entries = new Dictionary<string, (IPromise<object> promise, DateTime expires)>();

		public override IPromise<object> Get(string key, float cacheTimeMinutes, LocalStorageBackedHttpDataLoader loader)
		{
			if (entries.TryGetValue(key, out var entry) && entry.expires > DateTime.UtcNow)
			{
				return entry.promise;
			}
			IPromise<object> promise = loader.Load();
			entries[key] = (promise, DateTime.UtcNow.AddMinutes(cacheTimeMinutes));
			promise.Then(bytes => { }, reason =>
			{
				if (entries.TryGetValue(key, out var failed) && failed.promise == promise)
				{
					entries.Remove(key);
				}
			});
			return promise;
		}
	}
}
