// Stand-in for the Unity engine's UI Text (not the real engine): keeps its text.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}
}
