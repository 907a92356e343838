// Stand-in for the Unity engine's Random (not the real engine): System.Random behind Unity's ranges; InitState makes it repeatable.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}
	}
}
