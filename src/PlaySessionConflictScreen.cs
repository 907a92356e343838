using UnityEngine;

/// <summary>
/// The screen that says the game is being played in another session. It is made once and kept
/// across scene loads; created tells that it exists.
/// </summary>
public class PlaySessionConflictScreen
{
	public static bool created;

	public static void Create(bool show)
	{
		created = true;

		GameObject screen = new GameObject("PlaySessionConflictScreen");
		Object.DontDestroyOnLoad(screen);
		screen.SetActive(show);
	}
}
