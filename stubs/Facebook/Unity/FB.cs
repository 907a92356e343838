// Stand-in for the Facebook SDK's FB (not the real SDK): answers at once from its settings AccessToken and UserName;
// with no AccessToken (the default) nobody is logged in, so a login comes back cancelled.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity
{
	public static class FB
	{
		public static string AccessToken;
		public static string UserName;

		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, Action<IResult> callback = null)
		{
			callback?.Invoke(AccessToken == null
				? new Result(null, new Dictionary<string, object> { { "cancelled", true } })
				: new Result(null, new Dictionary<string, object> { { "access_token", AccessToken } }));
		}

		/// <summary>
		/// A /me query answers only the name here, where the Graph API also gives the id; any other
		/// query fails here, where the real SDK sends it to the Graph API.
		/// </summary>
		public static void API(string query, HttpMethod method, Action<IResult> callback = null)
		{
			if (AccessToken == null)
			{
				callback?.Invoke(new Result("not logged in", null));
			}
			else if (query == "/me")
			{
				callback?.Invoke(new Result(null, new Dictionary<string, object> { { "name", UserName } }));
			}
			else
			{
				callback?.Invoke(new Result("unsupported request " + query, null));
			}
		}

		private class Result : IResult
		{
			public Result(string error, IDictionary<string, object> resultDictionary)
			{
				Error = error;
				ResultDictionary = resultDictionary;
				RawResult = resultDictionary == null ? null : JsonConvert.SerializeObject(resultDictionary);
			}

			public string Error { get; }
			public IDictionary<string, object> ResultDictionary { get; }
			public string RawResult { get; }
			public bool Cancelled
			{
				get { return ResultDictionary != null && ResultDictionary.ContainsKey("cancelled"); }
			}
		}
	}
}
