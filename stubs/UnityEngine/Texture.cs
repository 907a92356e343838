// Stand-in for the Unity engine's Texture (not the real engine): base of image assets; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
