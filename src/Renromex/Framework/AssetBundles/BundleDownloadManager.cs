using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Renromex.Framework.LiNK.SKU;
using UnityEngine;

namespace Renromex.Framework.AssetBundles
{
	/// <summary>
	/// Downloads the bundles that the SKU settings list from the content server, one a frame, into a cache under the
	/// persistent data path. A bundle already in the cache is not downloaded again; a new version has a new name.
	/// </summary>
	public class BundleDownloadManager : NKDontDestroySingleton<BundleDownloadManager>
	{
		private bool nonBundleMode;
		private int downloaded;
		private string status = string.Empty;
		private Coroutine download;

		private List<string> Bundles
		{
			get { return NKDontDestroySingleton<SKUSettingsManager>.getSingleton().Bundles; }
		}

		public bool IsDone()
		{
			if (nonBundleMode)
			{
				return true;
			}

			foreach (string bundle in Bundles)
			{
				if (!File.Exists(CachePath(bundle)))
				{
					return false;
				}
			}
			return true;
		}

		// In the editor the assets are read where they lie in the project, so nothing is downloaded.
		public void CacheNonBundleModePaths()
		{
			nonBundleMode = true;
		}

		public void StartDownload()
		{
			if (download != null)
			{
				StopCoroutine(download);
			}
			download = StartCoroutine(Download(Bundles));
		}

		public string GetStatus()
		{
			return status;
		}

		public float GetProgress()
		{
			return (float)downloaded / Bundles.Count;
		}

		// A failed bundle stops the download with its error as the status; StartDownload tries again.
		private IEnumerator Download(List<string> bundles)
		{
			downloaded = 0;
			for (int i = 0; i < bundles.Count; i++)
			{
				status = "Downloading content " + (i + 1) + " of " + bundles.Count;
				yield return null;

				string path = CachePath(bundles[i]);
				if (!File.Exists(path))
				{
					try
					{
						byte[] content = OnlineService.Server.GetContent(bundles[i]);
						Directory.CreateDirectory(Path.GetDirectoryName(path));
						File.WriteAllBytes(path, content);
					}
					catch (Exception e)
					{
						status = "Couldn't download " + bundles[i] + ": " + e.Message;
						download = null;
						yield break;
					}
				}
				downloaded = i + 1;
			}
			download = null;
		}

		private static string CachePath(string bundle)
		{
			return Path.Combine(Application.persistentDataPath, "bundles", bundle);
		}
	}
}
