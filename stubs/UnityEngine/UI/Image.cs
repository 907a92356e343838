// Stand-in for the Unity engine's UI Image (not the real engine): keeps its sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
