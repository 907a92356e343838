/*
 * Each call runs an OnlineService request inside HttpError.Answer and gets its result through the
 * callback. GetIdentity first turns the token into a provider name, user ID and display name, then
 * signs in and builds an Identity holding the new session ID and the account's providers.
 * UploadSave and DownloadSave act on the session ID of the account they are given, so they need a
 * LiNKAccount from an earlier sign-in.
 */
using System;
using OnlineService;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.LiNK.Errors;

namespace Renromex.Players
{
	/// <summary>
	/// Calls to the LiNK online service: signing in with a provider's token, and the account's save.
	/// Failures reach the callback as an HttpError carrying the service's error code.
	/// </summary>
	public class LiNKClient
	{
		public void GetIdentity(AuthenticationProviderToken token, Action<HttpError, Identity> callback)
		{
			HttpError.Answer(() =>
			{
				string provider, userID, displayName;
				Describe(token, out provider, out userID, out displayName);

				string sessionID;
				// The session ID comes back through the out parameter; the save calls later send
				// it.
				OnlineAccounts.Account account = OnlineAccounts.SignIn(provider, userID, displayName, out sessionID);
				return new Identity()
				{
					LiNKID = account.LiNKID,
					SessionID = sessionID,
					DisplayName = account.DisplayName,
					ProvidersAvailable = account.Providers.ToArray()
				};
			}, callback);
		}

		public void UploadSave(LiNKAccount account, string save, Action<HttpError> callback)
		{
			HttpError.Answer(() =>
			{
				OnlineAccounts.Upload(account.SessionID, save);
				return true;
			}, (error, uploaded) => callback(error));
		}

		public void DownloadSave(LiNKAccount account, Action<HttpError, string> callback)
		{
			HttpError.Answer(() => OnlineAccounts.Download(account.SessionID), callback);
		}

		// The provider a token comes from and the user it names there.
		private static void Describe(AuthenticationProviderToken token, out string provider, out string userID, out string displayName)
		{
			switch (token)
			{
				case KongToken kong:
					provider = "kongregate";
					userID = kong.UserID;
					displayName = kong.DisplayName;
					break;
				case NKWebsiteToken website:
					provider = "nkwebsite";
					userID = website.UserID;
					displayName = website.DisplayName;
					break;
				case SteamToken steam:
					provider = "steam";
					userID = steam.SteamID;
					// A Steam token has no display name, so sign-in gets null for it.
					displayName = null;
					break;
				case FacebookToken facebook:
					provider = "facebook";
					userID = facebook.Token;
					displayName = facebook.DisplayName;
					break;
				case GameCenterToken gameCenter:
					provider = "gamecenter";
					userID = gameCenter.Id;
					displayName = gameCenter.DisplayName;
					break;
				case GooglePlayToken googlePlay:
					provider = "googleplay";
					userID = googlePlay.PlayerID;
					displayName = googlePlay.DisplayName;
					break;
				default:
					// Any other token type fails the sign-in before the service is called.
					throw new Exception("ERR_UNKNOWN_PROVIDER");
			}
		}
	}
}
