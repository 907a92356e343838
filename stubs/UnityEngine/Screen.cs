// Stand-in for the Unity engine's Screen (not the real engine): the size is a setting of the stand-in (1920x1080 unless set).
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	public sealed class Screen
	{
		public static int width { get; set; } = 1920;

		public static int height { get; set; } = 1080;

		public static bool fullScreen { get; set; } = true;

		// The display modes offered, smallest first (a setting of the stand-in).
		public static Resolution[] resolutions { get; set; } = { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };

		public static Rect safeArea
		{
			get { return new Rect(0f, 0f, width, height); }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
