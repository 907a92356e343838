using UnityEngine;

/// <summary>
/// Singleton for a behaviour that the host puts on an object: the instance registers itself when it
/// wakes.
/// </summary>
public class NKSingleton<T> : MonoBehaviour where T : NKSingleton<T>
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = this as T;
	}
}
