// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs (not the real library): plain UnityEngine.PlayerPrefs underneath, keys and values not hidden.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}
	}
}
