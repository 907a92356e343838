/*
 * Settings PlayerService reads: AppID keys slot file encoding, Environment names the index, and
 * PlayerSaveFileName names the save file.
 */
using Renromex.LiNK;

namespace Renromex.Players
{
	public class PlayerServiceConfiguration
	{
		public int AppID { get; set; }
		public int SkuID { get; set; }
		public string SkuSignature { get; set; }
		public Environments Environment { get; set; }
		public int AutoCheckPlaySessionPeriodSeconds { get; set; }
		public int AutoSyncPeriodSeconds { get; set; }
		public int TimeoutSeconds { get; set; }
		public string PlayerSaveFileName { get; set; }
	}
}
