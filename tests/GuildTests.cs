/*
 * Drives guild features end to end on a real profile: each test instance points saves at its own
 * temporary folder, clears the in-memory guild store, signs a platform player in and runs frames
 * until Main reports the result of initialisation. The tests then change guild membership through
 * GuildData and check the stored guild records, or build a hidden menu scene by reflection and
 * click its buttons to check listing, sorting, searching, error display and the terms dialog.
 * Dispose undoes the static state and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using OnlineService;
using Secure;
using UnityEngine;
using Xunit;

public class GuildTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can restore the save path for the tests that run after this one.
	/// </summary>
	private readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// A fresh folder per test instance, so saved profiles never leak from one test into another.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), "guild-tests-" + Guid.NewGuid().ToString("N"));
	private readonly PlayerProfile profile;

	public GuildTests()
	{
		EngineHost.Reset();
		Application.persistentDataPath = folder;
		// Guild records and the controller's system are static, so both are replaced before every
		// test.
		Guilds.Clear();
		GuildController.guildSystem = new GuildSystem();

		// A Kongregate player signs in at start-up, so their member info reaches the guild service.
		TKProfileService.onKong = true;
		KongregateAPIBehaviour.Init();
		// A unique user id per run, so each test signs in as a new member.
		KongregateAPIBehaviour.instance.userId = "kong-" + Guid.NewGuid().ToString("N");
		KongregateAPIBehaviour.instance.username = "Guild Keeper";
		KongregateAPIBehaviour.instance.gameAuthToken = "kong-auth";
		Main main = new GameObject("Main").AddComponent<Main>();
		EngineHost.Frame(0.02f);
		main.Initialise();
		// Up to 500 frames of 0.02 s (10 simulated seconds) for initialisation to report; HasValue
		// means a result has arrived.
		for (int frame = 0; frame < 500 && !main.initialiseSucceeded.HasValue; frame++)
		{
			EngineHost.Frame(0.02f);
		}
		// Assert.True on a nullable bool fails both on false and on no result within the frame
		// limit.
		Assert.True(main.initialiseSucceeded);
		profile = PlayerProfile.Instance;
	}

	public void Dispose()
	{
		TKProfileService.onKong = false;
		Guilds.Error = null;
		Guilds.Clear();
		GuildController.guildSystem = new GuildSystem();
		// Releasing the profile drops the cached instance, so the next test loads a fresh one.
		PlayerProfile.Release();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			// Recursive delete, because the profile saves files inside the folder.
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// Expected strings are read from the localization data, so assertions do not depend on the
	/// wording of one language.
	/// </summary>
	private static string Text(string key)
	{
		return Localization.Instance.GetText(key);
	}

	// Builds a behaviour as the scene holds it, on a hidden object: every empty public object field gets
	// its own child object (with the field's component).
	private static T Wired<T>(GameObject go) where T : Component
	{
		// Unity delays Awake on an inactive object, so the fields are filled before the behaviour
		// first runs.
		go.SetActive(false);
		T behaviour = go.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Only empty fields of Unity object types are filled; fields the component already
			// set, and plain data fields, are left alone.
			if (field.GetValue(behaviour) == null && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
			{
				GameObject child = new GameObject(field.Name);
				child.transform.SetParent(go.transform, false);
				// A GameObject field receives the child itself; any other field receives a new
				// component of the field's type, added to the child through the generic
				// AddComponent.
				field.SetValue(behaviour, field.FieldType == typeof(GameObject) ? child : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(child, null));
			}
		}
		return behaviour;
	}

	// The guilds menu with its pane prefab and a placeholder pane, the menus holder with the dialogs it
	// opens, and the guild controller. The guilds menu wakes with the scene and is hidden.
	private static GuildsMenu Scene()
	{
		Menus menus = new GameObject("Menus").AddComponent<Menus>();
		menus.confirmDialog = Wired<ConfirmDialog>(new GameObject("ConfirmDialog"));
		menus.otherGuildMenu = Wired<OtherGuildMenu>(new GameObject("OtherGuildMenu"));
		menus.createGuildDialog = Wired<CreateGuildDialog>(new GameObject("CreateGuildDialog"));

		// The pane prefab is wired while inactive and then activated, so copies made from it start
		// active.
		GameObject prefab = Wired<GuildPane>(EngineHost.Prefab("GuildPane")).gameObject;
		prefab.SetActive(true);
		GuildsMenu guildsMenu = Wired<GuildsMenu>(new GameObject("GuildsMenu"));
		guildsMenu.guildPanePrefab = prefab;
		// A pane already sits under the content before the menu first runs.
		UnityEngine.Object.Instantiate(prefab).transform.SetParent(guildsMenu.content.transform, false);
		guildsMenu.gameObject.SetActive(true);
		guildsMenu.gameObject.SetActive(false);

		GuildController controller = Wired<GuildController>(new GameObject("GuildController"));
		// The controller gets its menu before it is activated, so its startup code can see it.
		controller.guildsMenu = guildsMenu;
		controller.gameObject.SetActive(true);
		// Runs one frame so the startup work of the newly active objects finishes before a test
		// opens the menu.
		EngineHost.Frame(0.02f);
		return guildsMenu;
	}

	// Names on the shown panes, with their rank when there is one.
	private static List<string> Shown(GuildsMenu menu)
	{
		List<string> shown = new List<string>();
		// Hidden panes are skipped; Trim drops the leading space when a pane has no rank text.
		foreach (Transform child in menu.content.transform)
		{
			if (child.gameObject.activeSelf)
			{
				GuildPane pane = child.gameObject.GetComponent<GuildPane>();
				shown.Add((pane.lblRank.text + " " + pane.lblName.text).Trim());
			}
		}
		return shown;
	}

	/// <summary>
	/// Returns the first visible pane with exactly that name, or null when none is shown.
	/// </summary>
	private static GuildPane Pane(GuildsMenu menu, string name)
	{
		foreach (Transform child in menu.content.transform)
		{
			GuildPane pane = child.gameObject.GetComponent<GuildPane>();
			if (child.gameObject.activeSelf && pane.lblName.text == name)
			{
				return pane;
			}
		}
		return null;
	}

	// Another player's member record, as their game saves it.
	private static void Member(string guildID, int prestige, bool pending = false)
	{
		// A random id makes each call a separate member, so repeated calls for one guild add
		// members instead of replacing one.
		Guilds.SaveMember(new Guilds.Member() { LiNKID = Guid.NewGuid().ToString("N"), Name = "Other", Level = 5, Prestige = prestige, GuildID = guildID, Pending = pending });
	}

	private static Guild Listed(string guildID)
	{
		List<Guild> listed = null;
		// Lists both joinable statuses; the callback has to run before ListGuilds returns, or the
		// Find below runs on null.
		GuildController.guildSystem.ListGuilds(true, new List<GuildStatus> { GuildStatus.OpenToJoin, GuildStatus.ApplyToJoin }, false, guilds => listed = guilds);
		return listed.Find(guild => guild.guildID == guildID);
	}

	[Fact]
	public void JoiningAGuildCreditsTheQuestTellsTheChatAndSavesTheMember()
	{
		GuildChatController chat = new GameObject("Chat").AddComponent<GuildChatController>();
		string wolves = Guilds.Create("Iron Wolves", "OpenToJoin");
		string bears = Guilds.Create("Stone Bears", "ApplyToJoin");
		GuildData guildData = profile.guildData;
		// Set first so the chat checks below depend only on membership.
		guildData.is13OrOlder = true;

		// Applying: a pending member, not yet in the guild, credited once the guild accepts.
		guildData.SetGuildID(bears, true);
		Assert.False(guildData.IsInGuild());
		Assert.False(guildData.IsPlayerAllowedToChat());
		Assert.False(profile.quests.joinedAGuild);
		Assert.Null(chat.Room);
		Assert.Equal(1, Listed(bears).numMembersPending);
		// Acceptance turns the pending application into membership, credits the quest and moves
		// the chat into the guild's room.
		guildData.GuildJoinRequestAccepted();
		Assert.True(guildData.IsInGuild());
		Assert.True(profile.quests.joinedAGuild);
		Assert.Equal(bears, chat.Room);
		Assert.Equal(1, Listed(bears).numMembers);
		Assert.Equal(0, Listed(bears).numMembersPending);

		profile.heroBattleData.AddPrestige(30);
		// Prestige gained by the player is carried into the guild's listed prestige.
		Assert.Equal(30, Listed(bears).prestige);

		// Joining another guild: the quest again, the chat moves, and the prestige score starts over.
		profile.quests.joinedAGuild = false;
		guildData.SetGuildID(wolves);
		Assert.True(profile.quests.joinedAGuild);
		Assert.Equal(wolves, chat.Room);
		Assert.Equal(0, profile.heroBattleData.GetPrestige());
		// Moving to another guild removes the player from the old one.
		Assert.Equal(0, Listed(bears).numMembers);
		Assert.Equal(1, Listed(wolves).numMembers);
		Assert.Equal(0, Listed(wolves).prestige);
		// After the cached profile is dropped, the guild id comes back from the saved data.
		PlayerProfile.Release();
		Assert.Equal(wolves, PlayerProfile.Instance.guildData.guildID);

		// Under 13: a member, but not allowed to chat.
		PlayerProfile.Instance.guildData.is13OrOlder = false;
		PlayerProfile.Instance.guildData.SetGuildID(bears);
		Assert.True(PlayerProfile.Instance.guildData.IsInGuild());
		Assert.False(PlayerProfile.Instance.guildData.IsPlayerAllowedToChat());
		// A player under 13 still joins, but the chat leaves its room.
		Assert.Null(chat.Room);
	}

	[Fact]
	public void LeavingLocksJoiningFromTheSecondLeaveAndAKickLocksThatGuild()
	{
		string wolves = Guilds.Create("Iron Wolves", "OpenToJoin");
		GuildData guildData = profile.guildData;
		guildData.SetGuildID(wolves);
		guildData.LeaveGuild();
		Assert.Null(guildData.guildID);
		// The first leave sets no lock; the date stays at its default value.
		Assert.Equal(default(DateTime), guildData.cantJoinGuildUntil);

		guildData.SetGuildID(wolves);
		guildData.LeaveGuild();
		// The second leave locks joining for 24 hours of server time; five seconds of slack covers
		// the time taken by the test.
		Assert.Equal(TimeUtils.ServerTimeUTC.AddHours(24), guildData.cantJoinGuildUntil, TimeSpan.FromSeconds(5));
		Assert.Equal(0, Listed(wolves).numMembers);

		guildData.SetGuildID(wolves);
		guildData.KickedFromGuild(wolves);
		Assert.Null(guildData.guildID);
		Assert.Equal(wolves, guildData.kickedGuildID);
		Assert.Equal(TimeUtils.ServerTimeUTC.AddHours(24), guildData.cantJoinKickedGuildUntil, TimeSpan.FromSeconds(5));
		// Still two after the kick, so a kick is not counted as a leave.
		Assert.Equal(2, guildData.guildLeaveCount);
	}

	[Fact]
	public void GuildsMenuListsSortsSearchesAndOpensGuilds()
	{
		string wolves = Guilds.Create("Iron Wolves", "OpenToJoin");
		string fist = Guilds.Create("Iron Fist", "ApplyToJoin");
		string full = Guilds.Create("Full House", "ApplyToJoin");
		string moon = Guilds.Create("Silver Moon", "OpenToJoin");
		Member(wolves, 40);
		Member(fist, 70);
		Member(moon, 10);
		// Fills the guild's pending list to its limit.
		for (int i = 0; i < Guild.maxPendingMembers; i++)
		{
			Member(full, 0, true);
		}
		GuildsMenu menu = Scene();

		menu.Open();
		Assert.True(menu.gameObject.activeSelf);
		Assert.True(menu.createGuildBtn.gameObject.activeSelf);
		Assert.Equal(Text("GuildsDlg.SortBy") + "\n" + Text("GuildsDlg.SortByOpenToJoin"), menu.sortBtnTxt.text);
		Assert.Equal(new[] { "Iron Wolves", "Silver Moon" }, Shown(menu));

		menu.sortBtn.onClick.Invoke();
		// The second sort mode shows apply-to-join guilds, and the guild whose pending list is
		// full is left out.
		Assert.Equal(new[] { "Iron Fist" }, Shown(menu));
		menu.sortBtn.onClick.Invoke();
		Assert.Equal(Text("GuildsDlg.SortBy") + "\n" + Text("GuildsDlg.SortByTopRanking"), menu.sortBtnTxt.text);
		// Top ranking lists all four guilds by prestige (70, 40, 10, 0) and puts a rank before
		// each name.
		Assert.Equal(new[] { "1 Iron Fist", "2 Iron Wolves", "3 Silver Moon", "4 Full House" }, Shown(menu));
		Assert.Equal("70", Pane(menu, "Iron Fist").lblPrestige.text);

		menu.searchInput.text = "irn";
		// A frame passes so the menu can react to the new search text; a three-letter text leaves
		// Go disabled and a four-letter one enables it.
		EngineHost.Frame(0.1f);
		Assert.False(menu.goBtn.interactable);
		menu.searchInput.text = "iron";
		EngineHost.Frame(0.1f);
		Assert.True(menu.goBtn.interactable);
		menu.searchInput.text = "irn wolvs";
		menu.goBtn.onClick.Invoke();
		// Misspelled words still match; the result is ranked by how well it matches, so Iron
		// Wolves comes first.
		Assert.Equal(new[] { "1 Iron Wolves", "2 Iron Fist" }, Shown(menu));

		Pane(menu, "Iron Fist").button.onClick.Invoke();
		// Opening another guild's page leaves the guilds menu open behind it.
		Assert.True(Menus.Instance.otherGuildMenu.gameObject.activeSelf);
		Assert.Equal("Iron Fist", Menus.Instance.otherGuildMenu.lblName.text);
		Assert.True(menu.gameObject.activeSelf);

		profile.guildData.SetGuildID(wolves);
		Pane(menu, "Iron Wolves").button.onClick.Invoke();
		// Clicking the player's own guild closes the guilds menu instead.
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void DeletedAndDisabledGuildsAreSkippedButKeepTheirRank()
	{
		string first = Guilds.Create("First", "OpenToJoin");
		string deleted = Guilds.Create("Deleted", "OpenToJoin");
		string disabled = Guilds.Create("Disabled", "ApplyToJoin");
		string fourth = Guilds.Create("Fourth", "ApplyToJoin");
		Member(first, 4);
		Member(deleted, 3);
		Member(disabled, 2);
		Member(fourth, 1);
		Guilds.SetStatus(deleted, "Deleted");
		Guilds.SetStatus(disabled, "Disabled");
		GuildsMenu menu = Scene();
		profile.guildData.SetGuildID(first);

		// A guild member starts on top ranking, with back instead of create.
		menu.Open();
		Assert.False(menu.createGuildBtn.gameObject.activeSelf);
		Assert.True(menu.backBtn.gameObject.activeSelf);
		// The deleted and disabled guilds are hidden, but Fourth keeps rank 4, so ranks are
		// counted before the skipping.
		Assert.Equal(new[] { "1 First", "4 Fourth" }, Shown(menu));
	}

	[Fact]
	public void SortingWrapsAroundAndClearsTheSearch()
	{
		Guilds.Create("Iron Wolves", "OpenToJoin");
		GuildsMenu menu = Scene();
		menu.Open();
		string openToJoin = menu.sortBtnTxt.text;
		menu.searchInput.text = "iron";

		// Three clicks go through all three sort modes, and each click clears the search text.
		for (int i = 0; i < 3; i++)
		{
			menu.sortBtn.onClick.Invoke();
			Assert.Equal(string.Empty, menu.searchInput.text);
		}
		Assert.Equal(openToJoin, menu.sortBtnTxt.text);
		Assert.Equal(new[] { "Iron Wolves" }, Shown(menu));
	}

	[Fact]
	public void AFailedGuildCallShowsNoGuildFound()
	{
		GuildsMenu menu = Scene();
		// Any error value makes the guild call fail.
		Guilds.Error = "ERR_API_IS_NOT_AVAILABLE";
		menu.Open();
		Assert.True(menu.noGuildsObj.activeSelf);
		Assert.Equal(Text("GuildsDlg.NoGuildFound"), menu.noGuildsTxt.text);
		// The spinner has to be hidden on failure too, not only after a successful list.
		Assert.False(menu.guildListSpinner.activeSelf);
	}

	[Fact]
	public void TermsDialogAsksForAgeAndConsentThenOpensTheGuilds()
	{
		Guilds.Create("Iron Wolves", "OpenToJoin");
		GuildsMenu guildsMenu = Scene();
		GuildTnCsDialog dialog = Wired<GuildTnCsDialog>(new GameObject("GuildTnCsDialog"));
		ConfirmDialog confirm = Menus.Instance.confirmDialog;

		dialog.Open();
		// Pressing enter with no age chosen asks for the age first.
		dialog.enterGuildsBtn.onClick.Invoke();
		Assert.True(confirm.gameObject.activeSelf);
		Assert.Equal(Text("GuildTermsDlg.AgeRequiredPopup"), confirm.messageTxt.text);
		confirm.okBtn.onClick.Invoke();
		dialog.is12Tog.isOn = true;
		// With an age chosen but storage consent missing, the dialog asks for consent.
		dialog.enterGuildsBtn.onClick.Invoke();
		Assert.Equal(Text("GuildTermsDlg.AcceptTermsRequiredPopup"), confirm.messageTxt.text);
		confirm.okBtn.onClick.Invoke();

		// Twelve or younger: the restrictions first, then the guilds on Ok.
		dialog.storageTog.isOn = true;
		dialog.enterGuildsBtn.onClick.Invoke();
		Assert.Equal(Text("GuildTermsDlg.AgeLessThan13Restrictions\uFEFF"), confirm.messageTxt.text);
		Assert.False(guildsMenu.gameObject.activeSelf);
		// For a player of twelve or younger, the guilds open only when the restrictions message is
		// confirmed.
		confirm.okBtn.onClick.Invoke();
		Assert.False(dialog.gameObject.activeSelf);
		Assert.True(guildsMenu.gameObject.activeSelf);
		Assert.Equal(new[] { "Iron Wolves" }, Shown(guildsMenu));
		// Six simulated seconds pass so delayed saving can finish before the profile is reloaded
		// from disk.
		for (int frame = 0; frame < 3; frame++)
		{
			EngineHost.Frame(2f);
		}
		PlayerProfile.Release();
		Assert.True(PlayerProfile.Instance.guildData.acceptedGuildTermsAndConditions);
		Assert.False(PlayerProfile.Instance.guildData.is13OrOlder);

		// Thirteen or older goes straight to the guilds; a later Ok does not reopen them.
		guildsMenu.Close();
		dialog.Open();
		dialog.is13Tog.isOn = true;
		dialog.storageTog.isOn = true;
		dialog.enterGuildsBtn.onClick.Invoke();
		Assert.True(guildsMenu.gameObject.activeSelf);
		Assert.True(PlayerProfile.Instance.guildData.is13OrOlder);

		dialog.termsBtn.onClick.Invoke();
		dialog.privacyBtn.onClick.Invoke();
		// Each button opens one page, and the host records them in the order they were opened.
		Assert.Equal(new[] { "https://games.example/terms?mobile=0", "https://games.example/privacy_policy?mobile=0" }, EngineHost.OpenedUrls);
	}
}
