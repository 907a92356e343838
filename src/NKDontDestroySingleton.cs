using UnityEngine;

/// <summary>
/// Singleton created on first use on its own object that survives scene loads; a destroyed instance
/// is created again on the next call.
/// </summary>
public class NKDontDestroySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T getSingleton()
	{
		if (_instance == null)
		{
			GameObject obj = new GameObject();
			DontDestroyOnLoad(obj);
			obj.name = typeof(T).Name;
			_instance = obj.AddComponent<T>();

			// T may be another behaviour (TKProfileService); only subclasses get the hook.
			NKDontDestroySingleton<T> singleton = _instance as NKDontDestroySingleton<T>;
			if (singleton != null)
			{
				singleton.OnInit();
			}
		}

		return _instance;
	}

	/// <summary>
	/// Called once, right after the instance is created.
	/// </summary>
	protected virtual void OnInit()
	{
	}
}
