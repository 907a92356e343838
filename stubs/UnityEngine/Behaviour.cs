// Stand-in for the Unity engine's Behaviour (not the real engine): a component that can be enabled; it receives the engine's messages.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
				{
					EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}
}
