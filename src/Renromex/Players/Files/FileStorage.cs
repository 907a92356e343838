using System;
using Renromex.Players.Utils;

namespace Renromex.Players.Files
{
	public static class FileStorage
	{
		public static File<T> Load<T>(string name, PasswordGenerator passwordGenerator = null)
		{
			throw new NotImplementedException();
		}
	}
}
