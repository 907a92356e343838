// Stand-in for the Unity engine's Shader (not the real engine): keywords have nothing to draw, so they are accepted and ignored.
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public static void EnableKeyword(string keyword)
		{
		}
	}
}
