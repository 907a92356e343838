// Stand-in for DragonBones' TimelineState (not the real library): only the easing curve that frame interpolation uses.
using System;

namespace DragonBones.Animation
{
	public static class TimelineState
	{
		// value is the progress 0..1. easing in (0, 1] blends towards ease-out, [-1, 0) towards ease-in,
		// (1, 2] towards ease-in-out; 0 stays linear.
		public static float GetEaseValue(float value, float easing)
		{
			double curve;
			if (easing > 1)
			{
				curve = 0.5 * (1 - Math.Cos(value * Math.PI));
				easing -= 1;
			}
			else if (easing > 0)
			{
				curve = Math.Sin(value * Math.PI / 2);
			}
			else
			{
				curve = 1 - Math.Cos(value * Math.PI / 2);
				easing = -easing;
			}
			return (float)(value + (curve - value) * easing);
		}
	}
}
