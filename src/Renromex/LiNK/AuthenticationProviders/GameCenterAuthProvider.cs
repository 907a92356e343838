/*
 * Initializes Game Center if needed, allowing modal dialogs, then resolves with a token holding
 * the signed-in player's display name and id.
 */
using RSG;
using RenroMex.Framework.PlatformDependentServices;


namespace Renromex.LiNK.AuthenticationProviders
{
	public class GameCenterAuthProvider : AuthenticationProvider<GameCenterToken>
	{

		public IPromise<GameCenterToken> AskForAuthToken ()
		{
			return GameCenter.InitIfNeeded(showModalDialogs:true).Then(()=> new GameCenterToken(){
				DisplayName = GameCenterManager.Player.DisplayName,
				Id = GameCenterManager.Player.Id
			}); 
		}
	}
}
