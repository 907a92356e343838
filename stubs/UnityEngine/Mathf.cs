// Stand-in for the Unity engine's Mathf (not the real engine): float maths; RoundToInt rounds halves to even like Unity.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}
	}
}
