/*
 * Always returns an already rejected promise with the message "steam disabled", so no token is
 * ever produced.
 */
using System;
using RSG;

namespace Renromex.LiNK.AuthenticationProviders {
	public class SteamAuthProvider : AuthenticationProvider<SteamToken> {

        public IPromise<SteamToken> AskForAuthToken () {
           
            return Promise<SteamToken>.Rejected(new Exception("steam disabled"));
           
        }
    }
}
