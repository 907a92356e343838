// Stand-in for BestHTTP's AuthenticationTypes (not the real library): how a request's credentials are sent.
namespace BestHTTP.Authentication
{
	public enum AuthenticationTypes
	{
		Unknown
	}
}
