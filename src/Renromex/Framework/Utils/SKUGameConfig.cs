/*
 * Serializable game configuration holding server sync intervals, an image URL prefix, a daily
 * reset offset from UTC in hours, chat server host, port, path and namespace strings, a guild cap,
 * an online ping address and two boss portal multipliers. Most numbers use anti-cheat obscured
 * types, while the two multipliers are plain floats. The string fields other than the ping address
 * default to empty.
 */
using Renromex.Framework.Data;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using filoapps;

namespace Renromex.Framework.Utils
{
	[Serializable]
	public class SKUGameConfig
	{
		#region Discord
		#endregion

		#region CDN
		#endregion

		#region Instance

		#endregion

		#region Data Sync Interval

		#endregion


		#region Player Save

		#endregion

		#region Ads stuff
		#endregion

		#region NetStore
		#endregion

		#region Frequently Asked Question Website URLs

		#endregion

		#region Image url
		#endregion

		#region Player Info Server Refresh (hours)
		public ObscuredInt playSessionSyncInterval = 10;
		public ObscuredInt dataSyncInterval = 30;
		public string imageUrlPrefix = string.Empty;
		public ObscuredFloat dailyResetTimeUTCOffsetHours = 0;
		public string chatHostURL = string.Empty;
		public string chatPort = string.Empty;
		public string chatPath = string.Empty;
		public string chatNamespace = string.Empty;
        public ObscuredInt guildHungersCap = 500;
        

		public string onlinePingURL = "https://api.example";
		#endregion

		public float bossPortalGoldMultiplier = 20;//use to test gold earn formula quickly
		public float bossPortalWinMultiplier = 1;//use to test gold earn formula quickly



	}
}
