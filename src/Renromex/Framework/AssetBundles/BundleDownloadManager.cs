using System;

namespace Renromex.Framework.AssetBundles
{
	public class BundleDownloadManager : NKDontDestroySingleton<BundleDownloadManager>
	{
		public bool IsDone()
		{
			throw new NotImplementedException();
		}

		public void CacheNonBundleModePaths()
		{
			throw new NotImplementedException();
		}

		public void StartDownload()
		{
			throw new NotImplementedException();
		}

		public string GetStatus()
		{
			throw new NotImplementedException();
		}

		public float GetProgress()
		{
			throw new NotImplementedException();
		}
	}
}
