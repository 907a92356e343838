// Stand-in for the Unity engine's PlayerPrefs (not the real engine): values kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		// The game keeps only strings here; dates stay strings.
		internal static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
		}
	}
}
