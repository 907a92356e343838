// Stand-in for the Unity engine's RawImage (not the real engine): keeps its texture and UV rectangle.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}
}
