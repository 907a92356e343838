/*
 * Read from the SKU settings' versions section; carries one number, minimum.
 */
namespace Renromex.Framework.LiNK.SKU
{
	public class SKUVersions
	{
		public int minimum;
	}
}
