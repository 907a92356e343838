/*
 * Runs engine helpers against the test host: the camera black-bar rectangle, scene-load progress
 * and the connectivity monitor. Screen size, reachability and the host are global, so the
 * constructor resets the host and Dispose restores a 1920×1080 screen and network access.
 */
using System;
using Renromex.Framework.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineTests : IDisposable
{
	public EngineTests()
	{
		EngineHost.Reset();
	}

	public void Dispose()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		EngineHost.Reset();
	}

	[Fact]
	public void CameraBlackBarPillarboxesOnlyWideScreens()
	{
		Screen.width = 2400;
		Screen.height = 1080;
		GameObject cameraObject = new GameObject("Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraBlackBar>();
		// The rect is centred, so x = (1 − 0.837) / 2 = 0.0815, and full height is kept.
		Assert.Equal(0.837f, camera.rect.width, 3);
		Assert.Equal(0.0815f, camera.rect.x, 3);
		Assert.Equal(1f, camera.rect.height, 3);

		// Clipped to the safe area's lower 90% it is still too wide, so it narrows about its centre.
		Rect clipped = CameraBlackBar.GetCameraRectX();
		Assert.Equal(0.837f * 0.9f, clipped.width, 3);
		Assert.Equal(0.5f, clipped.x + clipped.width / 2, 3);

		// At 1920 wide no bars are needed, and the full unit rect comes back.
		Screen.width = 1920;
		Rect narrow = CameraBlackBar.GetCameraRect();
		Assert.Equal(new Rect(0f, 0f, 1f, 1f), narrow);
	}

	/// <summary>
	/// A checker started with false holds the loaded scene: its coroutine ends at progress 1 while
	/// the old scene stays active, until showLoadedLevel. One started with true maps raw progress
	/// as p × 0.5 + 0.5, so 0.3 reads 0.65.
	/// </summary>
	[Fact]
	public void SceneLoadProgressMapsIntoTheUpperHalf()
	{
		SceneLoadProgressChecker held = new SceneLoadProgressChecker();
		Assert.Equal(0f, held.getProgress());
		held.startOperation(SceneManager.LoadSceneAsync("MenusScene"), false);
		System.Collections.IEnumerator waiting = held.ProgressChecker("MenusScene");
		for (int i = 0; i < 3; i++)
		{
			Assert.True(waiting.MoveNext());
			EngineHost.Frame(0.1f);
		}
		Assert.Equal(1f, held.getProgress(), 3);
		Assert.False(waiting.MoveNext());
		Assert.NotEqual("MenusScene", SceneManager.GetActiveScene().name);

		held.showLoadedLevel();
		EngineHost.Frame(0.1f);
		Assert.Equal(1f, held.getProgress(), 3);
		Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);

		SceneLoadProgressChecker shown = new SceneLoadProgressChecker();
		shown.startOperation(SceneManager.LoadSceneAsync("TitleScene"), true);
		EngineHost.Frame(0.1f);
		Assert.Equal(0.3f * 0.5f + 0.5f, shown.getProgress(), 3);
	}

	[Fact]
	public void InternetConnectivityNoticesBeingOfflineAtLaunchThenPollsEveryFourSeconds()
	{
		// Being offline at Create sets offlineSince at once. With the network back, a 1-second
		// frame still reports at least the 10 seconds set by hand. A further 3.5 seconds (4.5 in
		// all) passes the four-second poll, which resets the offline time to 0.
		Application.internetReachability = NetworkReachability.NotReachable;
		// Cleared so that Create builds the monitor again.
		InternetConnectivity.created = false;
		InternetConnectivity.Create();
		Assert.NotEqual(DateTime.MaxValue, InternetConnectivity.offlineSince);
		Assert.NotNull(GameObject.Find("InternetConnectivity"));

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		InternetConnectivity.offlineSince = DateTime.Now.AddSeconds(-10);
		EngineHost.Frame(1f);
		Assert.True(InternetConnectivity.OfflineTime() >= 10);
		EngineHost.Frame(3.5f);
		Assert.Equal(0d, InternetConnectivity.OfflineTime());
	}
}
