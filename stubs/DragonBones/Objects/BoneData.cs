// Stand-in for DragonBones' BoneData (not the real library): a bone's name, parent name, armature-space (Global) and parent-relative (Transform) bind pose.
namespace DragonBones.Objects
{
	public class BoneData
	{
		public string Name;
		public string Parent;
		public DBTransform Global = new DBTransform();
		public DBTransform Transform = new DBTransform();
	}
}
