/*
 * Tests loading the SKU settings, the bundle downloader that takes its list from them, and the
 * timer synced to the test server's clock. Each test starts with an engine reset and a new folder.
 * Dispose clears the server's registered settings documents, its error and its clock offset, so
 * none of them carry into another test.
 */
using System;
using System.IO;
using OnlineService;
using Renromex.Framework.AssetBundles;
using Renromex.Framework.LiNK.SKU;
using UnityEngine;
using Xunit;

public class SettingsTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));

	public SettingsTests()
	{
		EngineHost.Reset();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		Server.SkuSettings.Clear();
		Server.Error = null;
		Server.TimeOffset = TimeSpan.Zero;
		EngineHost.Reset();
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// With a document, registers it under the profile service's app, SKU and environment before
	/// loading; with null, whatever the server already holds is loaded. Assert.True fails on a null
	/// bool?, so a load that has not called back yet fails the test.
	/// </summary>
	static SKUSettingsManager LoadSettings(string document = null)
	{
		if (document != null)
		{
			Server.SkuSettings[(TKProfileService.APP_ID, TKProfileService.SKU_ID, TKProfileService.ENVIRONMENT)] = document;
		}
		SKUSettingsManager manager = NKDontDestroySingleton<SKUSettingsManager>.getSingleton();
		bool? loaded = null;
		manager.Load((exception, success) => loaded = success);
		Assert.True(loaded);
		return manager;
	}

	[Fact]
	public void BundlesDownloadOverFramesIntoTheCache()
	{
		LoadSettings();
		BundleDownloadManager bundles = NKDontDestroySingleton<BundleDownloadManager>.getSingleton();
		Assert.False(bundles.IsDone());

		bundles.StartDownload();
		// With two bundles the status counts from one and progress is finished over total: 0 of 2
		// gives 0, and after one 0.1 s frame 1 of 2 gives 0.5.
		Assert.Equal("Downloading content 1 of 2", bundles.GetStatus());
		Assert.Equal(0f, bundles.GetProgress());
		EngineHost.Frame(0.1f);
		Assert.Equal("Downloading content 2 of 2", bundles.GetStatus());
		Assert.Equal(0.5f, bundles.GetProgress());
		Assert.False(bundles.IsDone());
		EngineHost.Frame(0.1f);
		Assert.True(bundles.IsDone());
		// The finished bundle is written under "bundles" in the persistent-data folder.
		Assert.True(File.Exists(Path.Combine(folder, "bundles", "heroes-1.bundle")));

		// A fresh start finds the cache complete and downloads nothing.
		EngineHost.Reset();
		LoadSettings();
		Assert.True(NKDontDestroySingleton<BundleDownloadManager>.getSingleton().IsDone());
	}

	[Fact]
	public void MissingBundleStopsTheDownloadWithItsError()
	{
		// The second bundle is missing on the server, so only the first can finish.
		LoadSettings("{ versions: { minimum: 1 }, gameConfig: {}, bundles: [ 'heroes-1.bundle', 'lost-1.bundle' ] }");
		BundleDownloadManager bundles = NKDontDestroySingleton<BundleDownloadManager>.getSingleton();

		bundles.StartDownload();
		for (int i = 0; i < 5; i++)
		{
			EngineHost.Frame(0.1f);
		}

		// Five frames are more than two bundles need, yet the download stays at 1 of 2 (progress
		// 0.5) and the status holds the server's 404 error.
		Assert.False(bundles.IsDone());
		Assert.Equal(0.5f, bundles.GetProgress());
		Assert.Equal("Couldn't download lost-1.bundle: 404 Not Found: lost-1.bundle", bundles.GetStatus());
	}

	[Fact]
	public void TimerRunsOnFromTheServerTime()
	{
		LoadSettings("{ versions: { minimum: 1 }, gameConfig: { dailyResetTimeUTCOffsetHours: 8 }, bundles: [] }");
		// The offset makes server time now 2030-01-01 10:00 UTC; the hour-long frame moves it to
		// 11:00, checked within five seconds.
		Server.TimeOffset = new DateTime(2030, 1, 1, 10, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
		bool? started = null;
		NKDontDestroySingleton<NKTimer>.getSingleton().Init(success => started = success);
		Assert.True(started);

		EngineHost.Frame(3600f);
		Assert.Equal(new DateTime(2030, 1, 1, 11, 0, 0), TimeUtils.ServerTimeUTC, TimeSpan.FromSeconds(5));
		// Reset at 08:00 UTC: past it at 11:00, so the next one is tomorrow's.
		Assert.Equal(new DateTime(2030, 1, 2, 8, 0, 0), TimeUtils.GetNextMidnightDateTime());
	}

	[Fact]
	public void TimerFailsWhenTheServiceIsUnavailable()
	{
		// With the server answering this error, Init reports failure.
		Server.Error = "ERR_API_IS_NOT_AVAILABLE";
		bool? started = null;
		NKDontDestroySingleton<NKTimer>.getSingleton().Init(success => started = success);
		Assert.False(started);
	}
}
