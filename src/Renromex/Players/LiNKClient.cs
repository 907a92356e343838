using System;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.LiNK.Errors;

namespace Renromex.Players
{
	public class LiNKClient
	{
		public void GetIdentity(AuthenticationProviderToken token, Action<HttpError, Identity> callback)
		{
			throw new NotImplementedException();
		}
	}
}
