using System.IO;
using Newtonsoft.Json;
using Renromex.Players.Utils;

namespace Renromex.Players.Files
{
	/// <summary>
	/// One stored file: Content is read when the file is loaded (default when there is no file yet)
	/// and written back by SetContentAndSave.
	/// </summary>
	public class File<T>
	{
		private readonly string path;
		private readonly string password;

		internal File(string path, string password)
		{
			this.path = path;
			this.password = password;

			if (System.IO.File.Exists(path))
			{
				string json = password == null ? System.IO.File.ReadAllText(path) : Codec.Decode(System.IO.File.ReadAllBytes(path), password);
				Content = JsonConvert.DeserializeObject<T>(json);
			}
		}

		public T Content { get; private set; }

		// Returns the JSON written, for callers that send the same content on.
		public string SetContentAndSave(T content)
		{
			Content = content;
			string json = JsonConvert.SerializeObject(content);

			Directory.CreateDirectory(Path.GetDirectoryName(path));
			if (password == null)
			{
				System.IO.File.WriteAllText(path, json);
			}
			else
			{
				System.IO.File.WriteAllBytes(path, Codec.Encode(json, password));
			}
			return json;
		}
	}
}
