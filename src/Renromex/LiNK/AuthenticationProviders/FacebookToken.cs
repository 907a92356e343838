/*
 * Facebook sign-in result: the token string and the player's display name.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class FacebookToken : AuthenticationProviderToken
	{
		public string Token;
		public string DisplayName;
	}
}
