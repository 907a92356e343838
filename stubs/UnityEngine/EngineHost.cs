// Engine loop of the Unity stand-in (not Unity API): tests and the example advance frames with Frame and clear all engine state with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// Every URL given to Application.OpenURL, oldest first.
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitCalled;

		// A prefab: a GameObject outside the scene (no messages, not found, kept across scene loads) to Instantiate from.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.asset = true;
			return prefab;
		}

		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.time += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			List<Behaviour> behaviours = Behaviours();
			foreach (Behaviour behaviour in behaviours)
			{
				if (!behaviour.started && Running(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (Behaviour behaviour in behaviours)
			{
				if (behaviour.started && Running(behaviour))
				{
					Call(behaviour, "Update");
				}
			}
			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invokes.Contains(invocation) && Time.time >= invocation.due)
				{
					if (invocation.repeat < 0f)
					{
						invokes.Remove(invocation);
					}
					else
					{
						invocation.due += invocation.repeat;
					}
					Call(invocation.target, invocation.method);
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && coroutine.Ready)
				{
					coroutine.Step();
				}
			}
			foreach (AsyncOperation operation in operations.ToArray())
			{
				operation.Advance();
			}
			while (doomed.Count > 0)
			{
				Object target = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(target);
			}
			if (SceneManager.pendingScene != null)
			{
				string scene = SceneManager.pendingScene;
				SceneManager.pendingScene = null;
				SceneManager.Switch(scene);
			}
		}

		public static void Reset()
		{
			foreach (GameObject root in objects.ToArray())
			{
				if (root.transform.parent == null)
				{
					DestroyNow(root);
				}
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			operations.Clear();
			Time.time = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Input.pressedFrame = -1;
			SceneManager.activeScene = "";
			SceneManager.pendingScene = null;
			PlayerPrefs.values = null;
			Application.logHandlers = null;
			OpenedUrls.Clear();
			QuitCalled = false;
			WebPage.Cookies.Clear();
		}

		internal static List<Behaviour> Behaviours()
		{
			List<Behaviour> behaviours = new List<Behaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component component in go.components)
				{
					if (component is Behaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		internal static bool Running(Behaviour behaviour)
		{
			return behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		// Calls a Unity message (any access level, declared on the class or a base class); exceptions are logged like Unity does.
		internal static bool Call(Behaviour target, string method, object argument = null)
		{
			(Type, string, bool) key = (target.GetType(), method, argument != null);
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type type = key.Item1; type != null && found == null; type = type.BaseType)
				{
					foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int count = candidate.GetParameters().Length;
						if (candidate.Name == method && count <= (argument != null ? 1 : 0) && (found == null || count > found.GetParameters().Length))
						{
							found = candidate;
						}
					}
				}
				methods[key] = found;
			}
			if (found == null)
			{
				return false;
			}
			try
			{
				object result = found.Invoke(target, found.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine && target is MonoBehaviour behaviour)
				{
					behaviour.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static Component Add(GameObject go, Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!go.components.Exists(c => required.type.IsInstanceOfType(c)))
				{
					Add(go, required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = go;
			go.components.Add(component);
			if (component is Behaviour behaviour && go.activeInHierarchy)
			{
				Wake(behaviour);
			}
			return component;
		}

		static void Wake(Behaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
			{
				Call(behaviour, "OnEnable");
			}
		}

		// Runs Awake/OnEnable (on) or OnDisable and stops coroutines (off) for an object whose activeInHierarchy changed, then its active children.
		internal static void Activate(GameObject go, bool on)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (!(component is Behaviour behaviour) || behaviour.destroyed)
				{
					continue;
				}
				if (on)
				{
					if (!go.activeInHierarchy)
					{
						return;
					}
					Wake(behaviour);
				}
				else
				{
					if (behaviour.awoken)
					{
						Call(behaviour, "OnDisable");
					}
					StopCoroutines(behaviour);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					Activate(child.gameObject, on);
				}
			}
		}

		static void StopCoroutines(Component owner)
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.owner == owner)
				{
					coroutine.Finish();
				}
			}
		}

		internal static void DestroyNow(Object target)
		{
			if ((object)target == null || target.destroyed)
			{
				return;
			}
			if (target is GameObject go)
			{
				if (go.activeInHierarchy)
				{
					Activate(go, false);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				Kill(go);
			}
			else if (target is Component component)
			{
				if (component is Behaviour behaviour && behaviour.awoken && component.gameObject.activeInHierarchy)
				{
					Call(behaviour, "OnDisable");
				}
				End(component);
				component.gameObject.components.Remove(component);
			}
			else
			{
				target.destroyed = true;
			}
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				Kill(child.gameObject);
			}
			foreach (Component component in go.components.ToArray())
			{
				End(component);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void End(Component component)
		{
			if (component is Behaviour behaviour && behaviour.awoken)
			{
				Call(behaviour, "OnDestroy");
			}
			component.destroyed = true;
			StopCoroutines(component);
			invokes.RemoveAll(i => i.target == component);
		}

		// Instantiate: copies the hierarchy and its components' fields, pointing references inside the copied hierarchy at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (root.activeInHierarchy)
			{
				Activate(root, true);
			}
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			// Only position is carried over here, while Unity's Instantiate keeps the rotation and
			// scale of every transform in the copied hierarchy.
			copy.transform.position = source.transform.position;
			copy.transform.SetParent(parent, false);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Readonly, [NonSerialized], delegate and UnityEvent fields keep the fresh instance's value, as Unity does not copy them either.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// Unlike Unity, which copies only serialized fields, private fields without
			// SerializeField are copied too, as are fields of types Unity would not serialize.
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType) && !IsUnityEvent(field.FieldType))
					{
						field.SetValue(to, Remap(field.GetValue(from), map));
					}
				}
			}
		}

		static bool IsUnityEvent(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.Namespace == "UnityEngine.Events")
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only engine objects, one-dimensional arrays and List&lt;T&gt; are remapped or copied;
		/// any other reference, such as an instance of a plain serializable class, is shared
		/// between original and copy, whereas Unity copies serialized class fields by value.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object reference)
			{
				return map.TryGetValue(reference, out Object copy) ? copy : value;
			}
			if (value is Array array && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType(), list);
				for (int i = 0; i < copy.Count; i++)
				{
					copy[i] = Remap(copy[i], map);
				}
				return copy;
			}
			return value;
		}
	}
}
