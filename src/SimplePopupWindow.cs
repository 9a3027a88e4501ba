/*
 * A non-fullscreen popup with a title, a text and one button; both the close button and the main
 * button pop it by default, and Start can replace the main button's action and label.
 */
using UnityEngine;
using UnityEngine.Events;

public class SimplePopupWindow : AWindow<SimplePopupConnector>
{
    public SimplePopupWindow() : base("GUI/Common/SimplePopupWindow", ESortLayer.POPUP)
    {
        isFullScreen = false;
        connector.closeButton.onClick.AddListener(OnClose);
        connector.button.onClick.SetListener(OnButtonClick);
    }

    public void Start(string title, string text, string buttonText = "", UnityAction onClickButton = null)
    {
        connector.titleText.text = title;

        connector.descText.text = text;
        if (onClickButton != null)
        {
            // When no callback is passed, the button keeps whatever listener it already had.
            connector.button.onClick.SetListener(onClickButton);
        }

        // An empty buttonText falls back to the localized button_ok string.
        if (buttonText != string.Empty)
        {
            connector.buttonText.text = buttonText;
        }
        else
        {
            connector.buttonText.text = L.Loc("button_ok");
        }
    }

    protected virtual void OnClose()
    {
        WindowManager.Get.Pop<SimplePopupWindow>();
    }

    protected virtual void OnButtonClick()
    {
        WindowManager.Get.Pop<SimplePopupWindow>();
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
