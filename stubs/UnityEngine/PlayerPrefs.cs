// Stand-in for the Unity engine's PlayerPrefs (not the real engine): values kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		// Ints are kept as long and floats as double, the types the JSON file reads back as; strings stay strings, dates included.
		internal static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new Dictionary<string, object>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object value) && value is long number ? (int)number : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out object value) && value is double number ? (float)number : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, (long)value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, (double)value);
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

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}
	}
}
