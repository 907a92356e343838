// Stand-in for the Unity engine's Profiler (not the real engine): the managed memory figures come from the .NET
// runtime's own, GC.GetTotalMemory for the memory in use and, for the memory reserved, the process's private memory
// (Process.PrivateMemorySize64) at this moment, which holds all that the runtime has committed for the managed heap.
using System;
using System.Diagnostics;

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
			return Process.GetCurrentProcess().PrivateMemorySize64;
		}
	}
}
