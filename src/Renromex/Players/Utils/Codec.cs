using System;

namespace Renromex.Players.Utils
{
	public static class Codec
	{
		public static string Decode(byte[] bytes)
		{
			throw new NotImplementedException();
		}
	}
}
