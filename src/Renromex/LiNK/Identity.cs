/*
 * A user's identity: LiNK id, session id, and the same profile and online fields as UserModel.
 */
namespace Renromex.LiNK
{
	public class Identity
	{
		public string LiNKID;
		public string SessionID;
		public string DisplayName;
		public string Email;
		public int Clan;
		public string Country;
		public string Continent;
		public int Avatar;
		public bool Online;
		public int OnlineApp;
		public string[] ProvidersAvailable;
	}
}
