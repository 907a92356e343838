// Stand-in for the Unity engine's UnityEvent<T0> (not the real engine): listeners with one argument, called in the order added.
namespace UnityEngine.Events
{
	public abstract class UnityEvent<T0>
	{
		private UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call)
		{
			calls += call;
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			calls -= call;
		}

		public void Invoke(T0 arg0)
		{
			calls?.Invoke(arg0);
		}
	}
}
