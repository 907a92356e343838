// Stand-in for the Facebook SDK's HttpMethod (not the real SDK): the method of a Graph API request.
namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET
	}
}
