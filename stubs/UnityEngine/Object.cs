// Stand-in for the Unity engine's Object (not the real engine): base of engine objects; a destroyed one compares equal to null.
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null)
			{
				return ((object)a == null || a.destroyed) && ((object)b == null || b.destroyed);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			if (obj != null && !EngineHost.doomed.Contains(obj))
			{
				EngineHost.doomed.Add(obj);
			}
		}

		/// <summary>
		/// Here a child's root object is kept, whereas Unity's DontDestroyOnLoad works only for
		/// root objects or components on them.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null)
			{
				while (go.transform.parent != null)
				{
					go = go.transform.parent.gameObject;
				}
				go.keep = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			return EngineHost.Clone(original);
		}
	}
}
