// Stand-in for the IronSource web ads wrapper (not the real SDK): there is no ad service here; InitAPI does nothing.
using UnityEngine;

public class IronSourceAPIBehaviour : MonoBehaviour
{
	public static IronSourceAPIBehaviour instance;

	public static void Init()
	{
		if (instance == null)
		{
			instance = new GameObject("IronSourceAPI").AddComponent<IronSourceAPIBehaviour>();
		}
	}

	public void InitAPI(string userId)
	{
	}
}
