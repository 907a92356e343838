// Stand-in for the Unity engine's Animator (not the real engine): keeps its parameters and the states it was told to play; no state machine runs, so triggers stay set.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public string stringParameter { get; set; }

		public int intParameter { get; set; }

		public float floatParameter { get; set; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		// Not Unity API: every state name given to Play, oldest first.
		public readonly List<string> PlayedStates = new List<string>();

		public void Play(string stateName, int layer, float normalizedTime)
		{
			PlayedStates.Add(stateName);
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		// A set trigger reads as true here, as in Unity.
		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out object value) && value is bool set && set;
		}
	}
}
