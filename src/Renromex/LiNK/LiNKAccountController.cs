using System;
using Renromex.LiNK.DataModels;

namespace Renromex.LiNK
{
	/// <summary>
	/// Gives its player a LiNK account from a sign-in response and tells listeners about the new
	/// account. The player service supplies what signing the player in does.
	/// </summary>
	public class LiNKAccountController
	{
		private readonly Func<LoginResponseModel, LiNKAccount> logIn;

		public LiNKAccountController(Func<LoginResponseModel, LiNKAccount> logIn)
		{
			this.logIn = logIn;
		}

		public event Action<LiNKAccount> NewLiNKAccountEvent;

		public void LogPlayerIn(LoginResponseModel response)
		{
			LiNKAccount account = logIn(response);

			if (NewLiNKAccountEvent != null)
			{
				NewLiNKAccountEvent(account);
			}
		}
	}
}
