// Stand-in for DragonBones' TransformFrame (not the real library): a bone's key frame with its armature-space (Global) and converted (Transform) values.
using Com.Viperstudio.Geom;

namespace DragonBones.Objects
{
	public class TransformFrame : Frame
	{
		public DBTransform Global = new DBTransform();
		public DBTransform Transform = new DBTransform();
		public DBPoint Pivot = new DBPoint();
		public float TweenEasing;
		public int TweenRotate;
		public float ZOrder;
	}
}
