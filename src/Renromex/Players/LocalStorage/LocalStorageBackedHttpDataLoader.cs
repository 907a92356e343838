using System;
using System.Collections;
using UnityEngine;

namespace Renromex.Players.LocalStorage
{
	public class LocalStorageBackedHttpDataLoader
	{
		private string url;
		private Func<IEnumerator, Coroutine> startCoroutine;

		public LocalStorageBackedHttpDataLoader(string url, Func<IEnumerator, Coroutine> startCoroutine)
		{
			this.url = url;
			this.startCoroutine = startCoroutine;
		}

		public LocalStorageBackedHttpDataLoader SetUp()
		{
			throw new NotImplementedException();
		}
	}
}
