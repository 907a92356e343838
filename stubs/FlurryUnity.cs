// Stand-in for the Flurry analytics plugin's FlurryUnity (not the real SDK): there is no analytics service here; Init does nothing,
// and LogEvent keeps each event in Events (not in the real SDK).
using System.Collections.Generic;
using UnityEngine;

public class FlurryUnity : MonoBehaviour
{
	public readonly List<(string name, Dictionary<string, string> parameters)> Events = new List<(string name, Dictionary<string, string> parameters)>();

	public void Init()
	{
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Events.Add((eventName, parameters));
	}
}
