using System;

namespace Renromex.LiNK.Errors
{
	/// <summary>
	/// A failed call to the online service; Message is the service's error code or text.
	/// </summary>
	public class HttpError
	{
		public HttpError(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }

		// Runs one call to the online service and answers the callback with its result, or with the
		// error the service threw and no result. Only the call is guarded, not the callback.
		public static void Answer<T>(Func<T> call, Action<HttpError, T> callback)
		{
			T result;
			try
			{
				result = call();
			}
			catch (Exception e)
			{
				callback(new HttpError(e.Message), default(T));
				return;
			}

			callback(null, result);
		}
	}
}
