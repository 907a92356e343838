// Stand-in for RSG C-Sharp-Promise's IPromise (not the real library): a promise that resolves without a value.
using System;

namespace RSG
{
	public interface IPromise
	{
		IPromise Then(Action onResolved);

		IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved);

		// Not in the real library: src converts a value-less promise into a value with a plain function.
		IPromise<ConvertedT> Then<ConvertedT>(Func<ConvertedT> onResolved);
	}
}
