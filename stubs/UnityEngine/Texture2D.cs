// Stand-in for the Unity engine's Texture2D (not the real engine): a texture that is never drawn.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
		}
	}
}
