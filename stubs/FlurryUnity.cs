// Stand-in for the Flurry analytics plugin's FlurryUnity (not the real SDK): there is no analytics service here; Init does nothing.
using UnityEngine;

public class FlurryUnity : MonoBehaviour
{
	public void Init()
	{
	}
}
