// Stand-in for DragonBones' SkinData (not the real library): a named set of slots.
using System.Collections.Generic;

namespace DragonBones.Objects
{
	public class SkinData
	{
		public string Name;
		public List<SlotData> SlotDataList { get; } = new List<SlotData>();
	}
}
