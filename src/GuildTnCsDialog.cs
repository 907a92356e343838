/*
 * Runs the consent screen that must be passed before entering guilds. Awake fills the labels with
 * localized text and wires the buttons, and Open shows the dialog with all three toggles cleared.
 * EnterGuildsClicked requires an age choice and storage consent, then saves both to the player
 * profile. Players under 13 see a restrictions popup first and move on only after pressing OK,
 * while everyone else goes straight to ContinueToGuilds, which hides this dialog and opens the
 * guild menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Secure;

#nullable enable

public class GuildTnCsDialog : Menu
{
    //Buttons
    public Button backBtn;
    public Toggle is13Tog;
    public Toggle is12Tog;
    public Toggle storageTog;
    public Button enterGuildsBtn;
    public Button termsBtn;
    public Button privacyBtn;

    //label displayed on the tile
    public TextMeshProUGUI lblTitle;
    public TextMeshProUGUI lblAge;
    public TextMeshProUGUI lblChatStorage;
    public TextMeshProUGUI lblTermsOfService;

    //Label displayed on the toggles
    public TextMeshProUGUI lblAge13OrOlder;
    public TextMeshProUGUI lblAge12OrYounger;
    public TextMeshProUGUI lblConsentInfo;

    //Labels on buttons
    public TextMeshProUGUI lblPrivacyPolicy;
    public TextMeshProUGUI lblEnterGuildsBtn;

    

    void Awake()
    {
        Localization localization = Localization.Instance;
        lblTitle.text = localization.GetText("GuildTermsDlg.Title\uFEFF");
        lblAge.text = localization.GetText("GuildTermsDlg.Age\uFEFF");
        lblChatStorage.text = localization.GetText("GuildTermsDlg.ChatStorage\uFEFF");
        lblTermsOfService.text = localization.GetText("GuildTermsDlg.TermsOfService\uFEFF");
        lblAge13OrOlder.text = localization.GetText("GuildTermsDlg.Age13OrOlder\uFEFF");
        lblAge12OrYounger.text = localization.GetText("GuildTermsDlg.Age12OrYounger\uFEFF");
        lblConsentInfo.text = localization.GetText("GuildTermsDlg.ConsentInfo\uFEFF");
        lblPrivacyPolicy.text = localization.GetText("GuildTermsDlg.PrivacyPolicy\uFEFF");
        lblEnterGuildsBtn.text = localization.GetText("GuildTermsDlg.EnterGuildsBtn\uFEFF");

        
        // Listeners are added once here, so repeated Open calls do not stack handlers.
        backBtn.onClick.AddListener(BackClicked);
        enterGuildsBtn.onClick.AddListener(EnterGuildsClicked);
        termsBtn.onClick.AddListener(TermsClicked);
        privacyBtn.onClick.AddListener(PrivacyClicked);
    }

    public override void BackClicked()
    {
        Hide();
    }

    /// <summary>
    /// Toggles are reset on every open, so consent has to be given again each time the dialog is
    /// shown.
    /// </summary>
    public void Open()
    {
        Show();
        is13Tog.isOn = false;
        is12Tog.isOn = false;
        storageTog.isOn = false;
    }

    void EnterGuildsClicked()
    {
        // The age check runs before the consent check, so a player missing both only sees the age
        // popup; nothing is saved on either failure path.
        if (!is13Tog.isOn && !is12Tog.isOn) //did not select age select tog
        {
            Menus.Instance.confirmDialog.ShowOk(Localization.Instance.GetText("GuildTermsDlg.AgeRequiredPopup"));
        }
        else if (!storageTog.isOn) //did not agree terms
        {
            Menus.Instance.confirmDialog.ShowOk(Localization.Instance.GetText("GuildTermsDlg.AcceptTermsRequiredPopup"));
        }
        else
        {
            Secure.PlayerProfile.Instance.guildData.acceptedGuildTermsAndConditions = true;
            // Only the 13-or-older toggle is stored, so with is12Tog on and is13Tog off,
            // is13OrOlder becomes false.
            Secure.PlayerProfile.Instance.guildData.is13OrOlder = is13Tog.isOn;
            Secure.PlayerProfile.Instance.Save();
            if (!Secure.PlayerProfile.Instance.guildData.is13OrOlder)
            {
                // The shared confirm dialog calls ContinueToGuilds when OK is pressed, so
                // navigation waits until the restrictions popup is dismissed.
                Menus.Instance.confirmDialog.OkClickedEvent += ContinueToGuilds;
                Menus.Instance.confirmDialog.ShowOk(Localization.Instance.GetText("GuildTermsDlg.AgeLessThan13Restrictions\uFEFF"));
            }
            else
            {
                ContinueToGuilds();
            }
        }
    }

    void ContinueToGuilds()
    {
        // Unsubscribing keeps later OK clicks on the shared dialog from reopening guilds, and in
        // C# removing a handler that was never added does nothing.
        Menus.Instance.confirmDialog.OkClickedEvent -= ContinueToGuilds;
        Hide();
        GuildController.Instance.OpenMenu(GuildOpenForMenu.Guilds);
    }

    void TermsClicked()
    {
            //request to open the url (this is an asyncronous request so does NOT behave like a blocking function call)
            Application.OpenURL("https://games.example/terms?mobile=0");
    }

    void PrivacyClicked()
    {
        Application.OpenURL("https://games.example/privacy_policy?mobile=0");
    }
}
