using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Renromex.Framework.Utils;

namespace Renromex.Framework.LiNK.SKU
{
	/// <summary>
	/// Loads the SKU settings document: versions, game config and the bundle list here; the same document is handed to
	/// SKUSettings for its sections.
	/// </summary>
	public class SKUSettingsManager : NKDontDestroySingleton<SKUSettingsManager>
	{
		public SKUVersions Versions { get; private set; }
		public SKUGameConfig GameConfig { get; private set; }
		public List<string> Bundles { get; private set; }

		public void Load(Action<Exception, bool> callback)
		{
			try
			{
				JObject document = JObject.Parse(TKProfileService.CreateSkuSettingsHelper().Load());
				Versions = document["versions"].ToObject<SKUVersions>();
				GameConfig = document["gameConfig"].ToObject<SKUGameConfig>();
				Bundles = document["bundles"].ToObject<List<string>>();
				SKUSettings.Instance = document.ToObject<SKUSettings>();
			}
			catch (Exception exception)
			{
				callback(exception, false);
				return;
			}

			callback(null, true);
		}
	}
}
