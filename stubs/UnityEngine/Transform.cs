// Stand-in for the Unity engine's Transform (not the real engine): parent, ordered children and a position; nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a parent and an ordered child list. Unlike Unity, position is a plain stored value
	/// that reparenting never changes, and SetParent ignores worldPositionStays.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		internal Transform()
		{
		}

		public Vector3 position { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (was != gameObject.activeInHierarchy)
			{
				EngineHost.Activate(gameObject, !was);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetAsFirstSibling()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform.children.Insert(0, this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
