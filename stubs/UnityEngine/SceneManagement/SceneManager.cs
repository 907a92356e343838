// Stand-in for the Unity engine's SceneManager (not the real engine): one scene at a time; loading one destroys every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }
	}

	public class SceneManager
	{
		internal static string activeScene = "";
		internal static string pendingScene;

		public static Scene GetActiveScene()
		{
			return new Scene(activeScene);
		}

		// Takes effect at the end of the current (or next) EngineHost.Frame.
		public static void LoadScene(string sceneName)
		{
			pendingScene = sceneName;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return new AsyncOperation(0f, () => Switch(sceneName));
		}

		// Only one scene is ever loaded here, and Unity gives no operation for unloading the last loaded scene.
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return null;
		}

		internal static void Switch(string sceneName)
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (go.transform.parent == null && !go.keep && !go.asset)
				{
					EngineHost.DestroyNow(go);
				}
			}
			activeScene = sceneName;
		}
	}
}
