/*
 * Counts down while offering a rewarded ad to keep coins. Start must be called after construction:
 * it loads the durations from Model, fetches the saved percentage and starts two coroutines. One
 * coroutine force-closes the popup after keepMoneyDuration, and the other shows the close button
 * after keepMoneyExitTimer. Update shrinks the fill and the timer text each frame. Freezing stops
 * both coroutines, and unfreezing restarts them from the time still left.
 */
using UnityEngine;
using System.Collections;
using Com.Dorvoro.Mango.Pvp.Messages;

public class KeepCoinsPopup : AWindow<KeepCoinsPopupConnector> {

    int showCloseButtonSeconds;
    /// <summary>
    /// These defaults of 10 hold only until Start overwrites them from Model.
    /// </summary>
    int forceCloseTotalSeconds = 10;
    float timerSeconds = 10;

    public KeepCoinsPopup() : base("GUI/Ads/WatchToKeepCoins", ESortLayer.POPUP) {
        isFullScreen = false;
        connector.closeButton.onClick.AddListener(OnClose);
        connector.watchButton.onClick.AddListener(OnWatch);
    }

    public void Start() {
        timerSeconds = Model.Get.keepMoneyDuration;
        forceCloseTotalSeconds = Model.Get.keepMoneyDuration;
        showCloseButtonSeconds = Model.Get.keepMoneyExitTimer;
        // set up info on popup

        AdRequest adRequest = new AdRequest()
        {
            AdPlacement = AdPlacement.SaveLostMoney
        };

        ConnectionHandler.Get.SendRequest<AdResponse>(adRequest, ((AdResponse response) =>
        {
            // The first placeholder gets "0" and the second the saved percentage; literal
            // backslash-n sequences become real line breaks.
            connector.descriptionText.text = L.Loc("watch_to_save_coins", "0", response.PercentSaved.ToString()).Replace("\\n", "\n");
        }));

        connector.timerProgressImage.fillAmount = 1;
        // F0 rounds to whole seconds, so 9.6 shows as 10.
        connector.timerText.text = timerSeconds.ToString("F0");

        connector.StartCoroutine(ForceClose(forceCloseTotalSeconds));
        connector.StartCoroutine(ShowCloseButton(showCloseButtonSeconds));
    }

    void OnClose()
    {
        // Stopping the coroutines keeps ForceClose from popping the window a second time later.
        connector.StopAllCoroutines();
        WindowManager.Get.Pop<KeepCoinsPopup>();
    }

    void OnWatch()
    {
        if (BetterSingleton<Common.Managers.IronSourceManager>.get.AreAnyAdsAvaible())
        {
            WindowManager.Get.Pop<KeepCoinsPopup>();
            ShowAd();
        }
        else
        {
            WindowManager.Get.Pop<KeepCoinsPopup>();
            WindowManager.Get.Push<NoAdsPopup>();
        }
    }

    public override void OnFinish()
    {
        
    }

    public override void Update()
    {
        if (timerSeconds > 0)
        {
            timerSeconds -= Time.deltaTime;
            // The fill runs from 1 down to 0: 2.5 seconds left of 10 gives 0.25.
            connector.timerProgressImage.fillAmount = timerSeconds / forceCloseTotalSeconds;
            connector.timerText.text = timerSeconds.ToString("F0");
        }
    }

    public override void OnFreeze() {
        connector.StopAllCoroutines();
    }

    public override void OnUnfreeze() {
        connector.StartCoroutine(ForceClose(timerSeconds));
        // With an exit timer of 3 and 7 seconds left, the delay is -4; a non-positive
        // WaitForSeconds ends on the next frame, so the button shows at once.
        connector.StartCoroutine(ShowCloseButton(showCloseButtonSeconds - timerSeconds));
    }
    IEnumerator ForceClose(float timer) {
        yield return new WaitForSeconds(timer);
        OnClose();
    }

    IEnumerator ShowCloseButton(float timer) {
        yield return new WaitForSeconds(timer);
        connector.closeButton.gameObject.SetActive(true);
    }

    void ShowAd()
    {
        BetterSingleton<Common.Managers.IronSourceManager>.get.ShowRewarded((bool shown) =>
        {
            if (shown)
            {
                AdWatchedRequest adWatchedRequest = new AdWatchedRequest()
                {
                    AdPlacement = AdPlacement.SaveLostMoney
                };

                ConnectionHandler.Get.SendRequest<AdWatchedResponse>(adWatchedRequest, OnAdResponse);
            }
        });
    }

    void OnAdResponse(AdWatchedResponse response)
    {
        // Closes only once the server has answered the watched-ad request.
        OnClose();
    }
}
