/*
 * Lets the player type a new name, checks it locally and sends it to the server. Typing only
 * restyles the field. Confirm shows the error if the local check fails; otherwise it sends a
 * ChangeNameRequest and disables itself. OnChangeNameResponse then either pops the window or shows
 * the server's reason and re-enables Confirm.
 */
using Com.Dorvoro.Roommultiplayer.Messages;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChangeNamePopupWindow : AWindow<ChangeNamePopupConnector>
{
    public ChangeNamePopupWindow() : base("GUI/Settings/ChangeNamePopup", ESortLayer.POPUP)
    {
        isFullScreen = false;

        connector.closeButton.onClick.AddListener(() => Singleton<WindowManager>.Get.Pop());
        connector.confirmButton.onClick.AddListener(OnConfirmButton);
        connector.input.onValueChanged.AddListener(OnInputValueChanged);

        connector.invalidNameText.enabled = false;
        connector.nameText.color = connector.validColor;
        connector.textFieldBackground.sprite = connector.validNameSprite;

        // The input field enforces the model's maximum length, so IsNameValid never checks length.
        connector.input.characterLimit = Singleton<Model>.Get.maxNameCharacters;
    }

    public string TypedName
    {
        get
        {
            return connector.input.text;
        }
    }

    private void OnInputValueChanged(string value)
    {
        // The error label is hidden on every keystroke; the text set below only appears once
        // Confirm fails.
        connector.invalidNameText.enabled = false;

        // Empty input is styled as valid so a cleared field does not look wrong. Confirm still
        // rejects it because it contains no letter.
        if (IsNameValid(value) || string.IsNullOrEmpty(value))
        {
            connector.nameText.color = connector.validColor;
            connector.textFieldBackground.sprite = connector.validNameSprite;
        } else
        {
            connector.invalidNameText.text = L.Loc("settings_change_name_invalid");
            connector.nameText.color = connector.invalidColor;
            connector.textFieldBackground.sprite = connector.invalidSprite;
        }
    }

    private void OnConfirmButton()
    {
        if (!IsNameValid(TypedName))
        {
            connector.invalidNameText.enabled = true;
                
            return;
        }

        ChangeNameRequest request = new ChangeNameRequest();
        // The untrimmed text is sent; trimming happens only inside the local check.
        request.NewName = TypedName;

        Singleton<ConnectionHandler>.Get.SendRequest<ChangeNameResponse>(request, OnChangeNameResponse);

        // Confirm stays disabled until the response arrives, so repeated clicks cannot send
        // duplicate requests.
        connector.confirmButton.interactable = false;
    }

    private void OnChangeNameResponse(ChangeNameResponse msg)
    {
        if (msg.IsNameValid)
        {
            // One rename has been used, so the local counter drops before the window closes.
            Singleton<Player>.Get.changeNameLeft--;

            connector.invalidNameText.enabled = false;
            Singleton<WindowManager>.Get.Pop<ChangeNamePopupWindow>();
        } else
        {
            if (msg.IsNameExisting)
            {
                connector.invalidNameText.text = L.Loc("settings_change_name_taken");
            }
            else
            {
                connector.invalidNameText.text = L.Loc("settings_change_name_invalid");
            }

            connector.invalidNameText.enabled = true;

            connector.confirmButton.interactable = true;
        }
    }

    /// <summary>
    /// After trimming, the name must contain no whitespace and at least one ASCII letter. For
    /// example, "  Bob7 " passes as "Bob7", while "Bob Smith", "1234" and "" fail.
    /// </summary>
    private bool IsNameValid(string name)
    {
        name = name.Trim();

        Regex pattern = new Regex(@"^[^\s]*[a-zA-Z][^\s]*$");

        return pattern.IsMatch(name);
    }

    public override void OnFinish()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void Update()
    {
    }
}
