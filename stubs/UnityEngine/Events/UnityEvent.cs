// Stand-in for the Unity engine's UnityEvent (not the real engine): listeners without arguments, called in the order added.
namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void RemoveListener(UnityAction call)
		{
			calls -= call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}
