/*
 * Unity player-profile service that configures the LiNK SDK, picks a platform save file, and
 * writes game state as JSON into Player.Data. A save is either written immediately or held as one
 * pending object, which Update flushes about every three seconds and OnApplicationQuit flushes on
 * exit. On the NK web build, a random session number is kept in a page cookie and polled each
 * second. A mismatch opens the conflict screen and sets preventSaving, which makes LinkSave drop
 * every later write.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using RenroMex.NetStore;
using System;
using UnityEngine;
using Newtonsoft.Json.Converters;
using Renromex.Players.Utils;
using Renromex.Players;
using Renromex.LiNK;
using CodeStage.AntiCheat.ObscuredTypes;

public class TKProfileService : PlayerService<TKProfile, string> 
{       
    public static int SKU_ID = 39;
    public static int APP_ID = 8;
    public static string MY_STAMP = "SKU_SIGNATURE_PLACEHOLDER";
    public static string NK_WEBSITE_GAME_NAME = "Tower Keepers";
    public static bool onKong = false;
    public static bool onNK = false;
    public static bool enableVideoAds = true;
    public static bool onSteam = false;

    public new static Environments ENVIRONMENT = Environments.LIVE;

    public static bool preventSaving = false;
    public static string nkUserID;

    public TKProfileService()
    {
        //Configure the LiNK SDK here
        Configuration.AppID = APP_ID;
        Configuration.SkuID = SKU_ID;
        Configuration.SkuSignature = MY_STAMP;
        Configuration.Environment = ENVIRONMENT;
        Configuration.AutoCheckPlaySessionPeriodSeconds = 30;
        // 15 * 60 is 900 seconds, so auto-sync runs every fifteen minutes.
        Configuration.AutoSyncPeriodSeconds = 15 * 60;
        Configuration.TimeoutSeconds = 30;
        Configuration.PlayerSaveFileName = "TKProfile.Save";

        //custom converters here
        _customConverters = new JsonConverter [] {
            new ObscuredStringConverter(),
            new ObscuredIntConverter(),
            new ObscuredFloatConverter()
        };
        // TypeNameHandling.Auto writes a type name only where the runtime type differs from the
        // declared one, so Load can rebuild derived types; the converters handle the obscured
        // field types.
        settings = new JsonSerializerSettings()
        {
            Converters = _customConverters,
            TypeNameHandling = TypeNameHandling.Auto
        };
    }

    private JsonConverter[] _customConverters;
    private JsonSerializerSettings settings;

    protected override void Awake() 
    { 
        // The page script's SendMessage targets an object named TKProfileService, so this name
        // must match for InjectCookieValue to be reached.
        gameObject.name = "TKProfileService";
        // If both flags are set, the NK name wins because it is assigned second; the conversion
        // and base.Awake then both use the final name.
        if (onKong)
        {
            Configuration.PlayerSaveFileName = "TKKongProfile.Save";
        }
        if (onNK)
        { 
            Configuration.PlayerSaveFileName = "TKRenroMexProfile.Save";
        }
        PlayerSaveFormatTransition.ConvertOldToNew(Configuration.PlayerSaveFileName, ENVIRONMENT);

        base.Awake();
    }

    void Start()
    {
        lastSaveTime = Time.realtimeSinceStartup;
        // Only Error and Exception messages, with their stack traces, are forwarded to the
        // Crashlytics log.
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception)
            {
                Fabric.Crashlytics.Crashlytics.Log(condition);
                Fabric.Crashlytics.Crashlytics.Log(stackTrace);
            }
        };
        if (onNK)
        {
            // The page cookie holds the newest session's number; another tab that replaces it ends this one.
            uniqueSessionNumber = UnityEngine.Random.Range(1, int.MaxValue);
            SetCookie(uniqueSessionNumber.ToString());
            StartCoroutine(SessionConflictChecker());
        }
    }

    #region Save and Load
    public T Load <T> (string json)
    {
        return JsonConvert.DeserializeObject<T>(json, settings);
    }

	public void Save(object objectToSave, bool importantSave = false)
	{
        // An important save serializes and writes at once and clears any pending object. Otherwise
        // the object replaces the pending one, so repeated calls between flushes write only the
        // last.
        if (importantSave)
        {
            string jsonCode = JsonConvert.SerializeObject(objectToSave, Formatting.None, settings);
            LinkSave(jsonCode);
            _objectToSave = null;
        }
        else
        {
            _objectToSave = objectToSave;
        }
	}
		
	private void LinkSave(string stringToSave)
	{
        // Set by the session conflict checker; once it is true, every later write is dropped.
        if (preventSaving)
            return;

        if (Player == null)
		{
			Debug.Log("Player null on save - how did this happen?");
			return;
		}

		Player.Data = stringToSave;
		Player.Save();
	}

    void OnApplicationPause(bool pauseState)
    {
        // Runs only on pause, not on resume.
        if (pauseState)
        {
            GuildMember.SavePlayerInfo();
        }
    }

    void OnApplicationQuit() 
    {
        // Flushes a pending save that Update has not yet written.
        if (_objectToSave != null)
            Save(_objectToSave, true);
    }
    #endregion

    #region Prevent multiple sessions
    object _objectToSave;

    ObscuredInt uniqueSessionNumber;
    void SetCookie(string value)
    {
        Application.ExternalEval(string.Format(@"
                $.cookie('uniqueSeshNo', '{0}');
            ", value));
    }
    string cookieValue;
    string GetCookie()
    {
        // Reset to -1 first; the page script answers through InjectCookieValue, and whatever
        // cookieValue holds when this method returns is the result.
        cookieValue = "-1";
        Application.ExternalEval(@"
            var val = $.cookie('uniqueSeshNo');
            if(val === undefined || val === null)
                SendMessage('TKProfileService', 'InjectCookieValue', '-1');
            else
                SendMessage('TKProfileService', 'InjectCookieValue', val.toString());
        ");
        return cookieValue;
    }
    
    public void InjectCookieValue(string value)
    {
        cookieValue = value;
    }
    
    IEnumerator SessionConflictChecker()
    {
        while(true)
        {
            // Stops polling once a conflict screen exists.
            if(PlaySessionConflictScreen.created)
                yield break;

            yield return new WaitForSeconds(1f);
            int storedUniqueSessionNumber = -1;
            bool success = int.TryParse(GetCookie(), out storedUniqueSessionNumber);

            //if we don't have the same cookie number then stop
            if(!success || storedUniqueSessionNumber != uniqueSessionNumber)
            {
                PlaySessionConflictScreen.Create(true);
                preventSaving = true;
            }
        }
    }
	#endregion

    float lastSaveTime;
	void Update () 
	{
        float elapsedTimeSinceLastSave = Time.realtimeSinceStartup - lastSaveTime;
        // For example, with the last save at 10.0 s and now 13.5 s, elapsed is 3.5 > 3, so the
        // pending object is written and the timer resets to 13.5. With nothing pending, only the
        // timer resets.
        if (elapsedTimeSinceLastSave > 3)
        {
            if (_objectToSave != null)
            {
                Save(_objectToSave, true);
                _objectToSave = null;
            }
            lastSaveTime = Time.realtimeSinceStartup;
        }
	}

    public static SkuSettingsHelper CreateSkuSettingsHelper()
    {
        // Built from the same static app, SKU, signature and environment values that the
        // constructor gives to Configuration.
        return new SkuSettingsHelper(APP_ID, SKU_ID, MY_STAMP, ENVIRONMENT, null, 10);
    }
}
