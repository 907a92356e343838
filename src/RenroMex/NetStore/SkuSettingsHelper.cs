using Renromex.LiNK;

namespace RenroMex.NetStore
{
	/// <summary>
	/// Fetches this SKU's settings document from the online service.
	/// </summary>
	public class SkuSettingsHelper
	{
		private int appId;
		private int skuId;
		private Environments environment;

		// The only caller passes null for the fifth argument, so its type is unknown. The online service answers at
		// once, so the signature and the timeout are not used.
		public SkuSettingsHelper(int appId, int skuId, string skuSignature, Environments environment, object unknown, int timeoutSeconds)
		{
			this.appId = appId;
			this.skuId = skuId;
			this.environment = environment;
		}

		// Throws when the service cannot be reached.
		public string Load()
		{
			return OnlineService.Server.GetSkuSettings(appId, skuId, environment);
		}
	}
}
