/*
 * Drives the menu layer through the test engine host: menu stacking and Escape, the confirm
 * dialog, screen-fit helpers, small audio and effect behaviours, ads, the campaign list and its
 * image cache, options, the language picker, lord level-up rewards and the rate-us prompt. Most
 * tests start the game through StartUp, which needs Main's initialisation to succeed before the
 * menus holder is built. Frames are advanced with EngineHost.Frame so that timers, deferred saves,
 * destroys and scene reloads actually run. The fake devices and services keep static state, so the
 * constructor clears their recorded plays and counters, and Dispose resets settings, screen,
 * volumes and the profile for the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using OnlineService;
using Renromex.Framework;
using Renromex.Players.Caching;
using Renromex.Players.LocalStorage;
using Secure;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : IDisposable
{
	readonly string previousPath = Application.persistentDataPath;
	readonly string folder = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid().ToString("N"));

	public MenuTests()
	{
		EngineHost.Reset();
		Application.persistentDataPath = folder;
		// The fakes record into static lists and counters that outlive a test. Clearing them here
		// makes assertions count only this test's sounds, image requests, prompts and ads.
		AudioDevice.Played.Clear();
		ImageServer.Requests = 0;
		MobileNativeRateUs.Shown = 0;
		AdNetwork.Shown.Clear();
	}

	public void Dispose()
	{
		// The profile is released and every static setting a test may change is put back before
		// the host reset, so no value leaks into the next test.
		PlayerProfile.Release();
		LanguageManager.Instance.ChangeLanguage("en");
		TKProfileService.onNK = false;
		TKProfileService.preventSaving = false;
		PlaySessionConflictScreen.created = false;
		Server.SkuSettings.Clear();
		ImageServer.Error = null;
		AdNetwork.ReadyAds.Clear();
		MobileNativeRateUs.Answer = MNDialogResult.REMIND;
		Screen.fullScreen = true;
		Screen.width = 1920;
		Screen.height = 1080;
		CanvasScalerUtil.sharedMatchWidthOrHeight = 0f;
		SoundManager.SetSFXVolume(1f);
		AudioDevice.MusicVolume = 1f;
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	// Starts the game through Main as the title scene does, then puts the menus scene's controller
	// and menus holder in place.
	static Menus StartUp()
	{
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		// The controller object drives the profile's per-frame updates, which the campaign and
		// options tests depend on.
		new GameObject("GameController").AddComponent<GameController>();
		return BuildMenus();
	}

	/// <summary>
	/// Runs count frames of deltaTime seconds each, so Frames(35, 1f) moves game time on by 35
	/// seconds.
	/// </summary>
	static void Frames(int count, float deltaTime = 0.1f)
	{
		for (int frame = 0; frame < count; frame++)
		{
			EngineHost.Frame(deltaTime);
		}
	}

	static Menus BuildMenus()
	{
		Menus menus = TestHost.Build<Menus>();
		menus.gameObject.SetActive(true);
		return menus;
	}

	static List<string> Sounds()
	{
		// Returns only the sound names, in play order; the volumes stay in AudioDevice.Played.
		return AudioDevice.Played.ConvertAll(played => played.sound);
	}

	/// <summary>
	/// Records the name of each menu that hands input back to this one, so a test can check which
	/// hide calls ReturnShow. The tests read button to see whether the menu currently takes input.
	/// </summary>
	class RecordingMenu : Menu
	{
		public Button button;
		public List<string> returns = new List<string>();

		public override void ReturnShow(Menu menuReturnedFrom)
		{
			returns.Add(menuReturnedFrom.name);
		}
	}

	[Fact]
	public void HidingTheTopMenuGivesInputBackToTheOneBelowAndEscapeClosesTheTopOnly()
	{
		Menus menus = BuildMenus();
		RecordingMenu first = TestHost.Build<RecordingMenu>(menus.transform);
		RecordingMenu second = TestHost.Build<RecordingMenu>(menus.transform);
		RecordingMenu third = TestHost.Build<RecordingMenu>(menus.transform);
		first.name = "first";
		second.name = "second";
		third.name = "third";
		Button locked = TestHost.Build<Button>(first.transform);
		locked.gameObject.SetActive(true);
		locked.interactable = false;

		// Each Show puts its menu on top and makes the menus below it non-interactable.
		first.Show();
		second.Show();
		third.Show();
		Assert.False(first.button.interactable);
		Assert.False(second.button.interactable);
		Assert.True(third.button.interactable);

		// Hiding the top menu calls ReturnShow on the menu now on top, passing the hidden menu,
		// and gives that menu input again.
		third.Hide();
		Assert.Equal(new[] { "third" }, second.returns);
		Assert.True(second.button.interactable);
		Assert.False(third.gameObject.activeSelf);

		// A menu hidden from under another hands nothing back.
		third.Show();
		second.Hide();
		Assert.Empty(first.returns);
		Assert.False(first.button.interactable);
		third.Hide();
		second.Show();
		// first is on top again and regains input. The locked button stays off, because giving
		// input back does not enable a button that was disabled before its menu lost input.
		first.Show();
		Assert.True(first.button.interactable);
		Assert.False(locked.interactable);

		// Escape is handled during the frame and hides only the top menu, first, so second
		// receives first in ReturnShow.
		Input.Press(KeyCode.Escape);
		EngineHost.Frame(0.1f);
		Assert.False(first.gameObject.activeSelf);
		Assert.True(second.gameObject.activeSelf);
		Assert.Equal(new[] { "third", "first" }, second.returns);
		Assert.True(second.button.interactable);
	}

	[Fact]
	public void EachQuitClickHooksOneYesNoPairThatEitherAnswerUnhooks()
	{
		Menus menus = BuildMenus();
		OptionsMenu options = TestHost.Build<OptionsMenu>();

		// QuitClicked opens the confirm dialog in yes/no form, which hides the OK button.
		options.QuitClicked();
		Assert.True(menus.confirmDialog.gameObject.activeSelf);
		Assert.Equal("Quit Game", menus.confirmDialog.messageTxt.text);
		Assert.False(menus.confirmDialog.okBtn.gameObject.activeSelf);
		menus.confirmDialog.noBtn.onClick.Invoke();
		Assert.False(menus.confirmDialog.gameObject.activeSelf);
		Assert.False(EngineHost.QuitCalled);

		// A later unrelated Yes must not quit, which shows that No removed the quit handler.
		menus.confirmDialog.ShowYesNo("Another question");
		menus.confirmDialog.yesBtn.onClick.Invoke();
		Assert.False(EngineHost.QuitCalled);

		// After two quit clicks a single Yes quits. The next unrelated Yes does not quit, so no
		// quit handler is left hooked.
		options.QuitClicked();
		options.QuitClicked();
		menus.confirmDialog.yesBtn.onClick.Invoke();
		Assert.True(EngineHost.QuitCalled);

		EngineHost.QuitCalled = false;
		menus.confirmDialog.ShowYesNo("Another question");
		menus.confirmDialog.yesBtn.onClick.Invoke();
		Assert.False(EngineHost.QuitCalled);
	}

	[Fact]
	public void BlackBarsAndCanvasMatchFitTheScreen()
	{
		// On a 2400x1080 screen the uvRect shows 0.837 of the texture's width, and x = (1 - 0.837)
		// / 2 = 0.0815 centres that window.
		Screen.width = 2400;
		Screen.height = 1080;
		RawImage image = TestHost.Build<RawImage>();
		image.gameObject.AddComponent<RawImageBlackBar>();
		image.gameObject.SetActive(true);
		Assert.Equal(0.837f, image.uvRect.width, 3);
		Assert.Equal(0.0815f, image.uvRect.x, 3);

		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		CanvasScalerUtil inView = NewCanvas(camera, 2f);
		CanvasScalerUtil pastTheLeftEdge = NewCanvas(camera, -20f);
		// A canvas with no target takes the shared match value computed by the others. Dispose
		// resets that value because it is static.
		CanvasScalerUtil withoutTarget = NewCanvas(camera, 0f);
		withoutTarget.target = null;
		EngineHost.Frame(0.1f);
		// The target at x = 2 is in view, so no width/height match is applied.
		Assert.Equal(0f, inView.GetComponent<CanvasScaler>().matchWidthOrHeight);
		// This camera does not follow the canvas, so the match climbs until it stops at 1.
		Assert.True(pastTheLeftEdge.val >= 1f && pastTheLeftEdge.val < 1.02f);
		Assert.Equal(pastTheLeftEdge.val, withoutTarget.GetComponent<CanvasScaler>().matchWidthOrHeight);
	}

	/// <summary>
	/// Each canvas gets its own target transform at targetX on the x axis, seen through the given
	/// camera.
	/// </summary>
	static CanvasScalerUtil NewCanvas(Camera camera, float targetX)
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();
		CanvasScalerUtil util = canvas.AddComponent<CanvasScalerUtil>();
		util.targetCamera = camera;
		util.target = new GameObject("Target").transform;
		util.target.position = new Vector3(targetX, 0f, 0f);
		return util;
	}

	[Fact]
	public void HelperBehavioursPlayForwardAndRelay()
	{
		AnimatorHelper animatorHelper = new GameObject("Animated").AddComponent<AnimatorHelper>();
		// The cast value records no sound; only the UI_CLICK1 call does.
		animatorHelper.PlayAudio((AudioEffectType)28);
		animatorHelper.PlayAudio(AudioEffectType.UI_CLICK1);
		Assert.Equal(new[] { "UI_CLICK1" }, Sounds());

		// A change after a quiet spell sounds on the second frame, then every 0.25 s while changes go on.
		Slider slider = new GameObject("Slider").AddComponent<Slider>();
		slider.gameObject.AddComponent<SoundOnSliderChanged>();
		EngineHost.Frame(0.5f);
		slider.value = 0.5f;
		EngineHost.Frame(0.1f);
		// Sounds still holds the earlier UI_CLICK1, so a count of one means the first frame after
		// the change plays nothing.
		Assert.Single(Sounds());
		EngineHost.Frame(0.1f);
		Assert.Equal("UI_UNSELECT1", Sounds()[1]);
		EngineHost.Frame(0.5f);
		// Two half-second frames with no further change add nothing.
		EngineHost.Frame(0.5f);
		Assert.Equal(2, Sounds().Count);

		ParticlePlayer particles = new GameObject("Particles").AddComponent<ParticlePlayer>();
		particles.particleSystems = new[] { new GameObject("A").AddComponent<ParticleSystem>(), new GameObject("B").AddComponent<ParticleSystem>(), new GameObject("C").AddComponent<ParticleSystem>() };
		// PlayAllBut(1) starts A and C, and Pause(0) then pauses A. Index 3 is past the three
		// systems, so that call changes nothing and only C ends up playing.
		particles.ParticleSystemPlayAllBut(1);
		particles.ParticleSystemPause(0);
		particles.ParticleSystemPlay(3);
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(particles.particleSystems, system => system.isPlaying));
		Assert.True(particles.particleSystems[0].isPaused);

		ParticleSpawner spawner = new GameObject("Spawner").AddComponent<ParticleSpawner>();
		spawner.prefab = EngineHost.Prefab("Spark").transform;
		// Spawn instantiates the prefab under the spawner, and Unity names the copy with the
		// (Clone) suffix.
		spawner.Spawn();
		Assert.Equal("Spark(Clone)", spawner.transform.GetChild(0).name);

		GameObject shownInPlayer = new GameObject("Shown");
		shownInPlayer.SetActive(false);
		GameObject holder = new GameObject("Holder");
		holder.SetActive(false);
		holder.AddComponent<OnlyInPlayer>().objects = new[] { shownInPlayer };
		holder.AddComponent<OnlyInDebugMode>();
		// On activation, OnlyInPlayer switches its listed objects on, while OnlyInDebugMode
		// switches its own holder off.
		holder.SetActive(true);
		Assert.True(shownInPlayer.activeSelf);
		Assert.False(holder.activeSelf);

		ScrollRectEventHandler scrollRect = new GameObject("Scroll").AddComponent<ScrollRectEventHandler>();
		ScrollBarEventHandler scrollBar = scrollRect.gameObject.AddComponent<ScrollBarEventHandler>();
		List<string> drags = new List<string>();
		scrollRect.OnBeginDragEvent += () => drags.Add("rect begin");
		scrollBar.OnEndDragEvent += () => drags.Add("bar end");
		// Both handlers sit on one object but each raises only its own events, so each
		// subscription fires once, in call order.
		scrollRect.OnBeginDrag(new PointerEventData());
		scrollRect.OnEndDrag(new PointerEventData());
		scrollBar.OnBeginDrag(new PointerEventData());
		scrollBar.OnEndDrag(new PointerEventData());
		Assert.Equal(new[] { "rect begin", "bar end" }, drags);
	}

	[Fact]
	public void ButtonAndToggleAudioPlayEachClickUntilDestroyed()
	{
		Button button = new GameObject("Button").AddComponent<Button>();
		button.gameObject.AddComponent<ButtonAudio>().clickVolume = 0.5f;
		Toggle toggle = new GameObject("Toggle").AddComponent<Toggle>();
		toggle.gameObject.AddComponent<ToggleAudio>();
		// ButtonAudio plays UI_CLICK1 at its clickVolume. ToggleAudio plays UI_CLICK3 at full
		// volume on every change of isOn, both on and off.
		button.onClick.Invoke();
		toggle.isOn = true;
		toggle.isOn = false;
		Assert.Equal(new[] { ("UI_CLICK1", 0.5f), ("UI_CLICK3", 1f), ("UI_CLICK3", 1f) }, AudioDevice.Played);

		UnityEngine.Object.Destroy(button.gameObject);
		UnityEngine.Object.Destroy(toggle.gameObject);
		// Destroy takes effect only after the frame. After that, neither control adds a sound, so
		// the audio handlers go with their objects.
		EngineHost.Frame(0.1f);
		button.onClick.Invoke();
		toggle.isOn = true;
		Assert.Equal(3, AudioDevice.Played.Count);
	}

	[Fact]
	public void MemoryOverlayShowsMBThenKBAndTheReservedHeapInDetail()
	{
		MemoryTracer tracer = new GameObject("Memory").AddComponent<MemoryTracer>();
		tracer.text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
		// The text is refreshed on frames, so each change is checked after one.
		EngineHost.Frame(0.1f);
		Assert.Matches(@"^\d+\.\d MB$", tracer.text.text);
		// ToggleKB switches the unit to KB. ToggleDetailView then adds the reserved heap size,
		// also in KB.
		tracer.ToggleKB();
		EngineHost.Frame(0.1f);
		Assert.Matches(@"^\d+\.\d KB$", tracer.text.text);
		tracer.ToggleDetailView();
		EngineHost.Frame(0.1f);
		Assert.Matches(@"^\d+\.\d KB / \d+\.\d KB reserved$", tracer.text.text);
	}

	[Fact]
	public void AnAdPlaysOnlyWhenItsNetworkHasOneReadyAndTheWebConnectorsAreAskedFirst()
	{
		AdsHelper ads = NKDontDestroySingleton<AdsHelper>.getSingleton();
		ads.Init();
		ads.AddKongConnector();
		List<bool> answers = new List<bool>();
		// No ad is ready yet, so the callback gets false.
		ads.ShowRewardedIfReady((shown, error) => answers.Add(shown), "Interstitial");
		AdNetwork.ReadyAds.UnionWith(new[] { "device:rewarded", "kongregate:rewarded", "device:interstitial" });
		// Both networks now have a rewarded ad ready. The connector added by AddKongConnector is
		// asked first, so its ad shows, and the placement is appended to the recorded name.
		ads.ShowRewardedIfReady((shown, error) => answers.Add(shown), "Interstitial");
		// The interstitial routine is run to its end by hand rather than through frames. It has no
		// placement, hence the empty last part of its recorded name.
		System.Collections.IEnumerator interstitial = ads.ShowInterstitialIfReady();
		while (interstitial.MoveNext())
		{
		}
		Assert.Equal(new[] { false, true }, answers);
		Assert.Equal(new[] { "kongregate:rewarded:Interstitial", "device:interstitial:" }, AdNetwork.Shown);
	}

	/// <summary>
	/// Collects T from direct children only. A child without T adds null, so list positions stay
	/// aligned with the hierarchy.
	/// </summary>
	static List<T> Children<T>(GameObject parent) where T : Component
	{
		List<T> children = new List<T>();
		foreach (Transform child in parent.transform)
		{
			children.Add(child.GetComponent<T>());
		}
		return children;
	}

	[Fact]
	public void CampaignMenuListsAvailableCampaignsEventsFirstAndOpensUnlockedMaps()
	{
		// The second reward event is set to end 30 seconds from now. The edited settings are then
		// served for the game's app, SKU and environment key.
		JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "SKUSettings.json")));
		settings["rewardEvents"][1]["endDate"] = DateTime.UtcNow.AddSeconds(30).ToString("o");
		Server.SkuSettings[(TKProfileService.APP_ID, TKProfileService.SKU_ID, TKProfileService.ENVIRONMENT)] = settings.ToString();
		// The cards share one image cache for the whole run; this test starts it empty.
		typeof(CampaignPane).GetField("cache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new PromiseCache());
		Menus menus = StartUp();
		CampaignPanel panel = TestHost.Build<CampaignPanel>(menus.transform);
		panel.campPanePrefab.gameObject.AddComponent<Button>();

		// Opening plays UI_OPENCAMPAIGN, and at this point only Greenvale has a card.
		panel.Open();
		Assert.Equal("UI_OPENCAMPAIGN", Sounds()[^1]);
		Assert.Equal("Campaigns", panel.lblTitle.text);
		Assert.Equal(new[] { "Greenvale" }, Children<CampaignPane>(panel.content).ConvertAll(card => card.campaignTitleTxt.text));

		foreach (AdventureData adventure in PlayerProfile.Instance.GetCampaign(1).adventureData)
		{
			adventure.modesCompleted[(int)Difficulty.Normal] = true;
		}
		// Past the daily reset, the profile's next update gives the cleared campaign its daily chest.
		PlayerProfile.Instance.dailyChests.dailyChestResetTime = TimeUtils.ServerTimeUTC.AddMinutes(-1);
		// The first frame lets the profile's update run past the reset. Refresh then rebuilds the
		// cards, which are read after the next frame.
		EngineHost.Frame(0.1f);
		panel.Refresh();
		EngineHost.Frame(0.1f);
		List<CampaignPane> cards = Children<CampaignPane>(panel.content);
		// The event campaign is listed first, then the regular campaigns, with the locked dynamic
		// campaign still shown at the end.
		Assert.Equal(new[] { "Harvest Festival", "Greenvale", "Ashen Hills", "Crypt of Shadows" }, cards.ConvertAll(card => card.campaignTitleTxt.text));
		Assert.True(cards[0].glowObj.activeSelf);
		// About 30 seconds remain, less the frames already run, so the timer reads 0:29 or
		// thereabouts. StartsWith avoids pinning the exact second.
		Assert.StartsWith("Ends in 0:2", cards[0].eventCampaignTimerTxt.text);
		// Greenvale, cleared on Normal, hides its bronze chest but keeps silver and gold. The
		// daily ruby chest appears only on the cleared campaign.
		Assert.Equal(new[] { false, true, true }, new[] { cards[1].bronzeChest.activeSelf, cards[1].silverChest.activeSelf, cards[1].goldChest.activeSelf });
		Assert.True(cards[1].rubyChest.activeSelf);
		Assert.False(cards[2].rubyChest.activeSelf);

		// The dynamic campaign needs keeper level 5: its card is locked, says why while pressed, and
		// shows its locked image from the image server.
		CampaignPane crypt = cards[3];
		Assert.False(crypt.GetComponent<Button>().interactable);
		crypt.popupDisplayer.popup.SetActive(false);
		crypt.popupDisplayer.OnPointerDown(new PointerEventData());
		Assert.True(crypt.popupDisplayer.popup.activeSelf);
		Assert.Equal("Locked", crypt.popupDisplayer.titleTxt.text);
		Assert.Equal("Unlocks at Keeper Level 5", crypt.popupDisplayer.messageTxt.text);
		crypt.popupDisplayer.OnPointerUp(new PointerEventData());
		Assert.False(crypt.popupDisplayer.popup.activeSelf);
		// Pressing an unlocked card shows no popup.
		cards[1].popupDisplayer.popup.SetActive(false);
		cards[1].popupDisplayer.OnPointerDown(new PointerEventData());
		Assert.False(cards[1].popupDisplayer.popup.activeSelf);
		Assert.NotNull(crypt.dynamicImg.texture);
		// Exactly one request so far: the locked image was fetched once.
		Assert.Equal(1, ImageServer.Requests);

		cards[1].PaneClicked();
		Assert.True(menus.mapMenu.gameObject.activeSelf);
		Assert.Equal("Greenvale", menus.mapMenu.campaignNameTxt.text);
		menus.mapMenu.BackClicked();
		// Opening by id enters the map only when that campaign can be played: 4 leaves the map
		// closed, while 2 opens Ashen Hills.
		panel.Open(4);
		Assert.False(menus.mapMenu.gameObject.activeSelf);
		panel.Open(2);
		Assert.Equal("Ashen Hills", menus.mapMenu.campaignNameTxt.text);
		menus.mapMenu.BackClicked();

		// 35 seconds of game time pass the event's 30-second end, and its card destroys itself.
		// The == null check uses Unity's test for destroyed objects.
		Frames(35, 1f);
		Assert.True(cards[0] == null);
		panel.Refresh();
		EngineHost.Frame(0.1f);
		cards = Children<CampaignPane>(panel.content);
		Assert.Equal(new[] { "Greenvale", "Ashen Hills", "Crypt of Shadows" }, cards.ConvertAll(card => card.campaignTitleTxt.text));
		Assert.NotNull(cards[2].dynamicImg.texture);
		// The rebuilt crypt card takes its image from the static cache, so the request count stays
		// at one.
		Assert.Equal(1, ImageServer.Requests);
	}

	[Fact]
	public void ImageCacheForgetsAFailedLoadAndUsesTheStoredCopyWhileOffline()
	{
		GameController host = new GameObject("GameController").AddComponent<GameController>();
		string url = "https://images.example/campaigns/crypt.png";
		PromiseCache cache = new PromiseCache();
		List<object> results = new List<object>();
		// Each load asks the cache for the crypt entry through a loader that keeps a local copy of
		// what it downloads. One frame lets the coroutine finish and the promise settle.
		void Load(Cache from)
		{
			from.Get("crypt", 60f, new LocalStorageBackedHttpDataLoader(url, host.StartCoroutine).SetUp()).Then(bytes => results.Add(bytes), reason => results.Add(reason.Message));
			EngineHost.Frame(0.1f);
		}

		ImageServer.Error = "503 Service Unavailable";
		// The first load fails with the server's error, and that failure is not kept: the second
		// load through the same cache asks the server again and gets the bytes.
		Load(cache);
		ImageServer.Error = null;
		Load(cache);
		ImageServer.Error = "503 Service Unavailable";
		// A fresh cache with the server failing again still yields the bytes, from the local copy
		// stored by the second load. All three loads reached the server.
		Load(new PromiseCache());
		Assert.Equal("503 Service Unavailable", results[0]);
		Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Images", "crypt.png")), results[1]);
		Assert.Equal(results[1], results[2]);
		Assert.Equal(3, ImageServer.Requests);
	}

	[Fact]
	public void OptionsSaveTheSettingsOpenTheirDialogsReloadForTheScreenAndFollowSignIn()
	{
		TKProfileService.onNK = true;
		Menus menus = StartUp();
		OptionsMenu options = TestHost.Build<OptionsMenu>(menus.transform);
		// The test wires the sliders to the menu's volume setters, so moving a slider goes through
		// SetMusicVol or SetSoundVol.
		options.musicSlider.onValueChanged.AddListener(value => options.SetMusicVol());
		options.soundSlider.onValueChanged.AddListener(value => options.SetSoundVol());

		options.Open();
		Assert.Equal("Options", options.lblTitle.text);
		Assert.Equal("Off", options.showCombatActionsTxt.text);
		Assert.Equal("flag-en", options.languageIcon.sprite.name);
		Assert.True(options.LogIn.activeSelf);
		Assert.Equal(1f, options.musicSlider.value);

		// The music volume reaches the audio device at once. The sound change plays UI_CLICK2 at
		// the new volume of 0.5.
		options.musicSlider.value = 0.25f;
		options.soundSlider.value = 0.5f;
		options.showCombatActionsBtn.onClick.Invoke();
		Assert.Equal("On", options.showCombatActionsTxt.text);
		Assert.True(PlayerProfile.Instance.options.showCombatActions);
		Assert.Equal(0.25f, AudioDevice.MusicVolume);
		Assert.Equal(("UI_CLICK2", 0.5f), AudioDevice.Played[^1]);
		// The profile is written later; 40 frames of 0.1 s give the save time to reach the
		// service's player data.
		Frames(40);
		JObject saved = JObject.Parse(NKDontDestroySingleton<TKProfileService>.getSingleton().Player.Data);
		Assert.Equal(0.25f, (float)saved["musicVolume"]);
		Assert.Equal(0.5f, (float)saved["soundVolume"]);

		options.showTipsBtn.onClick.Invoke();
		Assert.Equal(new[] { "Heroes of the same class combine for a bonus.", "Stunned enemies cannot dodge." }, Children<TextMeshProUGUI>(menus.gameTipsDialog.content).ConvertAll(tip => tip.text));
		menus.gameTipsDialog.closeBtn.onClick.Invoke();
		options.showLanguagesBtn.onClick.Invoke();
		Assert.True(menus.languagePickDialog.gameObject.activeSelf);
		// One entry per supported language, eight in all, matching the list checked in the picker
		// test.
		Assert.Equal(8, menus.languagePickDialog.container.transform.childCount);
		menus.languagePickDialog.closeBtn.onClick.Invoke();

		// Sign-in is read from the web page's cookies. A frame of 2.1 s lets the menu notice them
		// and swap the log-in control for the signed-in one.
		WebPage.Cookies["loggedin"] = "1";
		WebPage.Cookies["user"] = "web-42";
		WebPage.Cookies["name"] = "Web Keeper";
		WebPage.Cookies["token"] = "web-token";
		EngineHost.Frame(2.1f);
		Assert.True(options.LoggedIn.activeSelf);
		Assert.False(options.LogIn.activeSelf);

		// Leaving full screen reloads the scene, so within 10 frames the options menu has been
		// destroyed.
		options.UpdateFullScreenClicked();
		Assert.False(Screen.fullScreen);
		Assert.Equal("Off", options.lblFullScreenOn.text);
		Frames(10);
		Assert.True(options == null);

		// A new menu must be built after the reload. Choosing resolution 0 sets the screen width
		// and reloads again.
		options = TestHost.Build<OptionsMenu>(BuildMenus().transform);
		options.Open();
		options.cboResolution_changed(0);
		Assert.Equal(Screen.resolutions[0].width, Screen.width);
		Frames(10);
		Assert.True(options == null);
	}

	[Fact]
	public void LanguagePickerMarksTheCurrentLanguageAndPickingOneChangesTheTexts()
	{
		LanguagePickDialog dialog = StartUp().languagePickDialog;
		dialog.Open();
		List<FlagPane> panes = Children<FlagPane>(dialog.container);
		// Eight languages are listed, with English marked as current.
		Assert.Equal(new[] { "Deutsch", "English", "español", "français", "Bahasa Indonesia", "italiano", "português (Brasil)", "Türkçe" }, panes.ConvertAll(pane => pane.nameTxt.text));
		Assert.Equal(new[] { false, true, false, false, false, false, false, false }, panes.ConvertAll(pane => pane.selectLanguageBtn.isOn));
		Assert.Equal("flag-pt-BR", panes[6].flagImg.sprite.name);
		Assert.Equal("Language", dialog.titleTxt.text);

		// Back clears the flag panes on the next frame and hides the dialog.
		dialog.BackClicked();
		EngineHost.Frame(0.1f);
		Assert.Equal(0, dialog.container.transform.childCount);
		Assert.False(dialog.gameObject.activeSelf);

		dialog.Open();
		// Turning on the Deutsch pane stores de in the profile and reloads the scene. The old
		// dialog is destroyed within 10 frames, and a fresh one shows German text with Deutsch
		// marked.
		Children<FlagPane>(dialog.container)[0].selectLanguageBtn.isOn = true;
		Assert.Equal("de", PlayerProfile.Instance.currentLanguage);
		Frames(10);
		Assert.True(dialog == null);
		dialog = BuildMenus().languagePickDialog;
		dialog.Open();
		Assert.Equal("Sprache", dialog.titleTxt.text);
		Assert.True(Children<FlagPane>(dialog.container)[0].selectLanguageBtn.isOn);
	}

	[Fact]
	public void LordLevelUpClaimsEachRewardAndShowsAnUnlockedFeatureFirst()
	{
		Menus menus = StartUp();
		PlayerProfile profile = PlayerProfile.Instance;
		profile.lordLevel = 4;
		LordLevelUpDialog dialog = TestHost.Build<LordLevelUpDialog>(menus.transform);

		// Level 4 with only level 1 claimed leaves three rewards. Opening claims the level 2
		// reward first, so the dialog shows its 100 food and the claimed level moves to 2.
		dialog.Open();
		Assert.Equal("2", dialog.lordLevelTxt.text);
		Assert.Equal("100", dialog.rewardFoodTxt.text);
		Assert.Equal(2, (int)profile.rewardClaimedForLordLevel);
		Assert.Equal("UI_LEVELUP", Sounds()[^1]);
		Assert.True(dialog.levelUpDialogAnimator.GetBool("Enter"));
		// A click starts the exit animation. The animation's end, called by hand below, moves on
		// to the next reward.
		dialog.DialogClicked();
		Assert.True(dialog.levelUpDialogAnimator.GetBool("Exit"));

		// The exit animation's end calls OnAnimFinished.
		dialog.OnAnimFinished();
		Assert.Equal("3", dialog.lordLevelTxt.text);
		// An unseen feature unlock is shown before the next level. The feature dialog marks Heroic
		// Missions seen and disables the whole-menu button until OK, which then claims and shows
		// level 4.
		dialog.OnAnimFinished();
		FeatureUnlock heroicMissions = profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions);
		Assert.True(menus.featureUnlockedDialog.gameObject.activeSelf);
		Assert.Equal("Heroic Missions are now open!", menus.featureUnlockedDialog.featureTxt.text);
		Assert.True(heroicMissions.seen);
		Assert.False(dialog.wholeMenuBtn.interactable);

		menus.featureUnlockedDialog.okBtn.onClick.Invoke();
		Assert.Equal("4", dialog.lordLevelTxt.text);
		Assert.True(dialog.wholeMenuBtn.interactable);
		Assert.False(profile.HasLordRewards());

		// With no rewards left, an unseen unlock is still shown, and its OK now closes the
		// level-up dialog.
		heroicMissions.seen = false;
		dialog.OnAnimFinished();
		menus.featureUnlockedDialog.okBtn.onClick.Invoke();
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void RateUsAsksOnEveryTenthMissionUntilRatedAndRemindAsksAgain()
	{
		StartUp();
		RateUsHelper helper = NKDontDestroySingleton<RateUsHelper>.getSingleton();
		ThingToSaveSpendingAndMissions missions = NKDontDestroySingleton<ThingToSaveSpendingAndMissions>.getSingleton();
		List<bool> answers = new List<bool>();

		// The prompt is only considered on multiples of ten missions: at 7 it answers false
		// without showing, and at 10 it shows.
		missions.MissionPlayedCount = 7;
		helper.RateUs(answers.Add);
		missions.MissionPlayedCount = 10;
		// A REMIND answer does not mark the profile rated, so the callback gets false.
		helper.RateUs(answers.Add);
		Assert.Equal(1, MobileNativeRateUs.Shown);
		Assert.False(PlayerProfile.Instance.rated);

		// A RATED answer at 20 returns true and marks the profile rated. At 30 the prompt is no
		// longer shown and the callback gets false.
		MobileNativeRateUs.Answer = MNDialogResult.RATED;
		missions.MissionPlayedCount = 20;
		helper.RateUs(answers.Add);
		missions.MissionPlayedCount = 30;
		helper.RateUs(answers.Add);
		Assert.Equal(2, MobileNativeRateUs.Shown);
		Assert.True(PlayerProfile.Instance.rated);
		Assert.Equal(new[] { false, false, true, false }, answers);
	}
}
