// Stand-in for DragonBones' Frame (not the real library): a key frame's start and length on its timeline.
namespace DragonBones.Objects
{
	public class Frame
	{
		public float Position;
		public float Duration;
	}
}
