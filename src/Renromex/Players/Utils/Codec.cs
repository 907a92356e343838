using System.Text;

namespace Renromex.Players.Utils
{
	/// <summary>
	/// The encoding of saved files: the UTF-8 text XOR a key repeated over it, the key being the
	/// password followed by a fixed salt. Encoding twice with one password gives the text back.
	/// </summary>
	public static class Codec
	{
		private const string Salt = "Renromex.Players";

		public static byte[] Encode(string text, string password = "")
		{
			return Apply(Encoding.UTF8.GetBytes(text), password);
		}

		public static string Decode(byte[] bytes, string password = "")
		{
			return Encoding.UTF8.GetString(Apply(bytes, password));
		}

		private static byte[] Apply(byte[] bytes, string password)
		{
			byte[] key = Encoding.UTF8.GetBytes(password + Salt);
			byte[] result = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				result[i] = (byte)(bytes[i] ^ key[i % key.Length]);
			}
			return result;
		}
	}
}
