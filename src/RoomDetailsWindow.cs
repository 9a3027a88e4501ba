/*
 * A non-fullscreen popup that shows room details in a one-item vertical barrel scroll and pops
 * itself off the WindowManager when its close button is clicked.
 */
using UnityEngine;

public class RoomDetailsWindow : AWindow<RoomDetailsConnector>
{
    public RoomDetailsWindow() : base("GUI/RoomSelection/RoomDetailsPanel", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start()
    {
        connector.scroll.Init(1, 0);
        connector.closeButton.onClick.AddListener(() =>
        {
            WindowManager.Get.Pop<RoomDetailsWindow>();
        });
    }

    public override void OnFinish()
    {}

    public override void OnFreeze()
    {}

    public override void OnUnfreeze()
    {}

    public override void Update()
    {}
}
