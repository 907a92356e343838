// Stand-in for RSG C-Sharp-Promise's Promise (not the real library): a value-less promise, built on Promise<object>, with
// the same synchronous settling.
using System;

namespace RSG
{
	public class Promise : IPromise
	{
		private readonly Promise<object> inner = new Promise<object>();

		public Promise()
		{
		}

		public Promise(Action<Action, Action<Exception>> resolver)
		{
			try
			{
				resolver(Resolve, Reject);
			}
			catch (Exception ex)
			{
				Reject(ex);
			}
		}

		public static IPromise Resolved()
		{
			Promise promise = new Promise();
			promise.Resolve();
			return promise;
		}

		public void Resolve()
		{
			inner.Resolve(null);
		}

		public void Reject(Exception ex)
		{
			inner.Reject(ex);
		}

		public IPromise Then(Action onResolved)
		{
			return inner.Then(v => onResolved());
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<ConvertedT> onResolved)
		{
			return inner.Then(v => onResolved());
		}

		// The returned promise follows the promise that onResolved returns.
		public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved)
		{
			Promise<ConvertedT> result = new Promise<ConvertedT>();
			inner.OnSettled(v =>
			{
				try
				{
					onResolved().Then(result.Resolve, result.Reject);
				}
				catch (Exception ex)
				{
					result.Reject(ex);
				}
			}, result.Reject);
			return result;
		}

		// Runs a callback, then resolves result, or rejects it with what the callback threw.
		internal static void Run(Promise result, Action callback)
		{
			try
			{
				callback();
			}
			catch (Exception ex)
			{
				result.Reject(ex);
				return;
			}
			result.Resolve();
		}
	}
}
