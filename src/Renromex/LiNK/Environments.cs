/*
 * Service environments a SKU settings request can name; only LIVE exists.
 */
namespace Renromex.LiNK
{
	public enum Environments
	{
		LIVE
	}
}
