using System;
using RSG;

namespace RenroMex.Framework.PlatformDependentServices
{
	/// <summary>
	/// Google Play sign-in: resolves once a player is signed in, rejects when nobody is.
	/// </summary>
	public static class GooglePlay
	{
		public static IPromise InitIfNeeded(bool showModalDialogs)
		{
			return new Promise((resolve, reject) =>
			{
				if (GooglePlayManager.Instance.player == null)
				{
					reject(new Exception("Google Play: no player signed in"));
				}
				else
				{
					resolve();
				}
			});
		}
	}
}
