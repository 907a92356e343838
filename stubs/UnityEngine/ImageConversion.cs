// Stand-in for the Unity engine's ImageConversion (not the real engine): accepts PNG or JPEG bytes by their signature, without decoding them.
namespace UnityEngine
{
	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			return data != null && data.Length > 2 && ((data[0] == 0x89 && data[1] == (byte)'P') || (data[0] == 0xFF && data[1] == 0xD8));
		}
	}
}
