/*
 * A source that asks for a sign-in token and answers through a promise.
 */
using RSG;

namespace Renromex.LiNK.AuthenticationProviders
{
	public interface AuthenticationProvider<TToken>
	{
		IPromise<TToken> AskForAuthToken();
	}
}
