/*
 * Empty base type shared by the per-provider sign-in token classes.
 */
namespace Renromex.LiNK.AuthenticationProviders
{
	public class AuthenticationProviderToken
	{
	}
}
