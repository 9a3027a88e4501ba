/*
 * A non-fullscreen popup saying no ad is available; its only action, the close button, pops it
 * from WindowManager, and its frame and freeze hooks do nothing.
 */
using UnityEngine;

public class NoAdsPopup : AWindow<NoAdsPopupConnector> {

    public NoAdsPopup() : base("GUI/Ads/NoAds", ESortLayer.POPUP) {
        isFullScreen = false;
        connector.closeButton.onClick.AddListener(OnClose);
    }

    private void OnClose() {
        WindowManager.Get.Pop<NoAdsPopup>();
    }

    public override void OnFinish() {
        
    }
    public override void Update() {
        
    }

    public override void OnFreeze() {
        
    }

    public override void OnUnfreeze() {
        
    }
}
