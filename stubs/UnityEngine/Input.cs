// Stand-in for the Unity engine's Input (not the real engine): there is no keyboard; a test presses a key with Press (not
// Unity API) and it reads as pressed down during the next EngineHost.Frame.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		static KeyCode pressed;
		internal static int pressedFrame = -1;

		public static void Press(KeyCode key)
		{
			pressed = key;
			pressedFrame = Time.frameCount + 1;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == pressed && pressedFrame == Time.frameCount;
		}
	}
}
