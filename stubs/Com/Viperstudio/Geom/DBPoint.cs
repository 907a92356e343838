// Stand-in for the DragonBones port's DBPoint (not the real library): a 2D point.
namespace Com.Viperstudio.Geom
{
	public class DBPoint
	{
		public float X;
		public float Y;
	}
}
