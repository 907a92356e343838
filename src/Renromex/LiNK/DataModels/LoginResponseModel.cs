/*
 * Sign-in answer: the user's record and the session to call with.
 */
namespace Renromex.LiNK.DataModels
{
	public class LoginResponseModel
	{
		public UserModel user;
		public SessionModel session;
	}
}
