// Stand-in for the Unity engine's Range attribute (not the real engine): an inspector slider hint; no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
