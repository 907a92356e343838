// Stand-in for the online service's SKU settings, server clock and content server (not the real service): serves the
// settings document per app, SKU and environment, the UTC clock plus an offset, and the bundle files it holds.
using System;
using System.Collections.Generic;
using System.IO;
using Renromex.LiNK;

namespace OnlineService
{
	public static class Server
	{
		// Documents set for an (app, SKU, environment); one not set here is served Resources/SKUSettings.json.
		public static readonly Dictionary<(int, int, Environments), string> SkuSettings = new Dictionary<(int, int, Environments), string>();

		// When set, every call fails with this error, as while the service is down.
		public static string Error;

		// How far the server clock is ahead of this machine's UTC clock.
		public static TimeSpan TimeOffset;

		public static string GetSkuSettings(int appId, int skuId, Environments environment)
		{
			Check();
			string document;
			if (!SkuSettings.TryGetValue((appId, skuId, environment), out document))
			{
				document = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "SKUSettings.json"));
			}
			return document;
		}

		public static DateTime GetTime()
		{
			Check();
			return DateTime.UtcNow + TimeOffset;
		}

		// The content server holds the files in Resources/Bundles beside the assembly.
		public static byte[] GetContent(string name)
		{
			Check();
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Bundles", name);
			if (!File.Exists(file))
			{
				throw new Exception("404 Not Found: " + name);
			}
			return File.ReadAllBytes(file);
		}

		static void Check()
		{
			if (Error != null)
			{
				throw new Exception(Error);
			}
		}
	}
}
