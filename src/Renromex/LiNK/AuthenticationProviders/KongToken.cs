/*
 * Kong sign-in result: display name, user id and game auth token.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class KongToken : AuthenticationProviderToken
	{
		public string DisplayName;
		public string UserID;
		public string GameAuthToken;
	}
}
