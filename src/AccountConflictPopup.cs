/*
 * Shows a non-fullscreen popup naming a player and offering two choices. Start fills the localized
 * text and wires each button to run its optional callback and then pop this popup off the window
 * manager.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AccountConflictPopup : AWindow<AccountConflictPopupConnector>
{
    public AccountConflictPopup() : base("GUI/Settings/AccountConflictPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    /// <summary>
    /// Call Start once per shown popup. Listeners are added rather than replaced, so a second call
    /// would run each callback twice per click.
    /// </summary>
    public void Start(string playerName, Action yesBtnAction, Action noBtnAction)
    {
        connector.textInfo.text = L.Loc("account_conflict_text", "player", playerName);
        Singleton<WindowManager>.Get.SetBlendActivePop(false);
        connector.yesButton.onClick.AddListener(() =>
        {
            if (yesBtnAction != null)
                yesBtnAction();

            Singleton<WindowManager>.Get.Pop<AccountConflictPopup>();
        });

        connector.noButton.onClick.AddListener(() =>
        {
            if (noBtnAction != null)
                noBtnAction();

            Singleton<WindowManager>.Get.Pop<AccountConflictPopup>();
        });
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
