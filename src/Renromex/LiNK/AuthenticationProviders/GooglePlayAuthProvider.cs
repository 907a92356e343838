/*
 * Initializes Google Play if needed, allowing modal dialogs, then resolves with a token holding
 * the current player's name and player id.
 */
using RSG;
using RenroMex.Framework.PlatformDependentServices;

namespace Renromex.LiNK.AuthenticationProviders
{
	public class GooglePlayAuthProvider : AuthenticationProvider<GooglePlayToken>
	{

		public IPromise<GooglePlayToken> AskForAuthToken ()
		{
			return GooglePlay.InitIfNeeded(showModalDialogs:true).Then(()=> new GooglePlayToken{
				DisplayName = GooglePlayManager.Instance.player.name,
				PlayerID = GooglePlayManager.Instance.player.playerId
			}); 
		}
	}
}
