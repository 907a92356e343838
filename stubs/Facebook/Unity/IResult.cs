// Stand-in for the Facebook SDK's IResult (not the real SDK): the answer to a login or Graph API call.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
}
