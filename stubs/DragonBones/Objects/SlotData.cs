// Stand-in for DragonBones' SlotData (not the real library): a display slot, the bone it hangs on and its draw order.
namespace DragonBones.Objects
{
	public class SlotData
	{
		public string Parent;
		public float ZOrder;
	}
}
