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
	}
}
