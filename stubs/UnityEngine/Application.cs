// Stand-in for the Unity engine's Application (not the real engine): paths, language and reachability are settings of the stand-in; OpenURL, Quit and ExternalEval are recorded or handed to WebPage.
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Indonesian = 20,
		Italian = 21,
		Portuguese = 28,
		Spanish = 34,
		Turkish = 37
	}

	public enum ThreadPriority
	{
		Low = 0
	}

	public class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logHandlers;
		static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin");

		public static event LogCallback logMessageReceived
		{
			add { logHandlers += value; }
			remove { logHandlers -= value; }
		}

		public static bool runInBackground { get; set; }

		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static bool isEditor
		{
			get { return false; }
		}

		// The folder of the running assembly, so dataPath + "/Resources" is where Resources.Load reads.
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set
			{
				persistentPath = value;
				PlayerPrefs.values = null;
			}
		}

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static void ExternalEval(string script)
		{
			WebPage.Eval(script);
		}

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			EngineHost.QuitCalled = true;
			foreach (Behaviour behaviour in EngineHost.Behaviours())
			{
				if (EngineHost.Running(behaviour))
				{
					EngineHost.Call(behaviour, "OnApplicationQuit");
				}
			}
		}
	}
}
