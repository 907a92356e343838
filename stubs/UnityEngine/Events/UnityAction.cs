// Stand-in for the Unity engine's UnityAction (not the real engine): a listener without arguments.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
