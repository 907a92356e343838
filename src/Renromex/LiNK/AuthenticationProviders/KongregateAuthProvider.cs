/*
 * Initializes the Kongregate API, waits for its ready callback, then resolves with the user's
 * name, id and game auth token. A guest resolves to null instead of rejecting, so callers must
 * handle a null token.
 */
using RSG;

namespace Renromex.LiNK.AuthenticationProviders
{
	public class KongregateAuthProvider : AuthenticationProvider<KongToken>
	{

		public IPromise<KongToken> AskForAuthToken ()
		{
			return InitIfNeeded().Then(()=>{
				if (KongregateAPIBehaviour.instance.IsGuest()) {
					return null;
				}
				
				KongToken kongGameToken = new KongToken ();
				
				kongGameToken.DisplayName = KongregateAPIBehaviour.instance.username;
				kongGameToken.UserID = KongregateAPIBehaviour.instance.userId;
				kongGameToken.GameAuthToken = KongregateAPIBehaviour.instance.gameAuthToken;
				
				return kongGameToken; 
			}); 
		}



		private IPromise InitIfNeeded(){
			return new Promise((resolve, reject)=>{
				KongregateAPIBehaviour.Init ();
				KongregateAPIBehaviour.instance.InitAPI(resolve);
			});
		}

	}
}
