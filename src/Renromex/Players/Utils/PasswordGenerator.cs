using System;

namespace Renromex.Players.Utils
{
	/// <summary>
	/// Makes the password of an encoded file from its parts, in order; the only caller passes null
	/// for a and b, and c gives the app ID as a string.
	/// </summary>
	public class PasswordGenerator
	{
		private object a;
		private object b;
		private Func<string> c;

		public PasswordGenerator(object a, object b, Func<string> c)
		{
			this.a = a;
			this.b = b;
			this.c = c;
		}

		public string Generate()
		{
			return string.Concat(a, b, c == null ? null : c());
		}
	}
}
