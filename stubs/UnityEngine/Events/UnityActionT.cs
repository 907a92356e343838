// Stand-in for the Unity engine's UnityAction<T0> (not the real engine): a listener with one argument.
namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
}
