using System.IO;
using Renromex.Players.Utils;
using UnityEngine;

namespace Renromex.Players.Files
{
	/// <summary>
	/// Files kept under Application.persistentDataPath, named by a relative path such as
	/// "link/player-index-LIVE". Content is JSON, encoded with Codec when a password generator is given.
	/// </summary>
	public static class FileStorage
	{
		public static File<T> Load<T>(string name, PasswordGenerator passwordGenerator = null)
		{
			string path = Path.Combine(Application.persistentDataPath, name);
			return new File<T>(path, passwordGenerator == null ? null : passwordGenerator.Generate());
		}
	}
}
