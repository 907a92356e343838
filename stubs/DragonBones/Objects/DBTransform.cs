// Stand-in for DragonBones' DBTransform (not the real library): position, skew (radians) and scale of a bone or frame.
namespace DragonBones.Objects
{
	public class DBTransform
	{
		public float X;
		public float Y;
		public float SkewX;
		public float SkewY;
		public float ScaleX = 1;
		public float ScaleY = 1;

		public void Copy(DBTransform transform)
		{
			X = transform.X;
			Y = transform.Y;
			SkewX = transform.SkewX;
			SkewY = transform.SkewY;
			ScaleX = transform.ScaleX;
			ScaleY = transform.ScaleY;
		}
	}
}
