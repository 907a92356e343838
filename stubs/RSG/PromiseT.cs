// Stand-in for RSG C-Sharp-Promise's Promise<PromisedT> (not the real library): settles synchronously; callbacks added after
// settling run at once; an exception in a callback rejects the promise that Then returned; rejections pass down Then chains.
using System;

namespace RSG
{
	public class Promise<PromisedT> : IPromise<PromisedT>
	{
		private bool settled;
		private PromisedT value;
		private Exception error;
		private Action waiting;

		public Promise()
		{
		}

		public Promise(Action<Action<PromisedT>, Action<Exception>> resolver)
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

		public static IPromise<PromisedT> Resolved(PromisedT promisedValue)
		{
			Promise<PromisedT> promise = new Promise<PromisedT>();
			promise.Resolve(promisedValue);
			return promise;
		}

		public static IPromise<PromisedT> Rejected(Exception ex)
		{
			Promise<PromisedT> promise = new Promise<PromisedT>();
			promise.Reject(ex);
			return promise;
		}

		public void Resolve(PromisedT promisedValue)
		{
			Settle(promisedValue, null);
		}

		public void Reject(Exception ex)
		{
			Settle(default, ex ?? new ArgumentNullException(nameof(ex)));
		}

		public IPromise Then(Action<PromisedT> onResolved)
		{
			return Then(onResolved, null);
		}

		public IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			Promise result = new Promise();
			OnSettled(v => Promise.Run(result, () => onResolved(v)), ex =>
			{
				if (onRejected == null)
				{
					result.Reject(ex);
				}
				else
				{
					Promise.Run(result, () => onRejected(ex));
				}
			});
			return result;
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
		{
			Promise<ConvertedT> result = new Promise<ConvertedT>();
			OnSettled(v =>
			{
				ConvertedT converted;
				try
				{
					converted = transform(v);
				}
				catch (Exception ex)
				{
					result.Reject(ex);
					return;
				}
				result.Resolve(converted);
			}, result.Reject);
			return result;
		}

		internal void OnSettled(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			if (!settled)
			{
				waiting += () => OnSettled(onResolved, onRejected);
			}
			else if (error == null)
			{
				onResolved(value);
			}
			else
			{
				onRejected(error);
			}
		}

		private void Settle(PromisedT promisedValue, Exception ex)
		{
			if (settled)
			{
				// Settling twice throws InvalidOperationException in this stub, where the RSG
				// library throws its own PromiseStateException.
				throw new InvalidOperationException("The promise is already resolved or rejected.");
			}
			settled = true;
			value = promisedValue;
			error = ex;
			Action callbacks = waiting;
			waiting = null;
			callbacks?.Invoke();
		}
	}
}
