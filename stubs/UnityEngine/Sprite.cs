// Stand-in for the Unity engine's Sprite (not the real engine): a blank image asset that only has a name.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
