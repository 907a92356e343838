// Stand-in for the Unity engine's Profiler (not the real engine): the managed memory figures come from the .NET
// runtime's own, GC.GetTotalMemory for the memory in use and the GC heap size for the memory reserved.
using System;

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static long GetMonoUsedSizeLong()
		{
			return GC.GetTotalMemory(false);
		}

		public static long GetMonoHeapSizeLong()
		{
			return GC.GetGCMemoryInfo().HeapSizeBytes;
		}
	}
}
