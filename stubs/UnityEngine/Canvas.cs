// Stand-in for the Unity engine's Canvas (not the real engine): a UI root that draws nothing.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
