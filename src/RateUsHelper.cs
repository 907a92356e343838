using UnityEngine;
using Renromex.Framework;
using Renromex.Framework.Utils;
using Secure;

/// <summary>
/// Persists across scene loads and asks for an app rating only on every tenth mission, and only
/// until the player has rated or declined.
/// </summary>
public class RateUsHelper : NKDontDestroySingleton<RateUsHelper>
{
    private const string appleId = "YOUR_APPLE_APP_ID";
    private const string apdroidAppUrl = "market://details?id=com.renromex.towerkeepers";

    private System.Action<bool> _rateUsCallback;

    private string title
    {
        get { return Localization.Instance.GetText("RateUs.Title"); }
    }

    private string description
    {
        get { return Localization.Instance.GetText("RateUs.Description"); }
    }

    //Show the rate pop up on the game after the player press back from end game popup
    public void RateUs(System.Action<bool> callback)
    {
        // Counts of 0, 10, 20 and so on pass this check; 7 or 13 do not and answer false at once.
        if ((NKDontDestroySingleton<ThingToSaveSpendingAndMissions>.getSingleton().MissionPlayedCount % 10) == 0)
        {
        // Either flag stops the prompt; the stored key is checked as well as the profile flag.
        if (PlayerProfile.Instance.rated == false && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RateUs") == false)
        {
            // Kept until the popup closes, since the result arrives later through OnComplete.
            _rateUsCallback = callback;
            var rateUs = new MobileNativeRateUs(title, description);
            rateUs.SetAppleId(appleId);
            rateUs.SetAndroidAppUrl(apdroidAppUrl);
            rateUs.OnComplete += OnRatePopUpClose;
            rateUs.Start();
        }
        else
        {
            callback(false);
        }
        }
        else
        {
            callback(false);
        }
    }

    //pop up close and we have the DialogResult
    private void OnRatePopUpClose(MNDialogResult result)
    {

        switch (result)
        {
            case MNDialogResult.RATED:
                Debug.Log("Rate Option pickied");

                PlayerProfile.Instance.rated = true;            //stop showing the pop up again on application start
                _rateUsCallback(true);                          //send player on review page
                break;
            // Remind leaves the rated flag unset, so the prompt can return at a later tenth
            // mission.
            case MNDialogResult.REMIND:
                Debug.Log("Remind Option pickied");

                _rateUsCallback(false);
                break;
            case MNDialogResult.DECLINED:
                Debug.Log("Declined Option pickied");

                PlayerProfile.Instance.rated = true;            //stop showing the pop up again on appfication start
                _rateUsCallback(false);
                break;
        }

        // Cleared so a later close cannot invoke a stale caller.
        _rateUsCallback = null;
    }
}
