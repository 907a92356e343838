// Stand-in for BestHTTP's HTTPManager (not the real library): sets up the object that pumps requests each frame.
using UnityEngine;

namespace BestHTTP
{
	public static class HTTPManager
	{
		public static void Setup()
		{
			if (HTTPUpdateDelegator.Instance == null)
			{
				HTTPUpdateDelegator.Instance = new GameObject("HTTP Update Delegator").AddComponent<HTTPUpdateDelegator>();
			}
		}
	}
}
