/*
 * Builds and updates one room card in room selection from the room model, the player's trophies
 * and the unlock state. Refresh fills the labels and lock visuals, and it runs again on every
 * unlock change until the card's UI is gone. The play button checks soft currency and opens the
 * power-play or matchmaking window. Room 1 alone also asks the server, each time its UI is
 * enabled, whether a rewarded ad can pay its entry fee, and that answer sets canWatchAd for the
 * play button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using Com.Dorvoro.Mango.Pvp.Messages;
using Common.Managers;

public class RoomView : ViewBase<RoomViewConnector>
{
    public int roomID = -1;

    public RoomView(RectTransform parent, int roomID) : base("GUI/RoomSelection/RoomView", parent, ESortLayer.MAIN)
    {
        this.roomID = roomID;

        var model = Singleton<Model>.Get.GetRoomModel(roomID);

        // The room background prefab named by the model is instantiated under the connector's
        // background parent once, in the constructor.
        GameObject.Instantiate(Resources.Load<GameObject>(model.backgroundPrefab), connector.backgroundParent);

        Refresh();

        connector.infoButton.onClick.AddListener(OnClickInfoButton);
        Singleton<UnlocksManager>.Get.OnChange += OnUnlocksChange;
        connector.roomUnlockAnimationWrapper.onEvent += onEndRoomUnlockAnimation;

        // Only room 1 hooks the connector's enable event, so only room 1 runs the free-entry ad
        // check.
        if (roomID == 1)
            connector.onEnable = OnEnable;
    }

    void OnUnlocksChange()
    {
        // A card whose UI is gone no longer listens for unlock changes.
        if (connector == null)
        {
            Singleton<UnlocksManager>.Get.OnChange -= OnUnlocksChange;
            return;
        }
        Refresh();
    }

    public void Refresh()
    {
        // Listeners are removed before the play handler is added, so repeated Refresh calls leave
        // exactly one handler.
        connector.playButton.onClick.RemoveAllListeners();
        connector.playButton.onClick.AddListener(OnClickPlayButton);

        var model = Singleton<Model>.Get.GetRoomModel(roomID);
        int trophies = Singleton<UnlocksManager>.Get.RoomTrophies(roomID);

        connector.fisheryName.text = L.Loc("room_no", new string[] { "fishery_no", roomID.ToString() });
        connector.geartext.text = L.Loc(model.gear);
        // Progress is clamped to the cap: 130 trophies with maxTrophies 100 shows "100/100".
        connector.progressText.text = string.Format("{0}/{1}", Mathf.Clamp(trophies, 0, model.maxTrophies), model.maxTrophies);

        // The win gain is limited to the trophies left below the cap. With 80 of 100 and
        // winTrophies 30 it shows 20. With 130 the raw value is -30, and the clamp below shows 0.
        var winTrophies = Math.Min(model.winTrophies, model.maxTrophies - trophies);
        connector.winTrophiesText.text = L.Loc("room_win") + " " + Mathf.Clamp(winTrophies, 0, model.maxTrophies);
        Color WinLossFontColor;
        ColorUtility.TryParseHtmlString(model.fontColor, out WinLossFontColor);
        connector.winTrophiesText.color = WinLossFontColor;

        // The loss never exceeds the trophies held: 5 trophies with lossTrophies -20 shows 5.
        connector.lossTrophiesText.text = L.Loc("room_loss") + " " + Math.Min(trophies, Math.Abs(model.lossTrophies));
        ColorUtility.TryParseHtmlString(model.fontColor, out WinLossFontColor);
        connector.lossTrophiesText.color = WinLossFontColor;

        // The prize shown is twice the entry fee, for example a fee of 50 shows 100.
        connector.prizeText.text = L.Loc("room_prize") + " " + model.entryFee * 2;
        connector.entryFeeText.text = string.Format("{0} {1}", L.Loc("room_fee"), model.entryFee);

        SetRoomLock(Singleton<UnlocksManager>.Get.IsLocked(roomID));

        connector.roomIcon.sprite = Resources.Load<Sprite>(model.image);
    }

    public void SetRoomLock(bool value)
    {
        connector.logoRibbon.SetActive(!value);
        connector.unlockedBottom.SetActive(!value);
        connector.lockedBottom.SetActive(value);
        connector.greyBlend.SetActive(value);
        connector.trophiesGrey.SetActive(value);
        connector.trophiesRibbonGrey.SetActive(value);
        connector.playButton.interactable = !value;

        if (!value)
        {
            // Wind strength is scaled by ten for display, so a level wind of -0.3 shows as 3.
            var wind = Mathf.Abs(BetterSingleton<Gameplay.LevelsManager>.get.levels[roomID].wind) * 10f;

            if (wind != 0)
            {
                connector.unlockedBottom.SetActive(true);
                var windText = L.Loc("room_wind_power", new string[] { "power", (wind).ToString() });
                connector.windPower.text = windText;
            }
            else
            {
                connector.lockedBottom.transform.parent.gameObject.SetActive(false);
            }
        }

        if (value)
        {
            var model = Singleton<Model>.Get.GetRoomModel(roomID);
            // Trophies still needed is the room requirement minus the player's trophies, for
            // example 200 - 150 = 50.
            int toUnlockValue = model.requiredTrophies - (int)Singleton<Player>.Get.trophies;
            string loctext = L.Loc("room_trophies_req", new string[] { "trophies_req", toUnlockValue.ToString() });
            // The localized text is split on '^' into two labels. If it does not yield exactly two
            // parts, both labels keep their previous text.
            string[] loctextSplitted = loctext.Split('^');
            if (loctextSplitted.Length == 2)
            {
                connector.winMore.text = loctextSplitted[0];
                connector.toUnlock.text = loctextSplitted[1];
            }
        }
    }

    public void OnClickInfoButton()
    {
        Singleton<WindowManager>.Get.Push<RoomDetailsWindow>().Start();
    }

    public void OnClickPlayButton()
    {
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.buttonClick);

        // The checks run in order: enough soft currency opens the next window; otherwise room 1
        // with an ad allowed offers one; otherwise the currency shop opens.
        if (Singleton<Player>.Get.softCurrency >= Singleton<Model>.Get.GetRoomModel(roomID).entryFee)
        {
            if (GlobalManager.instance.features.Powerplays)
            {
                Singleton<WindowManager>.Get.Push<PowerPlaySelectionWindow>().Start(roomID);
            }
            else
            {
                Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start(roomID);
            }
        }
        else if (roomID == 1 && canWatchAd)
        {
            if (BetterSingleton<IronSourceManager>.get.AreAnyAdsAvaible())
                ShowAd();
            else
                Singleton<WindowManager>.Get.Push<NoAdsPopup>();
        }
        else
        {
            Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.SoftCurrency);
        }
    }

    List<GearModel> GetUnlocksForRoom()
    {
        List<GearModel> gearModels = new List<GearModel>(Singleton<Model>.Get.gear.Values);
        return gearModels.FindAll(g => g.fishery == roomID);
    }

    public void ShowRoomUnlockAnimation()
    {
        connector.roomUnlockAnimator.SetTrigger("Show");
        // Disabling the first GraphicRaycaster found blocks UI clicks; only the animation's end
        // event turns it back on.
        GameObject.FindObjectOfType<GraphicRaycaster>().enabled = false;
    }

    void onEndRoomUnlockAnimation()
    {
        GameObject.FindObjectOfType<GraphicRaycaster>().enabled = true;
        // Removing the fishery-unlock entry lets the UI queue move past this animation.
        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.FISHERY_UNLOCK);
    }

    /// <summary>
    /// Set only by the free-entry AdResponse in OnEnable and read by OnClickPlayButton.
    /// </summary>
    bool canWatchAd;

    private void OnEnable()
    {
        if (roomID == 1)
        {
            // The server is asked only when the player cannot pay the fee; otherwise the normal
            // entry and prize layout is shown.
            if (Singleton<Player>.Get.softCurrency < Singleton<Model>.Get.GetRoomModel(roomID).entryFee)
            {
                AdRequest request = new AdRequest() { AdPlacement = AdPlacement.FreeEntry };
                Singleton<ConnectionHandler>.Get.SendRequest(request, (AdResponse response) =>
                {
                    // An ad counts as available only when the server allows it and the timestamp
                    // is zero or below.
                    canWatchAd = response.CanShow && response.Timestamp <= 0;
                    IsFreeEntryAvailable(canWatchAd);
                });
            }
            else
            {
                IsFreeEntryAvailable(false);
            }
        }
    }

    private void IsFreeEntryAvailable(bool available)
    {
        connector.entryLayout.SetActive(!available);
        connector.prizeLayout.SetActive(!available);

        connector.freeEntryLayout.SetActive(available);
    }

    private void ShowAd()
    {
        // The server is told about the ad only when the callback reports it was shown; otherwise
        // nothing happens.
        BetterSingleton<IronSourceManager>.get.ShowRewarded(shown =>
        {
            if (shown)
            {
                var adWatchedRequest = new AdWatchedRequest() { AdPlacement = AdPlacement.FreeEntry };
                Singleton<ConnectionHandler>.Get.SendRequest<AdWatchedResponse>(adWatchedRequest, OnAdResponse);
            }
        });
    }

    /// <summary>
    /// After the server confirms the watched ad, the same window the play button opens is pushed.
    /// </summary>
    void OnAdResponse(AdWatchedResponse response)
    {
        if (GlobalManager.instance.features.Powerplays)
        {
            Singleton<WindowManager>.Get.Push<PowerPlaySelectionWindow>().Start(roomID);
        }
        else
        {
            Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start(roomID);
        }
    }
}
