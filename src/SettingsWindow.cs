/*
 * Runs the settings popup. Start wires every button and sets the account labels, language flag,
 * player id, version text and the vibration and sound toggles. Facebook labels change through the
 * callbacks handed to connect and disconnect. Google sign-in state and rename availability have no
 * callback here, so Update re-reads them every frame. Feedback opens a mailto link built from
 * localized, escaped text.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsWindow : AWindow<SettingsWindowConnector>
{
    public SettingsWindow() : base("GUI/Settings/SettingsWindow", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start()
    {
        connector.closeButton.onClick.AddListener(OnClose);
        connector.facebookButton.onClick.AddListener(FacebookButton);
        connector.googleButton.onClick.AddListener(GoogleButton);
        connector.changeNameButton.onClick.AddListener(() => {
            Singleton<WindowManager>.Get.Push<ChangeNamePopupWindow>();
        });
        connector.feedbackButton.onClick.SetListener(SendFeedback);

        // Dims and locks the rename button when the player may not rename; Update keeps this in
        // step afterwards.
        SetChangeNameButtonActive(Singleton<Player>.Get.CanChangeName);

        if (FacebookManager.Get.IsLoggedIn)
            OnLogIn();
        else
            OnLogOut();

        connector.changeLangButton.onClick.AddListener(OnChangeLang);
        SetupGoogleButton(Singleton<SocialManager>.Get.Authenticated);
        connector.playerID.text = L.Loc("settings_player_ID") + ": " + Singleton<Player>.Get.playerID;

        connector.flag.sprite = ChangeLangWindow.GetFlag(Singleton<L>.Get.CurrentLang());

        connector.versionText.text = L.Loc("settings_ver") + ": " + 7;

        // A missing vibration key counts as enabled because the default is 1.
        connector.vibrationButton.Init((PlayerPrefs.GetInt("vibrations_enabled", 1) == 1), OnVibrationsChanged);
        connector.soundButton.Init(SoundManager.instance.IsSoundEnabled, OnSoundChanged);
    }

    private void OnVibrationsChanged(bool value)
    {
        // Stored as 1 or 0 to match the == 1 test Start uses when initialising the toggle.
        PlayerPrefs.SetInt("vibrations_enabled", value ? 1 : 0);
    }

    private void OnSoundChanged(bool value)
    {
        PlayerPrefs.SetInt("sound_enabled", value ? 1 : 0);
        SoundManager.instance.SetSoundMuted();
    }

    private void OnChangeLang()
    {
        Singleton<WindowManager>.Get.Push<ChangeLangWindow>().Start();
    }

    public void OnClose()
    {
        Singleton<WindowManager>.Get.Pop<SettingsWindow>();
    }

    public void FacebookButton()
    {
        // OnLogIn and OnLogOut are passed to the manager as callbacks, so the label is set by
        // whichever one the manager invokes.
        if (!FacebookManager.Get.IsLoggedIn)
            FacebookManager.Get.ConnectWithFacebook(OnLogIn);
        else
            FacebookManager.Get.DisconnectFromFacebook(OnLogOut);
    }

    public void GoogleButton()
    {
        if (!Singleton<SocialManager>.Get.Authenticated)
            Singleton<SocialManager>.Get.AuthenticateSocial(false, true);
        else
        {
            Singleton<SocialManager>.Get.SignOut();
        }
    }

    private void SetupGoogleButton(bool value)
    {
        // The Google button uses the same connected and connect labels as the Facebook button.
        if (value)
            connector.googleButton.GetComponentInChildren<Text>().text = L.Loc("settings_fb_connected");
        else
            connector.googleButton.GetComponentInChildren<Text>().text = L.Loc("settings_fb_connect");
    }

    public void OnLogIn()
    {
        connector.facebookButton.GetComponentInChildren<Text>().text = L.Loc("settings_fb_connected");
    }

    public void OnLogOut()
    {
        connector.facebookButton.GetComponentInChildren<Text>().text = L.Loc("settings_fb_connect");
    }

    public void SendFeedback()
    {
        string address = GlobalManager.SupportEmail;
        string subject = MyEscapeURL(L.Loc("settings_mail_subject"));
        string body = MyEscapeURL(GetEmailBody());

        Debug.Log(GetEmailBody());

        // Subject and body are already escaped, so characters such as & or newlines in localized
        // text cannot break the query string.
        Application.OpenURL("mailto:" + address + "?subject=" + subject + "&body=" + body);
    }

    private string GetEmailBody()
    {
        // Placeholder names are paired with their values. Literal backslash-n pairs in the
        // localized template become real newlines, and the leading newline puts a blank line
        // before the text.
        return (Environment.NewLine +
                    L.Loc("settings_mail_body",
                    "player_id", Singleton<Player>.Get.playerID.ToString(),
                    "player_name", Singleton<Player>.Get.playerName,
                    "device_model", SystemInfo.deviceModel,
                    "device_name", SystemInfo.deviceName,
                    "operating_system", SystemInfo.operatingSystem,
                    "application_version", Application.version)).Replace("\\n", Environment.NewLine);
    }

    public override void OnFinish()
    {
    }

    private string MyEscapeURL (string url)
    {
        // EscapeURL writes spaces as "+", which a mailto link does not read as a space, so they
        // become %20: "Hi there" gives "Hi+there", then "Hi%20there". A real plus was already
        // escaped as %2B, so this replace cannot alter it.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public override void OnFreeze()
    {

    }

    public override void OnUnfreeze()
    {

    }

    public override void Update()
    {
        SetupGoogleButton(Singleton<SocialManager>.Get.Authenticated);

        SetChangeNameButtonActive(Singleton<Player>.Get.CanChangeName);
    }

    private void SetChangeNameButtonActive(bool value)
    {
        // Requires a CanvasGroup on the button and an outline component in its children; 0.5 alpha
        // marks the locked state.
        connector.changeNameButton.GetComponent<CanvasGroup>().alpha = value ? 1.0f : 0.5f;
        connector.changeNameButton.GetComponentInChildren<MangoOutline>().enabled = value;
        connector.changeNameButton.interactable = value;
    }
}
