/*
 * Tests the profile service against a temporary persistent-data folder: saving and loading player
 * data, signing in with a token, resolving differing saves, logging out, converting saves from the
 * older PlayerPrefs layout, and the sign-in providers' tokens. Each test starts with an engine
 * reset and its own folder. Dispose clears the static sign-in settings, resets again, restores the
 * previous path and deletes the folder, so no player carries over between tests. Promises are
 * checked synchronously through Resolved and Rejected, which read the outcome right after
 * attaching Then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using Newtonsoft.Json;
using OnlineService;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.Players;
using Renromex.Players.Utils;
using RSG;
using UnityEngine;
using Xunit;

public class ProfileServiceTests : IDisposable
{
	/// <summary>
	/// The save test expects these obscured fields to serialize as plain JSON values, in
	/// declaration order, as in {"lordLevel":3,"volume":0.5,"name":"Keeper"}.
	/// </summary>
	public class Sample
	{
		public ObscuredInt lordLevel;
		public ObscuredFloat volume;
		public ObscuredString name;
	}

	/// <summary>
	/// Captured when the instance is built, so Dispose can restore the path that was in place
	/// before the test.
	/// </summary>
	private readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// A new GUID per test instance keeps each test's saved files apart; Dispose deletes the folder
	/// recursively.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), "profile-tests-" + Guid.NewGuid().ToString("N"));

	public ProfileServiceTests()
	{
		EngineHost.Reset();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		// The provider tests set these statics and the providers read them, so they are cleared
		// here for the next test.
		OnlineAccounts.Error = null;
		FB.AccessToken = null;
		FB.UserName = null;
		GameCenterManager.Player = null;
		GooglePlayManager.Instance.player = null;
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// Gives the value of a promise that has already resolved; a rejection fails the test, and a
	/// promise still pending leaves value at default(T) with no error.
	/// </summary>
	private static T Resolved<T>(IPromise<T> promise)
	{
		T value = default(T);
		Exception error = null;
		promise.Then(v => value = v, e => error = e);
		Assert.Null(error);
		return value;
	}

	/// <summary>
	/// The counterpart of Resolved: the test fails unless the promise has already been rejected,
	/// and the rejection is returned so its message can be checked.
	/// </summary>
	private static Exception Rejected<T>(IPromise<T> promise)
	{
		Exception error = null;
		promise.Then(v => { }, e => error = e);
		Assert.NotNull(error);
		return error;
	}

	/// <summary>
	/// A random user ID on each call means each sign-in is a user no earlier test has used, so it
	/// gets a new account.
	/// </summary>
	private static KongToken NewKongUser(string name)
	{
		return new KongToken() { UserID = Guid.NewGuid().ToString("N"), DisplayName = name, GameAuthToken = "auth" };
	}

	// The old PlayerPrefs value: Base64 of the Codec-encoded wrapper JSON, whose encodedContent is
	// Base64 of the Codec-encoded JSON of the content.
	private static string OldFormat(object content)
	{
		// A string passed in is serialized as a JSON string literal; the conversion test passes
		// the save JSON this way and expects Data to equal the unquoted text.
		string inner = Convert.ToBase64String(Codec.Encode(JsonConvert.SerializeObject(content)));
		return Convert.ToBase64String(Codec.Encode(JsonConvert.SerializeObject(new { v = 1, encodedContent = inner })));
	}

	[Fact]
	public void SaveWritesImportantSavesAtOnceAndOthersFromUpdateAfterThreeSeconds()
	{
		TKProfileService service = NKDontDestroySingleton<TKProfileService>.getSingleton();
		TKProfile player = Resolved(service.Load());

		// Passing true writes at once, so player.Data already holds the serialized Sample on the
		// next line.
		service.Save(new Sample() { lordLevel = 3, volume = 0.5f, name = "Keeper" }, true);
		Assert.Equal("{\"lordLevel\":3,\"volume\":0.5,\"name\":\"Keeper\"}", player.Data);

		service.Save(new Sample() { lordLevel = 4, volume = 0.25f, name = "Keeper" });
		// Frames of 2 s each: after two of them the data still holds level 3, and only the third
		// writes level 4. This fits counting the three seconds from the first frame rather than
		// from the immediate write.
		EngineHost.Frame(2f);
		EngineHost.Frame(2f);
		Assert.Equal(3, (int)service.Load<Sample>(player.Data).lordLevel);
		EngineHost.Frame(2f);

		// Clearing and loading again makes the checks read the player back through Load rather
		// than through the player object held earlier.
		service.Clear();
		Sample saved = service.Load<Sample>(Resolved(service.Load()).Data);
		Assert.Equal(4, (int)saved.lordLevel);
		Assert.Equal(0.25f, (float)saved.volume);
		Assert.Equal("Keeper", (string)saved.name);
	}

	[Fact]
	public void LoadWithATokenGivesTheLocalPlayerTheAccountAndItsSaveFollowsTheAccount()
	{
		TKProfileService service = NKDontDestroySingleton<TKProfileService>.getSingleton();
		Resolved(service.Load());
		service.Save(new Sample() { lordLevel = 5 }, true);
		string localSave = service.Player.Data;

		KongToken token = NewKongUser("Kong Keeper");
		TKProfile player = Resolved(service.Load(token));
		Assert.Equal("Kong Keeper", player.LiNKAccount.DisplayName);
		// The save made before signing in stays with the player once the account is attached.
		Assert.Equal(localSave, player.Data);
		// Signing in reuses the current slot instead of adding a second one.
		PlayerSlotInfo slot = Assert.Single(service.GetPlayerSlotsInfo());
		Assert.Equal(player.LiNKAccount.ID, slot.LiNKID);

		// Another device: signing in with the same user gives the same account and its uploaded save.
		Application.persistentDataPath = folder + "-other";
		// Resetting the engine with a different folder drops the local players, yet the same token
		// still resolves to the same account ID and save.
		EngineHost.Reset();
		TKProfile elsewhere = Resolved(NKDontDestroySingleton<TKProfileService>.getSingleton().Load(token));
		Assert.Equal(player.LiNKAccount.ID, elsewhere.LiNKAccount.ID);
		Assert.Equal(localSave, elsewhere.Data);
		// Dispose deletes only the main folder, so the extra folder is removed here.
		Directory.Delete(folder + "-other", true);
	}

	[Fact]
	public void SignInResolvesDifferingSavesByKeeperLevel()
	{
		KongToken token = NewKongUser("Keeper");
		TKProfileService service = NKDontDestroySingleton<TKProfileService>.getSingleton();
		Resolved(service.Load(token));
		service.Save(new Sample() { lordLevel = 5 }, true);

		Application.persistentDataPath = folder + "-other";
		EngineHost.Reset();
		TKProfileService other = NKDontDestroySingleton<TKProfileService>.getSingleton();
		Resolved(other.Load());
		other.Save(new Sample() { lordLevel = 2 }, true);
		// Set before the token load, because that load is where the local level 2 save and the
		// account's level 5 save meet. The expected result keeps the higher level.
		other.GetDataConflictResolver = () => Promise<DataConflictResolver<string>>.Resolved(TKDataConflictResolver.Instance);
		TKProfile merged = Resolved(other.Load(token));
		Assert.Equal(5, (int)other.Load<Sample>(merged.Data).lordLevel);
		Directory.Delete(folder + "-other", true);
	}

	[Fact]
	public void LogOutKeepsTheAccountSlotAndTheNextLoadGivesANewLocalPlayer()
	{
		TKProfileService service = NKDontDestroySingleton<TKProfileService>.getSingleton();
		string linkID = Resolved(service.Load(NewKongUser("Keeper"))).LiNKAccount.ID;

		// LogOut leaves no current player until the next Load.
		service.LogOut();
		Assert.Null(service.Player);
		TKProfile local = Resolved(service.Load());
		Assert.Null(local.LiNKAccount);

		List<PlayerSlotInfo> slots = service.GetPlayerSlotsInfo();
		// The account's slot is kept but not current, and the new local player without an account
		// is the current slot.
		Assert.Equal(2, slots.Count);
		Assert.Contains(slots, slot => slot.LiNKID == linkID && !slot.IsCurrent);
		Assert.Contains(slots, slot => slot.LiNKID == null && slot.IsCurrent);
	}

	[Fact]
	public void ConvertOldToNewMovesAnOldPlayerPrefsSaveIntoFileStorage()
	{
		Guid fileID = Guid.NewGuid();
		Guid unreadable = Guid.NewGuid();
		// The index maps "current" to a readable player and "local" to one whose identity is a
		// plain JSON string instead of an Identity object, so its conversion fails.
		PlayerPrefs.SetString("player-index-LIVE", OldFormat(new Dictionary<string, Guid>() { { "current", fileID }, { "local", unreadable } }));
		PlayerPrefs.SetString(fileID + "-identity", OldFormat(new Identity() { LiNKID = "old-link-id", DisplayName = "Old Keeper" }));
		PlayerPrefs.SetString(fileID + "-TKProfile.Save", OldFormat("{\"lordLevel\":9}"));
		PlayerPrefs.SetString(unreadable + "-identity", OldFormat("not an identity"));
		List<string> errors = new List<string>();
		// Collects only error-level log messages, to check that the failed conversion is reported.
		Application.logMessageReceived += (message, stackTrace, type) => { if (type == LogType.Error) errors.Add(message); };

		// TKProfileService.Awake converts the old save before the service loads anything.
		TKProfileService service = NKDontDestroySingleton<TKProfileService>.getSingleton();
		// Every key of the readable player is removed, the index included, although one listed
		// player could not be converted.
		Assert.False(PlayerPrefs.HasKey("player-index-LIVE"));
		Assert.False(PlayerPrefs.HasKey(fileID + "-identity"));
		Assert.False(PlayerPrefs.HasKey(fileID + "-TKProfile.Save"));
		// The save that could not be read is reported and kept.
		Assert.Contains(errors, error => error.StartsWith("player " + unreadable + " not converted"));
		Assert.True(PlayerPrefs.HasKey(unreadable + "-identity"));

		// The converted player loads from file storage with its save and its account ID and
		// display name.
		TKProfile player = Resolved(service.Load());
		Assert.Equal("{\"lordLevel\":9}", player.Data);
		Assert.Equal("old-link-id", player.LiNKAccount.ID);
		Assert.Equal("Old Keeper", player.LiNKAccount.DisplayName);
	}

	[Fact]
	public void EachSignInProviderAnswersWithATokenFromItsSettings()
	{
		FB.AccessToken = "fb-access";
		FB.UserName = "Face Keeper";
		// Each provider builds its token from the static settings set just before it.
		FacebookToken facebook = Resolved(new FacebookAuthProvider().AskForAuthToken());
		Assert.Equal(new[] { "fb-access", "Face Keeper" }, new[] { facebook.Token, facebook.DisplayName });

		GameCenterManager.Player = new GK_Player() { Id = "gc-1", DisplayName = "Center Keeper" };
		GameCenterToken gameCenter = Resolved(new GameCenterAuthProvider().AskForAuthToken());
		Assert.Equal(new[] { "gc-1", "Center Keeper" }, new[] { gameCenter.Id, gameCenter.DisplayName });

		GooglePlayManager.Instance.player = new GooglePlayerTemplate() { playerId = "gp-1", name = "Play Keeper" };
		GooglePlayToken googlePlay = Resolved(new GooglePlayAuthProvider().AskForAuthToken());
		Assert.Equal(new[] { "gp-1", "Play Keeper" }, new[] { googlePlay.PlayerID, googlePlay.DisplayName });

		// The Steam provider rejects with this message.
		Assert.Equal("steam disabled", Rejected(new SteamAuthProvider().AskForAuthToken()).Message);
	}

	[Fact]
	public void WithNobodySignedInProvidersGiveNoToken()
	{
		// Dispose clears these settings after every test, so with none set each provider rejects.
		Assert.Contains("cancelled", Rejected(new FacebookAuthProvider().AskForAuthToken()).Message);
		Assert.Contains("no player", Rejected(new GameCenterAuthProvider().AskForAuthToken()).Message);
		Assert.Contains("no player", Rejected(new GooglePlayAuthProvider().AskForAuthToken()).Message);
	}
}
