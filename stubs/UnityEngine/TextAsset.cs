// Stand-in for the Unity engine's TextAsset (not the real engine): the contents of a file under Resources.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; }

		public string text
		{
			get { return new StreamReader(new MemoryStream(bytes)).ReadToEnd(); }
		}
	}
}
