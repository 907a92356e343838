using System;
using Renromex.LiNK.DataModels;

namespace Renromex.LiNK
{
	public class LiNKAccountController
	{
		public event Action<LiNKAccount> NewLiNKAccountEvent;

		public void LogPlayerIn(LoginResponseModel response)
		{
			throw new NotImplementedException();
		}
	}
}
