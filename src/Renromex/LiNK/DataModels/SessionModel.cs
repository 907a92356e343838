/*
 * The session part of a sign-in answer, holding only its id.
 */
namespace Renromex.LiNK.DataModels
{
	public class SessionModel
	{
		public string sessionID;
	}
}
