// Stand-in for the Unity engine's Behaviour (not the real engine): a component that receives the engine's messages (always enabled here).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool awoken;
		internal bool started;
	}
}
