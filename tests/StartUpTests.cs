/*
 * Drives the game's start-up end to end through TestHost and checks its results on Main's
 * initialise fields, the profile service's player, the player slots and the active scene. Each
 * test builds a Main, advances the engine with EngineHost.Frame, and sometimes changes Kongregate,
 * page-cookie or server state between frames. The tests share static state: platform flags, server
 * and account errors, SKU settings, the secure profile and persistentDataPath. A test sets what it
 * needs, and Dispose puts all of it back. Tests that stand for a second run call EngineHost.Reset
 * but keep the same data folder, so a save from the first start-up is read by the next.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OnlineService;
using Renromex.Framework.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so every test gets its own
/// temp folder and a reset engine.
/// </summary>
public class StartUpTests : IDisposable
{
	/// <summary>
	/// Read before the constructor points persistentDataPath at the temp folder, so Dispose can put
	/// the path back.
	/// </summary>
	private readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// A new GUID in "N" format for each instance keeps parallel or leftover runs from sharing save
	/// files.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), "start-up-tests-" + Guid.NewGuid().ToString("N"));

	public StartUpTests()
	{
		// Reset runs before the path change, so nothing from an earlier test keeps writing to its
		// old location.
		EngineHost.Reset();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		// Every static that a test may set is cleared here, so the next test starts from default
		// platform and server state.
		TKProfileService.onKong = false;
		TKProfileService.onNK = false;
		TKProfileService.onSteam = false;
		TKProfileService.preventSaving = false;
		PlaySessionConflictScreen.created = false;
		OnlineAccounts.Error = null;
		Server.Error = null;
		Server.SkuSettings.Clear();
		Secure.PlayerProfile.Release();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		// The folder exists only if something was saved, so deletion is guarded; the recursive
		// delete also removes save files inside it.
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	private static TKProfileService Service
	{
		get { return NKDontDestroySingleton<TKProfileService>.getSingleton(); }
	}

	/// <summary>
	/// Error texts are compared with the localization table rather than fixed strings, so the tests
	/// do not depend on the wording.
	/// </summary>
	private static string Text(string key)
	{
		return Localization.Instance.GetText(key);
	}

	[Fact]
	public void DefaultStartUpCompletesThenTheNextRunLoadsTheSavedPlayer()
	{
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		Assert.Equal("Complete", main.initialiseStage);
		Assert.Equal(1f, main.initialiseProgress);
		Assert.Equal("TKMain", main.name);
		Assert.Null(Service.Player.LiNKAccount);
		// Allows five seconds of drift between the fake server clock and the time the start-up
		// recorded.
		Assert.Equal(Server.GetTime(), TimeUtils.ServerTimeUTC, TimeSpan.FromSeconds(5));
		Service.Player.Data = "saved by the first run";
		Service.Player.Save();

		// Only the engine is reset; persistentDataPath still points at this test's folder, so the
		// second start-up finds the first run's save.
		EngineHost.Reset();
		Assert.True(TestHost.StartUp().initialiseSucceeded);
		Assert.Equal("saved by the first run", Service.Player.Data);
		// Loading the saved player must reuse its slot, not add a second one.
		Assert.Single(Service.GetPlayerSlotsInfo());
	}

	[Fact]
	public void StartUpStopsWithTheUpdateTextsBelowTheMinimumVersion()
	{
		// Starts from the shipped SKU settings and sets the minimum version to one above this
		// build, so this build is just too old.
		JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "SKUSettings.json")));
		settings["versions"]["minimum"] = BuildInfoSettings.Instance.buildNumber + 1;
		// Settings are keyed by the app, SKU and environment triple that the profile service asks
		// for.
		Server.SkuSettings[(TKProfileService.APP_ID, TKProfileService.SKU_ID, TKProfileService.ENVIRONMENT)] = settings.ToString();

		Main main = TestHost.StartUp();
		Assert.False(main.initialiseSucceeded);
		Assert.Equal(Text("TitleMenu.UpdateClient.Title"), main.initialiseErrorTitle);
		Assert.Equal(Text("TitleMenu.UpdateClient.Message"), main.initialiseErrorMessage);
	}

	[Fact]
	public void StartUpStopsWhenTheSettingsCannotBeLoaded()
	{
		// With a server error set, the settings fetch fails; the expected message is the fixed
		// text, a newline, the error, then a period.
		Server.Error = "503 Service Unavailable";

		Main main = TestHost.StartUp();
		Assert.False(main.initialiseSucceeded);
		Assert.Equal("Error", main.initialiseErrorTitle);
		Assert.Equal("SKU settings couldn't be loaded.\n503 Service Unavailable.", main.initialiseErrorMessage);
	}

	/// <summary>
	/// Resets the engine first, so callers start a fresh run and then fill the Kongregate instance
	/// with a signed-in user.
	/// </summary>
	private static void SignInKongregate()
	{
		EngineHost.Reset();
		KongregateAPIBehaviour.Init();
		KongregateAPIBehaviour.instance.userId = "kong-7";
		KongregateAPIBehaviour.instance.username = "Kong Keeper";
		KongregateAPIBehaviour.instance.gameAuthToken = "kong-auth";
	}

	[Fact]
	public void KongregateGuestPlaysLocallyAndASignedInUserGetsAnAccount()
	{
		// The flag must be set before start-up so that the Kongregate path is taken.
		TKProfileService.onKong = true;
		SignInKongregate();
		Assert.True(TestHost.StartUp().initialiseSucceeded);
		Assert.Equal("Kong Keeper", Service.Player.LiNKAccount.DisplayName);

		// A guest after a signed-in user: the account's slot is logged out and the sign-in hook set.
		EngineHost.Reset();
		KongregateAPIBehaviour.Init();
		KongregateAPIBehaviour.instance.userId = "";
		Assert.True(TestHost.StartUp().initialiseSucceeded);
		Assert.Null(Service.Player.LiNKAccount);
		// For a guest, start-up leaves the Kongregate login hook pointing at the account
		// controller's handler, so a later sign-in can be picked up.
		Assert.Equal(KongregateLiNKAccountController.LoginHandler, KongregateAPIBehaviour.instance.onLoginAction);

		SignInKongregate();
		// An account-service error during sign-in must end start-up with the maintenance texts,
		// not a generic error.
		OnlineAccounts.Error = "ERR_API_IS_NOT_AVAILABLE";
		Main main = TestHost.StartUp();
		Assert.False(main.initialiseSucceeded);
		Assert.Equal(Text("TitleMenu.Maintenance.Title"), main.initialiseErrorTitle);
		Assert.Equal(Text("TitleMenu.Maintenance.Message"), main.initialiseErrorMessage);
	}

	[Fact]
	public void AKongregateGuestWhoSignsInGetsTheAccountAfterTheTitleScene()
	{
		TKProfileService.onKong = true;
		KongregateAPIBehaviour.Init();
		Main main = TestHost.StartUp();
		Assert.Null(Service.Player.LiNKAccount);
		Service.Player.Data = "played as a guest";
		Service.Player.Save();

		KongregateAPIBehaviour.instance.userId = "kong-9";
		KongregateAPIBehaviour.instance.username = "Late Keeper";
		KongregateAPIBehaviour.instance.gameAuthToken = "kong-auth";
		// Calls the login hook as Kongregate would; ten 0.1-second frames then give the reload
		// time to reach the title scene.
		KongregateAPIBehaviour.instance.onLoginAction();
		for (int frame = 0; frame < 10; frame++)
		{
			EngineHost.Frame(0.1f);
		}
		Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
		// The same Main is initialised again, as the title scene would do after the reload.
		Assert.True(TestHost.Initialise(main).initialiseSucceeded);
		Assert.Equal("Late Keeper", Service.Player.LiNKAccount.DisplayName);
		Assert.Equal("played as a guest", Service.Player.Data);
		// The guest save becomes the account's save rather than a second slot.
		Assert.Single(Service.GetPlayerSlotsInfo());
	}

	/// <summary>
	/// Cookies that the page sets for a signed-in user; tests that need a different user overwrite
	/// "user" afterwards.
	/// </summary>
	private static void SignInOnThePage()
	{
		WebPage.Cookies["loggedin"] = "1";
		WebPage.Cookies["user"] = "web-42";
		WebPage.Cookies["name"] = "Web Keeper";
		WebPage.Cookies["token"] = "web-token";
	}

	[Fact]
	public void WebsiteLoginFollowsThePageCookies()
	{
		TKProfileService.onNK = true;
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		Assert.Null(Service.Player.LiNKAccount);

		SignInOnThePage();
		// A little over two seconds pass before the test expects the cookies to have been read and
		// the account signed in.
		EngineHost.Frame(2.1f);
		Assert.Equal("Web Keeper", Service.Player.LiNKAccount.DisplayName);
		Assert.Equal("web-42", TKProfileService.nkUserID);

		// A second tab takes over the session cookie: this one stops saving and shows the conflict.
		Assert.False(PlaySessionConflictScreen.created);
		// Changing the session cookie stands for another tab taking over; about a second later
		// this tab must show the conflict screen and stop saving.
		WebPage.Cookies["uniqueSeshNo"] = "-7";
		EngineHost.Frame(1.1f);
		Assert.True(PlaySessionConflictScreen.created);
		Assert.True(TKProfileService.preventSaving);

		// Clearing the cookies signs the user out: after two seconds start-up is undone
		// (initialiseSucceeded back to null), then the frames let the title scene load.
		WebPage.Cookies.Clear();
		EngineHost.Frame(2.1f);
		Assert.Null(main.initialiseSucceeded);
		for (int frame = 0; frame < 10; frame++)
		{
			EngineHost.Frame(0.1f);
		}
		Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);

		// Signed in on the page at start: the cookies give the token and the account at once.
		EngineHost.Reset();
		// Cookies set before start-up, so the account must be there as soon as start-up succeeds,
		// with no polling frames needed.
		SignInOnThePage();
		Assert.True(TestHost.StartUp().initialiseSucceeded);
		Assert.Equal("Web Keeper", Service.Player.LiNKAccount.DisplayName);
	}

	// A local player at level localLevel on the game's page signs in to an account whose save is at
	// level accountLevel; returns the account.
	private static OnlineAccounts.Account SignInMidGame(int localLevel, int accountLevel)
	{
		EngineHost.Reset();
		Secure.PlayerProfile.Release();
		TKProfileService.onNK = true;
		Assert.True(TestHost.StartUp().initialiseSucceeded);
		// Saves the local profile at localLevel before the sign-in, so there is a local save to
		// compare.
		Secure.PlayerProfile.Instance.lordLevel = localLevel;
		Secure.PlayerProfile.Instance.Save(true);

		// A fresh user id each call gives a new account with no save, so the two calls in a test
		// don't affect each other.
		string userID = Guid.NewGuid().ToString("N");
		OnlineAccounts.Account account = OnlineAccounts.SignIn("nkwebsite", userID, "Web Keeper", out string sessionID);
		JObject save = JObject.Parse(Service.Player.Data);
		save["lordLevel"] = accountLevel;
		// The account save holds the profile JSON encoded again as a JSON string; the tests read
		// it back with DeserializeObject<string> before parsing.
		OnlineAccounts.Upload(sessionID, JsonConvert.SerializeObject(save.ToString()));

		SignInOnThePage();
		WebPage.Cookies["user"] = userID;
		// Frames let the page cookies be polled, which signs in and compares the local and account
		// saves.
		EngineHost.Frame(2.1f);
		Assert.Equal("Web Keeper", Service.Player.LiNKAccount.DisplayName);
		return account;
	}

	[Fact]
	public void AWebsiteSignInMidGamePlaysOnFromTheFurtherSave()
	{
		// Local 4 against account 10: the profile switches to level 10, and saving afterwards
		// writes 10 to the account.
		OnlineAccounts.Account account = SignInMidGame(4, 10);
		Assert.Equal(10, (int)Secure.PlayerProfile.Instance.lordLevel);
		Secure.PlayerProfile.Instance.Save(true);
		Assert.Equal(10, (int)JObject.Parse(JsonConvert.DeserializeObject<string>(account.Save))["lordLevel"]);

		// Local 12 against account 10: the local profile is kept and the account's save already
		// holds 12 with no extra Save call.
		account = SignInMidGame(12, 10);
		Assert.Equal(12, (int)Secure.PlayerProfile.Instance.lordLevel);
		Assert.Equal(12, (int)JObject.Parse(JsonConvert.DeserializeObject<string>(account.Save))["lordLevel"]);
	}

	[Fact]
	public void SteamStartUpStopsWhenTheProviderRejects()
	{
		// The test expects Steam's rejection to stop start-up at the Steam check, with the
		// provider's message and no player loaded.
		TKProfileService.onSteam = true;
		Main main = TestHost.StartUp();
		for (int frame = 0; frame < 10; frame++)
		{
			EngineHost.Frame(0.02f);
		}
		Assert.False(main.initialiseSucceeded);
		Assert.Equal("steam disabled", main.initialiseErrorMessage);
		Assert.Equal("Checking Steam login", main.initialiseStage);
		Assert.Null(Service.Player);
	}

	[Fact]
	public void SceneLoadHelperLoadsOneSceneAtATime()
	{
		GameObject sceneObject = new GameObject("Loader");
		// LoadMenus starts a load first, so the helper's own LoadLevel call right after it is
		// expected to return null.
		sceneObject.AddComponent<TestTest>().LoadMenus();
		SceneLoadHelper helper = NKDontDestroySingleton<SceneLoadHelper>.getSingleton();
		Assert.Null(helper.LoadLevel("MenusScene"));
		for (int frame = 0; frame < 10; frame++)
		{
			EngineHost.Frame(0.1f);
		}
		Assert.Equal("MenusScene", helper.loadedLevel);
		Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);
		// Unity's == reports a destroyed object as null, so this shows the old scene's object went
		// away with the scene change.
		Assert.True(sceneObject == null);
		// Once the first load has finished, a new LoadLevel call returns a non-null result.
		Assert.NotNull(helper.LoadLevel("MenusScene"));
	}

	[Fact]
	public void SceneLoadersOpenTheirSceneOnceTheProfileHasLoaded()
	{
		// Two frames are enough for each loader to open its scene; the battle loader ends in the
		// priest battle scene.
		new GameObject("Battle").AddComponent<TestBattleLoader>();
		EngineHost.Frame(0.1f);
		EngineHost.Frame(0.1f);
		Assert.Equal("NewBattle-BattlePriest", SceneManager.GetActiveScene().name);

		new GameObject("Loader").AddComponent<LiNKSceneLoader>().sceneName = "MenusScene";
		EngineHost.Frame(0.1f);
		EngineHost.Frame(0.1f);
		Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);

		new GameObject("Login").AddComponent<LiNKLoginSceneLoader>().sceneName = "TitleScene";
		EngineHost.Frame(0.1f);
		EngineHost.Frame(0.1f);
		Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
	}
}
