using Renromex.LiNK;

namespace RenroMex.NetStore
{
	public class SkuSettingsHelper
	{
		private int appId;
		private int skuId;
		private string skuSignature;
		private Environments environment;
		private int timeoutSeconds;

		// The only caller passes null for the fifth argument, so its type is unknown.
		public SkuSettingsHelper(int appId, int skuId, string skuSignature, Environments environment, object unknown, int timeoutSeconds)
		{
			this.appId = appId;
			this.skuId = skuId;
			this.skuSignature = skuSignature;
			this.environment = environment;
			this.timeoutSeconds = timeoutSeconds;
		}
	}
}
