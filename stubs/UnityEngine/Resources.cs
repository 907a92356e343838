// Stand-in for the Unity engine's Resources (not the real engine): reads the Resources folder beside the assembly; a text file gives a TextAsset, a png/jpg image a blank Sprite, anything else null.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string extension in new[] { "", ".txt", ".csv", ".json", ".bytes", ".xml" })
			{
				if (File.Exists(file + extension))
				{
					return new TextAsset(File.ReadAllBytes(file + extension)) { name = name };
				}
			}
			if (File.Exists(file + ".png") || File.Exists(file + ".jpg"))
			{
				return new Sprite { name = name };
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation(0.9f, null);
		}
	}
}
