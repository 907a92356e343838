/*
 * Website sign-in result: user id, display name and a token.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class NKWebsiteToken : AuthenticationProviderToken
	{
		public string UserID;
		public string DisplayName;
		public string Token;
	}
}
