/*
 * Google Play sign-in result: the player's display name and player id.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class GooglePlayToken : AuthenticationProviderToken
	{
		public string DisplayName;
		public string PlayerID;
	}
}
