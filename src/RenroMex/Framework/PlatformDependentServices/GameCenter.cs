using System;
using RSG;

namespace RenroMex.Framework.PlatformDependentServices
{
	/// <summary>
	/// Game Center sign-in: resolves once a player is signed in, rejects when nobody is.
	/// </summary>
	public static class GameCenter
	{
		public static IPromise InitIfNeeded(bool showModalDialogs)
		{
			return new Promise((resolve, reject) =>
			{
				if (GameCenterManager.Player == null)
				{
					reject(new Exception("Game Center: no player signed in"));
				}
				else
				{
					resolve();
				}
			});
		}
	}
}
