using System;
using Renromex.Framework.Utils;

namespace Renromex.Framework.LiNK.SKU
{
	public class SKUSettingsManager : NKDontDestroySingleton<SKUSettingsManager>
	{
		public SKUVersions Versions { get; private set; }
		public SKUGameConfig GameConfig { get; private set; }

		public void Load(Action<Exception, bool> callback)
		{
			throw new NotImplementedException();
		}
	}
}
