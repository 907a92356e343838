// Stand-in for the Unity engine's Time (not the real engine): game time advanced only by EngineHost.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		public static int frameCount { get; internal set; }
	}
}
