using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using OnlineService;
using RSG;
using UnityEngine;

namespace Renromex.Players.LocalStorage
{
	/// <summary>
	/// Downloads a URL's bytes in a coroutine and keeps a copy in local storage; when the download
	/// fails the stored copy is used, so a once-seen image still shows offline.
	/// </summary>
	public class LocalStorageBackedHttpDataLoader
	{
		private string url;
		private Func<IEnumerator, Coroutine> startCoroutine;
		private string storedFile;

		public LocalStorageBackedHttpDataLoader(string url, Func<IEnumerator, Coroutine> startCoroutine)
		{
			this.url = url;
			this.startCoroutine = startCoroutine;
		}

		/// <summary>
		/// Picks the local storage file for the URL, named by the URL's hash.
		/// </summary>
		public LocalStorageBackedHttpDataLoader SetUp()
		{
			string folder = Path.Combine(Application.persistentDataPath, "LocalStorage");
			Directory.CreateDirectory(folder);
			storedFile = Path.Combine(folder, Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))));
			return this;
		}

		public IPromise<object> Load()
		{
			Promise<object> promise = new Promise<object>();
			startCoroutine(Download(promise));
			return promise;
		}

		private IEnumerator Download(Promise<object> promise)
		{
			// The answer comes on a later frame, as a web request's does.
			yield return null;
			byte[] bytes;
			try
			{
				bytes = ImageServer.Get(url);
			}
			catch (Exception e)
			{
				if (File.Exists(storedFile))
				{
					promise.Resolve(File.ReadAllBytes(storedFile));
				}
				else
				{
					promise.Reject(e);
				}
				yield break;
			}
			File.WriteAllBytes(storedFile, bytes);
			promise.Resolve(bytes);
		}
	}
}
