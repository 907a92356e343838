using System;
using RSG;

namespace RenroMex.Framework.PlatformDependentServices
{
	public static class GameCenter
	{
		public static IPromise InitIfNeeded(bool showModalDialogs)
		{
			throw new NotImplementedException();
		}
	}
}
