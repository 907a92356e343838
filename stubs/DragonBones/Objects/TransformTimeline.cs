// Stand-in for DragonBones' TransformTimeline (not the real library): one bone's key frames in an animation.
using System.Collections.Generic;
using Com.Viperstudio.Geom;

namespace DragonBones.Objects
{
	public class TransformTimeline
	{
		public static readonly TransformTimeline HIDE_TIMELINE = new TransformTimeline();

		public List<Frame> FrameList { get; } = new List<Frame>();
		public bool Transformed;
		public DBTransform OriginTransform = new DBTransform();
		public DBPoint OriginPivot = new DBPoint();
	}
}
