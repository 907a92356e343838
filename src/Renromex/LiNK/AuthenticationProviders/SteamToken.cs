/*
 * Steam sign-in result, holding only the Steam id.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class SteamToken : AuthenticationProviderToken
	{
		public string SteamID;
	}
}
