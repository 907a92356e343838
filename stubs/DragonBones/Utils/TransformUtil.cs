// Stand-in for DragonBones' TransformUtil (not the real library): 2D affine helpers for turning armature-space transforms into parent-relative ones.
using System;
using DragonBones.Objects;

namespace DragonBones.Utils
{
	public static class TransformUtil
	{
		private const float TwoPi = (float)(Math.PI * 2);

		// Moves transform from armature space into the space of parent: the position goes through
		// the inverse of parent's matrix, and the skews become differences from parent's. Scale is
		// left as it is.
		public static void TransformPointWithParent(DBTransform transform, DBTransform parent)
		{
			// Parent matrix: x axis (a, b) = ScaleX along SkewY, y axis (c, d) = ScaleY along SkewX + 90°.
			double a = parent.ScaleX * Math.Cos(parent.SkewY);
			double b = parent.ScaleX * Math.Sin(parent.SkewY);
			double c = -parent.ScaleY * Math.Sin(parent.SkewX);
			double d = parent.ScaleY * Math.Cos(parent.SkewX);
			double det = a * d - b * c;
			double dx = transform.X - parent.X;
			double dy = transform.Y - parent.Y;
			transform.X = (float)((d * dx - c * dy) / det);
			transform.Y = (float)((a * dy - b * dx) / det);
			transform.SkewX = FormatRadian(transform.SkewX - parent.SkewX);
			transform.SkewY = FormatRadian(transform.SkewY - parent.SkewY);
		}

		// Wraps an angle into [-π, π].
		public static float FormatRadian(float radian)
		{
			radian %= TwoPi;
			if (radian > Math.PI)
			{
				radian -= TwoPi;
			}
			else if (radian < -Math.PI)
			{
				radian += TwoPi;
			}
			return radian;
		}
	}
}
