/*
 * One shared settings object, made once at load, holding the editorSimulation flag.
 */
namespace Renromex.Framework.AssetBundles
{
	public class AssetBundlesSettings
	{
		public static AssetBundlesSettings Instance { get; } = new AssetBundlesSettings();

		public bool editorSimulation;
	}
}
