/*
 * Offers a rewarded ad for free coins. Construction wires both buttons and asks the server for the
 * reward amount to show. Watching pops the popup and either plays the ad or, when none is
 * available, pushes NoAdsPopup. After an ad is shown the server is told, then the player profile
 * and FreeCoinsSlot are refreshed.
 */
using UnityEngine;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;

public class FreeCoinsPopup : AWindow<FreeCoinsPopupConnector> {
    public FreeCoinsPopup() : base("GUI/Ads/WatchToGetFreeCoins", ESortLayer.POPUP) {
        isFullScreen = false;
        connector.closeButton.onClick.AddListener(OnClose);
        connector.watchButton.onClick.AddListener(OnWatch);

        // show how much you get
        AdRequest adRequest = new AdRequest()
        {
            AdPlacement = AdPlacement.FreeGift
        };

        // The amount text changes only when the response arrives; until then the prefab's own text
        // stays.
        ConnectionHandler.Get.SendRequest<AdResponse>(adRequest, (AdResponse response) =>
        {
            connector.freeCoinsAmountText.text = response.Reward.ToString();
        });
    }

    void OnClose()
    {
        WindowManager.Get.Pop<FreeCoinsPopup>();
    }

    void OnWatch()
    {
        // Disabled at once so repeated taps cannot start more ads.
        connector.watchButton.interactable = false;
        if (BetterSingleton<Common.Managers.IronSourceManager>.get.AreAnyAdsAvaible())
        {
            WindowManager.Get.Pop<FreeCoinsPopup>();
            ShowAd();
        }
        else
        {
            WindowManager.Get.Pop<FreeCoinsPopup>();
            WindowManager.Get.Push<NoAdsPopup>();
        }
    }

    void ShowAd()
    {
        BetterSingleton<Common.Managers.IronSourceManager>.get.ShowRewarded((bool shown) =>
        {
            // Nothing is sent when the ad was not shown, so no reward is claimed.
            if (shown)
            {
                AdWatchedRequest adWatchedRequest = new AdWatchedRequest()
                {
                    AdPlacement = AdPlacement.FreeGift
                };

                ConnectionHandler.Get.SendRequest<AdWatchedResponse>(adWatchedRequest, OnAdResponse);
            }
        });
    }

    void OnAdResponse(AdWatchedResponse response)
    {
        // request profile update
        ConnectionHandler.Get.SendRequest<PlayerMessage>(new PlayerRequest());

        // update the free coins button
        BetterSingleton<FreeCoinsSlot>.get.ForceRefresh();

        OnClose();
    }

    public override void OnFinish()
    {
        
    }

    public override void Update()
    {
        
    }

    public override void OnFreeze() {
        
    }

    public override void OnUnfreeze() {
        
    }
}
