/*
 * A non-fullscreen popup with a backdrop blend, opened on the popup layer, that closes itself when
 * its continue button is pressed.
 */
using UnityEngine;
using Common.Managers;

public class TutorialGameRulesPopup : AWindow<TutorialGameRulesPopupConnector>
{
	public TutorialGameRulesPopup() : base("GUI/RoomSelection/TutorialGameRulesPopup", ESortLayer.POPUP)
	{
		isFullScreen = false;
		hasBlend = true;
	}

	public void Start()
	{
        // This turns off the window manager's blend flag for pops when the popup starts.
        Singleton<WindowManager>.Get.SetBlendActivePop(false);
        connector.continueButton.onClick.SetListener(OnContinueButton);
    }

    private void OnContinueButton()
    {
        // Continue pops this window from the window stack.
        Singleton<WindowManager>.Get.Pop<TutorialGameRulesPopup>();
    } 

	public override void Update()
	{
	}

	public override void OnFreeze()
	{
	}

	public override void OnUnfreeze()
	{
	}

	public override void OnFinish()
	{
	}
}
