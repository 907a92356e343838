/*
 * Singleton kept across scene loads that holds one counter, MissionPlayedCount.
 */
namespace Renromex.Framework
{
	public class ThingToSaveSpendingAndMissions : NKDontDestroySingleton<ThingToSaveSpendingAndMissions>
	{
		public int MissionPlayedCount;
	}
}
