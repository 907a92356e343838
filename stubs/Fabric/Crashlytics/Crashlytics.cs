// Stand-in for Fabric's Crashlytics (not the real SDK): there is no crash-report service here; log lines go nowhere.
namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		public static void Log(string message)
		{
		}
	}
}
