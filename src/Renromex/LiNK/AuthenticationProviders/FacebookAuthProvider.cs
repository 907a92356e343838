/*
 * Gets a Facebook access token and display name as one promise. It initializes the SDK if needed,
 * logs in with read permissions, stores the token, queries /me for the name, then resolves with
 * the filled token. Each SDK callback result is checked, and any failure rejects, which skips the
 * remaining steps.
 */
using System;
using Facebook.Unity;
using RSG;

namespace Renromex.LiNK.AuthenticationProviders
{
	public class FacebookAuthProvider : AuthenticationProvider<FacebookToken>
	{

		public IPromise<FacebookToken> AskForAuthToken ()
		{
			FacebookToken newToken = new FacebookToken();
			return
				optionallyInit ()
					.Then (() => getToken ())
					.Then (token => { newToken.Token = token; })
					.Then (() => getDisplayName ())
					.Then (displayName => {
						newToken.DisplayName = displayName;
						return newToken;
					});
		}

		/// <summary>
		/// Resolves at once when the SDK is already initialized; otherwise it resolves from the
		/// FB.Init callback.
		/// </summary>
		private IPromise optionallyInit ()
		{
			if(FB.IsInitialized){
				return Promise.Resolved();
			}else{
				return new Promise((resolve, reject)=>{
					FB.Init(
						() => {
							resolve();
						}
					);
				});
			}
		}

		private IPromise<string> getToken()
		{
			return new Promise<string> ((resolve, reject) => { 
				FB.LogInWithReadPermissions(new System.Collections.Generic.List<string>() { "public_profile" , "email"},  (result) => {
					try{
						checkForErrors(result, "facebook login");
						// A missing access_token key throws inside the try, so it turns into a
						// rejection instead of escaping the callback.
						resolve(result.ResultDictionary["access_token"].ToString());
					}catch(Exception e){
						reject(e);
					}
					
				});
			});
		}

		private IPromise<string> getDisplayName()
		{
			return new Promise<string>((resolve, reject)=>{
				FB.API("/me", HttpMethod.GET,  (result) => {
					try{
						checkForErrors(result, "facebook graph request");
						resolve(result.ResultDictionary["name"].ToString());
					}catch(Exception e){
						reject(e);
					}
				});
			});
		}

		private void checkForErrors( IResult result, string message){
			// The checks run in this order, so a result that is both empty and cancelled reports
			// an empty response rather than a cancellation.
			if(result == null ){
				throw new Exception(message+" - no response");
			}

			if(!string.IsNullOrEmpty(result.Error)){
				throw new Exception(message+" error: "+result.Error);
			}

			if(string.IsNullOrEmpty(result.RawResult)){
				throw new Exception(message+" - empty response");
			}
            
			if(result.ResultDictionary == null){
				throw new Exception(message+" - empty response");
			}

			if(result.Cancelled){
				throw new Exception(message+" cancelled");
			}
		}
	}
}
