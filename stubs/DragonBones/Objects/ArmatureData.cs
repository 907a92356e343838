// Stand-in for DragonBones' ArmatureData (not the real library): an armature's bones, skins and animations.
using System.Collections.Generic;

namespace DragonBones.Objects
{
	public class ArmatureData
	{
		public List<BoneData> BoneDataList { get; } = new List<BoneData>();
		public List<SkinData> SkinDataList { get; } = new List<SkinData>();
		public List<AnimationData> AnimationDataList { get; } = new List<AnimationData>();

		public BoneData GetBoneData(string boneName)
		{
			return BoneDataList.Find(bone => bone.Name == boneName);
		}

		// No name gives the default skin, which is the first one.
		public SkinData GetSkinData(string skinName)
		{
			if (string.IsNullOrEmpty(skinName))
			{
				return SkinDataList.Count > 0 ? SkinDataList[0] : null;
			}
			return SkinDataList.Find(skin => skin.Name == skinName);
		}
	}
}
