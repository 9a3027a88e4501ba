/*
 * Non-fullscreen popup shown at the end of the tutorial, whose battle button leaves the tutorial
 * for the main screen and opens the game rules popup.
 */
using Gameplay.Player;
using UnityEngine;
using UnityEngine.EventSystems;

public class EndTutorialPopup : AWindow<EndTutorialPopupConnector>
{
    public EndTutorialPopup() : base("GUI/GameHUD/EndTutorialPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;

        // Archery is stopped and the stack popped down to the main screen before the bars are
        // shown and the rules popup is pushed on top.
        connector.battleButton.onClick.SetListener(() =>
        {
            BetterSingleton<PlayerArchery>.get.Deactivate();
            Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
            TopBarView.Get.Visible = true;
            BottomBarView.Get.Visible = true;
            Singleton<WindowManager>.Get.Push<TutorialGameRulesPopup>().Start();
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
