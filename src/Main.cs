/*
 * Runs game start-up as a coroutine and reports its progress, stage text and result through the
 * initialise properties. Initialise does one-time static setup, stops any earlier runs and starts
 * InitialiseEverything. That coroutine loads SKU settings, checks the minimum build, fetches
 * bundles, signs in for the detected platform, loads the profile and starts the timer, and it
 * waits on each asynchronous step by checking a nullable result every frame. A failing step sets
 * initialiseSucceeded to false with an error title and message and ends the coroutine.
 * ResetAndLoadTitleScreen stops the coroutines, clears profile state and reloads the title scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Renromex.Framework.AssetBundles;
using Renromex.Framework.LiNK.SKU;
using Renromex.Framework.Utils;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.LiNK.DataModels;
using Renromex.Players;
using Renromex.Players.Caching;
using Renromex.Players.Files;
using Renromex.Players.LocalStorage;
using Secure;
using UnityEngine;
using Identity = Renromex.LiNK.Identity;

public class Main : NKSingleton<Main>
{
	/// <summary>
	/// Null while start-up runs or before it starts, true once every step has passed, and false
	/// after a failure with initialiseErrorTitle and initialiseErrorMessage set.
	/// </summary>
	public Nullable<bool> initialiseSucceeded { get; private set; }
	public float initialiseProgress { get; private set; }
	public string initialiseStage { get; private set; }
	public string initialiseErrorTitle { get; private set; }
	public string initialiseErrorMessage { get; private set; }

	private Coroutine initialisationInProgress;
	private Coroutine pollForNKLoginRoutine;

	private void Start()
	{
		DontDestroyOnLoad(this);

		// The JavaScript in FetchNKLoginData sends its reply to an object named TKMain, so this
		// name has to match.
		name = "TKMain";
	}

	public void Initialise()
	{
		StaticInitialise();

		// Both coroutines are stopped first so that a repeated call restarts start-up instead of
		// running two copies.
		if (initialisationInProgress != null)
		{
			StopCoroutine(initialisationInProgress);
		}

		if (pollForNKLoginRoutine != null)
		{
			StopCoroutine(pollForNKLoginRoutine);
		}

		initialisationInProgress = StartCoroutine(InitialiseEverything());
	}

	private static bool staticInitialised;
	private static void StaticInitialise()
	{
		// A static flag makes this setup run once per process, even if Initialise is called again.
		if (staticInitialised)
		{
			return;
		}

		staticInitialised = true;

		Application.runInBackground = true;
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		Shader.EnableKeyword("UNITY_5_4_OR_NEWER");

		SA_Singleton<FlurryUnity>.Instance.Init();

		AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID("YOUR_APP_ID");

		NKDontDestroySingleton<AdsHelper>.getSingleton().Init();

		NKSingleton<Main>.Instance.gameObject.AddComponent<FirebaseHandler>();

		InternetConnectivity.Create();
	}

	private IEnumerator InitialiseEverything()
	{
		initialiseSucceeded = null;

		initialiseProgress = 0.09f;
		initialiseStage = Localization.Instance.GetText("TitleMenu.Status.Loading\uFEFF");
		yield return null;

		if (HTTPUpdateDelegator.Instance == null)
		{
			HTTPManager.Setup();
		}

		DontDestroyOnLoad(HTTPUpdateDelegator.Instance);

		initialiseProgress = 0.1f;
		initialiseStage = Localization.Instance.GetText("TitleMenu.Status.LoadingSettings");

		Nullable <bool> skuSettingsSuccess = null;
		Exception skuSettngsException = null;
		// The callback fills in the success and exception values, and the loop below yields each
		// frame until success has a value.
		NKDontDestroySingleton<SKUSettingsManager>.getSingleton().Load((exception, success) =>
		{
			skuSettingsSuccess = success;
			skuSettngsException = exception;
		});

		while (!skuSettingsSuccess.HasValue)
		{
			yield return null;
		}

		if (!skuSettingsSuccess.Value && skuSettingsSuccess.HasValue)
		{
			initialiseSucceeded = false;
			initialiseErrorTitle = "Error";
			initialiseErrorMessage = "SKU settings couldn't be loaded.\n" + skuSettngsException.Message + ".";

			yield break;
		}

		// A build below the minimum version in the SKU settings stops here with the update-client
		// message.
		if (BuildInfoSettings.Instance.buildNumber < NKDontDestroySingleton<SKUSettingsManager>.getSingleton().Versions.minimum)
		{
			initialiseSucceeded = false;
			initialiseErrorTitle = Localization.Instance.GetText("TitleMenu.UpdateClient.Title");
			initialiseErrorMessage = Localization.Instance.GetText("TitleMenu.UpdateClient.Message");

			yield break;
		}

		InternetConnectivity.addressToPing = NKDontDestroySingleton<SKUSettingsManager>.getSingleton().GameConfig.onlinePingURL;

		if (!NKDontDestroySingleton<BundleDownloadManager>.getSingleton().IsDone())
		{
			// In the editor without simulation, only the non-bundle paths are cached; otherwise
			// the bundles download while the stage text and progress follow the download manager.
			if (Application.isEditor && AssetBundlesSettings.Instance.editorSimulation == false)
			{
				NKDontDestroySingleton<BundleDownloadManager>.getSingleton().CacheNonBundleModePaths();
			}
			else
			{
				NKDontDestroySingleton<BundleDownloadManager>.getSingleton().StartDownload();

				while (!NKDontDestroySingleton<BundleDownloadManager>.getSingleton().IsDone())
				{
					initialiseStage = NKDontDestroySingleton<BundleDownloadManager>.getSingleton().GetStatus();
					initialiseProgress = NKDontDestroySingleton<BundleDownloadManager>.getSingleton().GetProgress();
					yield return null;
				}
			}
		}

		initialiseStage = Localization.Instance.GetText("TitleMenu.Status.LoadingPlaying");
		initialiseProgress = 0.43f;
		TKProfileService liNKService = NKDontDestroySingleton<TKProfileService>.getSingleton();

		liNKService.Options.AutoCheckPlaySessionPeriodSeconds = NKDontDestroySingleton<SKUSettingsManager>.getSingleton().GameConfig.playSessionSyncInterval;
		liNKService.Options.AutoSyncPeriodSeconds = NKDontDestroySingleton<SKUSettingsManager>.getSingleton().GameConfig.dataSyncInterval;

		AuthenticationProviderToken token = null;

		// Only one platform branch runs, and each leaves token set or null for the
		// liNKService.Load call below.
		if (TKProfileService.onKong)
		{
			initialiseStage = "Connecting to Kongregate API";
			initialiseProgress = 0.40f;

			bool waitingForKong = true;
			new KongregateAuthProvider().AskForAuthToken().Then((KongToken kongToken) =>
			{
				if (kongToken != null)
				{
					Debug.Log("load kong token");
					token = kongToken;
				}
				waitingForKong = false;
			});

			while (waitingForKong) {
				yield return null;
			}

			if (token == null)
			{
				liNKService.LogOut();

				//If we don't log out. The player profile will get wiped when you click Kongregate LiNK login.
				KongregateAPIBehaviour.instance.onLoginAction = KongregateLiNKAccountController.LoginHandler;
			}

			NKDontDestroySingleton<AdsHelper>.getSingleton().AddKongConnector();
		}
		else if (TKProfileService.onSteam)
		{
			initialiseStage = "Checking Steam login";
			initialiseProgress = 0.40f;

			SteamToken currentPlayerSteamToken = null;
			new SteamAuthProvider().AskForAuthToken().Then((SteamToken steamToken) =>
			{
				if (steamToken != null)
				{
					currentPlayerSteamToken = steamToken;
				}
				else {
					initialiseSucceeded = false;
					initialiseErrorTitle = "Problem";
					initialiseErrorMessage = "Couldn't get Steam login";
				}
			},
			(Exception reason) =>
			{
				initialiseSucceeded = false;
				initialiseErrorTitle = "Couldn't get Steam login";
				initialiseErrorMessage = reason.Message;
			});

			// Waits for a token; a null token or an exception sets the error state and stops start-up.
			while (currentPlayerSteamToken == null) {
				if (initialiseSucceeded == false)
					yield break;
				yield return null;
			}

			// found stays false only when the index lookup throws "not found"; any other exception
			// ends start-up with an error.
			bool found = false;

			try
			{
				token = FindExistingSteamToken(currentPlayerSteamToken);
				found = true;
			}
			catch (Exception ex)
			{
				if (ex.Message != "not found")
				{
					initialiseSucceeded = false;
					initialiseErrorTitle = "Couldn't check Steam login index";
					initialiseErrorMessage = ex.Message;

					yield break;
				}
			}

			// This Steam ID is not in the index, so a current slot linked to a LiNK account is
			// logged out before loading.
			if (!found)
			{
				List<PlayerSlotInfo> slots = liNKService.GetPlayerSlotsInfo();

				foreach (PlayerSlotInfo slot in slots)
				{
					if (slot.IsCurrent && slot.LiNKID != null)
					{
						liNKService.LogOut();
					}
				}
			}
		} else if (TKProfileService.onNK)
		{
			initialiseStage = "Connecting to Ninja Kiwi";
			initialiseProgress = 0.40f;

			// Reads the website login cookies. With no login the profile service is logged out,
			// and in every case a poll starts to watch for a later login or logout.
			token = FetchNKLoginData();

			if (token == null)
			{
				liNKService.LogOut();
			}

			pollForNKLoginRoutine = StartCoroutine(PollForNKLoginLogout());

			// The ads setup here needs the website user ID taken from the token.
			if (token != null)
			{
				Debug.Log("IronSource init API");
				IronSourceAPIBehaviour.Init();
				IronSourceAPIBehaviour.instance.InitAPI(((NKWebsiteToken)token).UserID);
				NKDontDestroySingleton<AdsHelper>.getSingleton().AddIronSourceConnector();
			}
		}

		Nullable<bool> loadSuccess = null;

		// Set before Load so that conflicts found while loading are settled by
		// TKDataConflictResolver.
		liNKService.GetDataConflictResolver = () =>
		{
			return RSG.Promise<DataConflictResolver<string>>.Resolved(TKDataConflictResolver.Instance);
		};

		liNKService.Load(token).Then((TKProfile _) =>
		{
			loadSuccess = true;
		},
		(Exception reason) =>
		{
			loadSuccess = false;

			// An error message that contains ERR_API_IS_NOT_AVAILABLE is shown as maintenance;
			// other failures show the message as it is.
			if (reason.Message.IndexOf("ERR_API_IS_NOT_AVAILABLE") > -1)
			{
				initialiseErrorTitle = Localization.Instance.GetText("TitleMenu.Maintenance.Title");
				initialiseErrorMessage = Localization.Instance.GetText("TitleMenu.Maintenance.Message");
			}
			else {
				initialiseErrorTitle = "Error";
				initialiseErrorMessage = reason.Message;
			}
		});

		// Wait for load to finish
		while (!loadSuccess.HasValue)
		{
			yield return null;
		}

		if (!loadSuccess.Value && loadSuccess.HasValue)
		{
			initialiseSucceeded = false;

			Debug.Log(initialiseErrorMessage);

			yield break;
		}
		initialiseStage = Localization.Instance.GetText("TitleMenu.Status.LoadingGame");
		initialiseProgress = 0.82f;

		Nullable<bool> timerInitSuccess = null;
		NKDontDestroySingleton<NKTimer>.getSingleton().Init((bool success) => {
			timerInitSuccess = success;
		});

		// Wait for timer to finish initialisation
		while (!timerInitSuccess.HasValue)
		{
			yield return null;
		}

		if (!timerInitSuccess.Value && timerInitSuccess.HasValue)
		{
			initialiseSucceeded = false;
			initialiseErrorTitle = "Error";
			initialiseErrorMessage = "Timer is not available";

			yield break;
		}

		initialisationInProgress = null;
		initialiseProgress = 1f;
		initialiseStage = "Complete";

		initialiseSucceeded = true;
	}

	/// <summary>
	/// Looks up this Steam ID in the stored steam-player-index. It returns null when the index's
	/// current entry is this ID and returns the given token when any entry holds it. It throws an
	/// exception with the message "not found" when the index is missing or has no match, and the
	/// caller tells these cases apart by that message.
	/// </summary>
	private SteamToken FindExistingSteamToken(SteamToken currentPlayerSteamToken)
	{
		File<Dictionary<string, string>> file = Renromex.Players.Files.FileStorage.Load<Dictionary<string, string>>("steam-player-index");
		Dictionary<string, string> index = file.Content;

		if (index == null)
		{
			throw new Exception("not found");
		}

		if (index.ContainsKey("current") && index["current"] == currentPlayerSteamToken.SteamID)
		{
			return null;
		}

		foreach (KeyValuePair<string, string> pair in index)
		{
			if (pair.Value == currentPlayerSteamToken.SteamID)
			{
				return currentPlayerSteamToken;
			}
		}

		throw new Exception("not found");
	}

	/// <summary>
	/// Stops both coroutines, resets the public state, clears the profile service, the player
	/// profile and the tutorial manager, then loads TitleScene.
	/// </summary>
	public void ResetAndLoadTitleScreen()
	{
		if (initialisationInProgress != null)
		{
			StopCoroutine(initialisationInProgress);
		}

		if (pollForNKLoginRoutine != null)
		{
			StopCoroutine(pollForNKLoginRoutine);
		}

		initialiseSucceeded = null;
		initialiseProgress = 0.0f;
		initialiseStage = null;

		NKDontDestroySingleton<TKProfileService>.getSingleton().Clear();
		Secure.PlayerProfile.Release();

		BNewTutorialManager.SetNull();

		NKDontDestroySingleton<SceneLoadHelper>.getSingleton().LoadLevel("TitleScene");
	}

	/// <summary>
	/// Asks the page's JavaScript to read the login cookies and reply through SendMessage to
	/// InjectLoginData, then parses nkLoginData. A reply of 0 means not logged in; otherwise the
	/// form is 1:user:name:token, so 1:42:N:t gives UserID 42, DisplayName N and Token t, and the
	/// user ID is also stored on TKProfileService.
	/// </summary>
	NKWebsiteToken FetchNKLoginData()
	{
		Application.ExternalEval(@"
            var loggedIn = $.cookie('loggedin');
            if(loggedIn === undefined || loggedIn === null)
            {{
                SendMessage('TKMain', 'InjectLoginData', '0');
            }}
            else
            {{
                var user = $.cookie('user');
                var name = $.cookie('name');
                var token = $.cookie('token');
                var sendMe = '1:'+user+':'+name+':'+token;
                SendMessage('TKMain', 'InjectLoginData', sendMe);
            }}
        ");

		string[] split = nkLoginData.Split(':');

		if (split[0] == "0")
		{
			// Not logged in
			return null;
		}
		else {
			// Logged in
			TKProfileService.nkUserID = split[1];

			return new NKWebsiteToken()
			{
				UserID = split[1],
				DisplayName = split[2],
				Token = split[3],
			};
		}
	}

	private string nkLoginData;

	/// <summary>
	/// Called by name from the page's JavaScript; it only stores the reply for FetchNKLoginData to
	/// parse.
	/// </summary>
	public void InjectLoginData(string data)
	{
		nkLoginData = data;
	}

	/// <summary>
	/// Every two seconds, once the profile has loaded, compares the account with the cookie login.
	/// An account with no cookies, a failed identity lookup, or an identity that a saved slot
	/// already owns reloads the title screen. A cookie login with no account attaches that identity
	/// to the player. The reset branches leave isLoaded false, and ResetAndLoadTitleScreen stops
	/// this coroutine.
	/// </summary>
	private IEnumerator PollForNKLoginLogout()
	{
		while (true)
		{
			yield return new WaitForSeconds(2f);

			bool isLoaded = false;
			NKDontDestroySingleton<TKProfileService>.getSingleton().WaitUntilLoaded.Then((TKProfile player) => {
				var currentToken = FetchNKLoginData();

				if (player.LiNKAccount != null && currentToken == null)
				{
					// We can't seem to find the url cookies, assume we've logged out
					ResetAndLoadTitleScreen();
				}
				else if (player.LiNKAccount == null && currentToken != null)
				{
					NKDontDestroySingleton<TKProfileService>.getSingleton().LiNK.GetIdentity(currentToken, (error, response) =>
					{
						if (error != null)
						{
							ResetAndLoadTitleScreen();
						}
						else
						{
							string linkID = response.LiNKID;
							List<PlayerSlotInfo> slots = NKDontDestroySingleton<TKProfileService>.getSingleton().GetPlayerSlotsInfo();

							foreach (var slot in slots)
							{
								if (slot.LiNKID == linkID)
								{
									ResetAndLoadTitleScreen();

									return;
								}
							}

							AttachALinkAccountToPlayer(player, response);

							isLoaded = true;
						}
					});
				}
				else
				{
					isLoaded = true;
				}
			});

			// Wait for load to finish
			while (!isLoaded)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Builds a login response from the identity's fields and session ID and passes it to the
	/// player's LiNK account controller.
	/// </summary>
	private void AttachALinkAccountToPlayer(TKProfile player, Identity response)
	{
		player.LiNKAccountController.LogPlayerIn(new LoginResponseModel()
		{
			user = new UserModel()
			{
				nkapiID = response.LiNKID,
				displayName = response.DisplayName,
				avatar = response.Avatar,
				clan = response.Clan,
				continent = response.Continent,
				country = response.Country,
				email = response.Email,
				online = response.Online,
				onlineApp = response.OnlineApp,
				providersAvailable = response.ProvidersAvailable,
			},
			session = new Renromex.LiNK.DataModels.SessionModel()
			{
				sessionID = response.SessionID
			}
		});
	}
}
