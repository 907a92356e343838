namespace Renromex.LiNK.Errors
{
	public class HttpError
	{
	}
}
