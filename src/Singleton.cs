using UnityEngine;

/// <summary>
/// Unity script inheriting from MonoBehavior single interface
/// </summary>
/// <typeparam name="T">Inherited class type</typeparam>
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	//The static storage
	private static T _singleton;

	//Creates ans Instance of T and or returns it's reference
	public static T singleton {
		get {
			// Created lazily; AddComponent runs T's Awake at once, which stores _singleton before
			// the getter returns.
			if(Singleton<T>._singleton == null) {
				GameObject obj = new GameObject();
				DontDestroyOnLoad(obj);
				obj.name = typeof(T).Name;
				obj.AddComponent<T>();
			}

			//Return reference
			return Singleton<T>._singleton;
		}
	}

	//Sets self as the instance
	protected virtual void Awake() {
		// A later instance replaces the stored reference; subclasses overriding Awake must call
		// base.
		Singleton<T>._singleton = this as T;
	}
}
