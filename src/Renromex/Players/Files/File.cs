using System;

namespace Renromex.Players.Files
{
	public class File<T>
	{
		public T Content { get; private set; }

		public void SetContentAndSave(T content)
		{
			throw new NotImplementedException();
		}
	}
}
