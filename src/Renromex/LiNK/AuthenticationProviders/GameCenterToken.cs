/*
 * Game Center sign-in result: the player's display name and id.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class GameCenterToken : AuthenticationProviderToken
	{
		public string DisplayName;
		public string Id;
	}
}
