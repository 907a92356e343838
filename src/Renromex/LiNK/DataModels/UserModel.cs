/*
 * User record of a sign-in answer: ids, name, profile details, online state and usable sign-in
 * providers.
 */
namespace Renromex.LiNK.DataModels
{
	public class UserModel
	{
		public string nkapiID;
		public string displayName;
		public int avatar;
		public int clan;
		public string continent;
		public string country;
		public string email;
		public bool online;
		public int onlineApp;
		public string[] providersAvailable;
	}
}
