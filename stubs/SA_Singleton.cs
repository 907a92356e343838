// Stand-in for Stan's Assets' SA_Singleton<T> (not the real plugin): the one T, made on a new GameObject that survives scene loads at first use.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
}
