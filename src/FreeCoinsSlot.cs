/*
 * Runs the free-coins button for the free-gift ad placement. Server ad replies decide whether the
 * button is visible, the reward amount shown and the cooldown. While visible, Update calls Refresh
 * each frame to switch between a countdown and a ready state. A click queries the server again and
 * opens the free coins popup only if that reply allows the ad; ForceRefresh triggers the same
 * query without opening anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Mango.Pvp.Messages;

public class FreeCoinsSlot : BetterSingleton<FreeCoinsSlot>
{
    public GameObject timeLabelBackground;
    public Text timeLabel;
    public Text freeCoinsAmount;
    public Image background;
    public Button button;
    public Animator iconAnimator;

    private const string idleTrigger = "Idle";
    private const string jumpTrigger = "Jump";

    private SpriteController spriteCtrl;

    /// <summary>
    /// Absolute time, on the realtimeSinceStartup clock, when the ad becomes available.
    /// </summary>
    private float nextAdTime;

    private float timeToNextAd;

    private bool forceUpdate;

    private bool isVisible = false;

    private GameObject visibilityObject = null;

    public virtual void Start()
    {
        if (spriteCtrl == null)
        {
            spriteCtrl = GlobalManager.instance.spriteController;
        }

        button.onClick.AddListener(OnClick);

        isVisible = false;
        // Visibility is shown by toggling the first child, so the object needs at least one child.
        visibilityObject = transform.GetChild(0).gameObject;
        UpdateVisibility();
    }

    private void OnClick()
    {
        SendAdRequest(() => 
        {
            Singleton<WindowManager>.Get.Push<FreeCoinsPopup>();
        });
    }

    private bool NeedsRefresh()
    {
        return timeToNextAd > 0;
    }

    /// <summary>
    /// Recomputed only while positive; once it reaches 0 or below it stays 0 until a new reply.
    /// Example: Timestamp 30 at realtime 100 sets nextAdTime 130, so at 112 it is 18.
    /// </summary>
    private void UpdateRemainingTime()
    {
        if (timeToNextAd > 0)
        {
            timeToNextAd = nextAdTime - Time.realtimeSinceStartup;
        }
        else
        {
            timeToNextAd = 0;
        }
    }

    private void Refresh()
    {
        UpdateRemainingTime();

        if (NeedsRefresh())
        {
            // Rounded up, so 17.3 seconds shows as 18.
            timeLabel.text = GuiUtils.timeDiffToStr(Mathf.CeilToInt(timeToNextAd));
            timeLabelBackground.SetActive(true);
            freeCoinsAmount.gameObject.SetActive(false);
            background.sprite = spriteCtrl.noFreeCoinsButton;
            button.interactable = false;
            iconAnimator.SetTrigger(idleTrigger);
        }
        else
        {
            background.sprite = spriteCtrl.availableFreeCoinsButton;
            timeLabelBackground.SetActive(false);
            button.interactable = true;
            iconAnimator.SetTrigger(jumpTrigger);
            freeCoinsAmount.gameObject.SetActive(true);
        }
    }

    public void Update()
    {
        if(isVisible)
        {
            Refresh();
        }
    }

    private void OnEnable()
    {
        SendAdRequest();
    }

    public void ForceRefresh()
    {
        SendAdRequest();
    }

    private void SendAdRequest(System.Action callback = null)
    {
        var request = new AdRequest
        {
            AdPlacement = AdPlacement.FreeGift
        };

        Singleton<ConnectionHandler>.Get.SendRequest<AdResponse>(request, response => OnAdResponse(response, callback));
    }

    private void OnAdResponse(AdResponse response, System.Action callback)
    {
        // A null reply changes nothing; a reply with CanShow false hides the button and skips the
        // callback.
        if (response != null)
        {
            isVisible = response.CanShow;
            UpdateVisibility();

            if (response.CanShow)
            {
                // "F0" formats the reward with no decimal places.
                freeCoinsAmount.text = response.Reward.ToString("F0");
                nextAdTime = Time.realtimeSinceStartup + (float)response.Timestamp;
                timeToNextAd = (float)response.Timestamp;

                callback?.Invoke();
            }
        }
    }

    private void UpdateVisibility()
    {
        button.interactable = isVisible;

        // The null check covers a reply that arrives before Start has set visibilityObject.
        if (visibilityObject != null)
        {
            visibilityObject.SetActive(isVisible);
        }
    }
}
