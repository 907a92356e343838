using System;

namespace Renromex.Players.Utils
{
	/// <summary>
	/// Makes the password of an encoded file from its parts, in order; the callers pass null for
	/// the first two parts, and the last gives the app ID as a string.
	/// </summary>
	public class PasswordGenerator
	{
		private object firstPart;
		private object secondPart;
		private Func<string> getLastPart;

		public PasswordGenerator(object firstPart, object secondPart, Func<string> getLastPart)
		{
			this.firstPart = firstPart;
			this.secondPart = secondPart;
			this.getLastPart = getLastPart;
		}

		public string Generate()
		{
			return string.Concat(firstPart, secondPart, getLastPart == null ? null : getLastPart());
		}
	}
}
