using System;

namespace Renromex.Players.Utils
{
	public class PasswordGenerator
	{
		private object a;
		private object b;
		private Func<string> c;

		// The only caller passes null for a and b, so their types are unknown; c gives the app ID
		// as a string.
		public PasswordGenerator(object a, object b, Func<string> c)
		{
			this.a = a;
			this.b = b;
			this.c = c;
		}
	}
}
