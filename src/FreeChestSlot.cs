/*
 * Draws the free chest slot, which offers a queued free chest and, when none is queued, a chest
 * earned by watching a rewarded ad. On enable it asks the server about the free-chest ad
 * placement, and the reply sets the flags that make the ad chest visible and clickable. The
 * NextChest and AdChest getters also switch between the free and ad layouts as a side effect, so
 * each Refresh re-applies the layout. Refresh runs every frame, and a queued free chest takes
 * precedence over the ad chest.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class FreeChestSlot : ChestSlot
{
    public GameObject timeLabelBackground;

    public Text timeLabel;
    public Image firstChestImage;

    public Sprite blackChestIcon;
    public Image background;

    public GameObject frame;
    public GameObject shadow;
    public GameObject freeChestLayout;
    public GameObject adChestLayout;
    public Animator chestAnimator;

    private const string idleTrigger = "Idle";
    private const string jumpTrigger = "Jump";

    /// <summary>
    /// Set only by ad responses; false until the first reply arrives.
    /// </summary>
    private bool isAdChestVisible;
    /// <summary>
    /// Cleared when an ad starts and set again only by a new ad response, so repeated taps cannot
    /// start a second ad meanwhile.
    /// </summary>
    private bool isAdButtonInteractable = false;

    public override void OnClick()
    {
        if (NextChest != null)
        {
            Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(NextChest);
        }
        else if (AdChest != null && isAdButtonInteractable)
        {
            ShowAd();
        }
    }

    public override void UpdateRemainingTime()
    {
        // The free chest timer wins; the ad timer is used only when the ad chest is visible.
        if (Singleton<ChestsManager>.Get.nextFreeChestTime != null)
        {
            timeToNextChest = Singleton<ChestsManager>.Get.nextFreeChestTime.Value - Time.realtimeSinceStartup;
        }
        else if (isAdChestVisible && Singleton<ChestsManager>.Get.nextAdChestTime != null)
        {
            timeToNextChest = Singleton<ChestsManager>.Get.nextAdChestTime.Value - Time.realtimeSinceStartup;
        }
        else
        {
            timeToNextChest = 0f;
        }
    }
    public override Com.Dorvoro.Mango.Pvp.Messages.Chest NextChest
    {
        get
        {
            if (Singleton<ChestsManager>.Get.freeChests != null && Singleton<ChestsManager>.Get.freeChests.Count > 0)
            {
                freeChestLayout.SetActive(true);
                adChestLayout.SetActive(false);
                // Shows the last chest in the list.
                return Singleton<ChestsManager>.Get.freeChests[Singleton<ChestsManager>.Get.freeChests.Count - 1];
            }
            return null;
        }
    }

    private Com.Dorvoro.Mango.Pvp.Messages.Chest AdChest
    {
        get
        {
            if (isAdChestVisible && Singleton<ChestsManager>.Get.adChests != null && Singleton<ChestsManager>.Get.adChests.Count > 0)
            {
                freeChestLayout.SetActive(false);
                adChestLayout.SetActive(true);

                return Singleton<ChestsManager>.Get.adChests[Singleton<ChestsManager>.Get.adChests.Count - 1];
            }

            freeChestLayout.SetActive(true);
            adChestLayout.SetActive(false);
            return null;
        }
    }

    public override void Refresh()
    {
        UpdateRemainingTime();
        // The countdown label is written only when the base's NeedsRefresh reports false;
        // timeToNextChest is rounded up, so 4.2 seconds shows as 5.
        if (!NeedsRefresh())
        {
            timeLabel.text = GuiUtils.timeDiffToStr(Mathf.CeilToInt(timeToNextChest));
        }
        SpriteController spriteController = GlobalManager.instance.spriteController;
        if (NextChest != null || AdChest != null)
        {
            // NextChest is read first, so a free chest wins when both exist; each getter call also
            // re-sets the layouts.
            var chest = NextChest ?? AdChest;
            background.sprite = spriteController.readyChestFree;
            shadow.SetActive(true);
            frame.SetActive(true);
            ChestModel chestModel = Singleton<Model>.Get.chests[chest.Id];
            firstChestImage.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
            timeLabelBackground.SetActive(false);
            button.interactable = true;
            // Jump is triggered every frame while a chest is shown.
            chestAnimator.SetTrigger(jumpTrigger);
        }
        else
        {
            timeLabelBackground.SetActive(true);
            background.sprite = spriteController.noChestFreeOrRound;
            frame.SetActive(false);
            shadow.SetActive(false);
            firstChestImage.sprite = blackChestIcon;
            button.interactable = false;
            chestAnimator.SetTrigger(idleTrigger);
        }
    }

    public void Update()
    {
        Refresh();
    }

    private void OnEnable()
    {
        SendAdRequest();
    }

    private void SendAdRequest()
    {
        var request = new AdRequest
        {
            AdPlacement = AdPlacement.FreeChest
        };

        Singleton<ConnectionHandler>.Get.SendRequest<AdResponse>(request, OnAdResponse);
    }

    private void OnAdResponse(AdResponse response)
    {
        // The ad chest shows only when the server allows it and Timestamp is zero or below; a
        // positive Timestamp hides it.
        isAdChestVisible = response.CanShow && response.Timestamp <= 0;
        isAdButtonInteractable = isAdChestVisible;
    }

    private void ShowAd()
    {
        isAdButtonInteractable = false;
        // Falls back to the no-ads popup when no ad is loaded, leaving the button non-clickable
        // until the next ad response.
        if (Common.Managers.IronSourceManager.get.AreAnyAdsAvaible())
        {
            ShowIronSourceAd();
        }
        else
        {
            Singleton<WindowManager>.Get.Push<NoAdsPopup>();
        }
    }

    private void ShowIronSourceAd()
    {
        Common.Managers.IronSourceManager.get.ShowRewarded(shown =>
        {
            // Only a shown ad is reported to the server; otherwise the placement is queried again,
            // which restores the flags from the new reply.
            if (shown)
            {
                var request = new AdWatchedRequest
                {
                    AdPlacement = AdPlacement.FreeChest
                };

                Singleton<ConnectionHandler>.Get.SendRequest<AdWatchedResponse>(request, response =>
                {
                    freeChestLayout.SetActive(true);
                    adChestLayout.SetActive(false);
                    // AdChest is read when the server reply arrives, using the flags and list as
                    // they are at that moment.
                    Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(AdChest);
                });
            }
            else
            {
                SendAdRequest();
            }
        });
    }
}
