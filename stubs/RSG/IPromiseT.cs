// Stand-in for RSG C-Sharp-Promise's IPromise<PromisedT> (not the real library): a promise of a value.
using System;

namespace RSG
{
	public interface IPromise<PromisedT>
	{
		IPromise Then(Action<PromisedT> onResolved);

		// The returned promise resolves after onResolved, or after onRejected has handled a rejection.
		IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected);

		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);
	}
}
