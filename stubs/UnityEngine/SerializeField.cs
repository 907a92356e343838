// Stand-in for the Unity engine's SerializeField attribute (not the real engine): marks inspector fields; no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
