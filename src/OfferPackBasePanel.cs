/*
 * Shows one offer pack inside a popup or shop strip, with subclasses filling the group-level and
 * offer-level content. This class handles the throbber, background sprites, buy button, countdown
 * timer and purchase animation. Callers invoke FillOfferInfo and FillOfferGroupInfo. A new group
 * switches on the throbber and starts a coroutine that loads the background sprites and then
 * reveals the panel objects. A buy click hands the offer and the icon positions returned by Fill
 * to OfferPackManager. A purchase notification for this offer plays the buy animation, and its
 * animation event re-runs the popup's Setup and refreshes the shop's offer packs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public abstract class OfferPackBasePanel : MonoBehaviour
{
    /// <summary>
    /// Resources folder prefix; the group's image names are appended to it to build sprite load
    /// paths.
    /// </summary>
    private const string BACKGROUNDS_PATH = "GUI/SpecialOffers/Backgrounds/";
    public Image offerImage;
    public GameObject throbber;
    public GameObject[] panelObjects;
    public AnimationEventWrapper animEventWrapper;
    public Animator animator;
    public Text timer;
    [Header("Buy Button")] public Text priceText;
    public Button buyButton;

    [Header("Background")] public Image offerBG;
    public Image itemBG;
    public Image badgeImage;

    [HideInInspector] public OfferModel offerModel;
    [HideInInspector] public OfferGroupModel offerGroupModel;

    protected abstract void Fill(OfferGroupModel offerGroupModel);
    /// <summary>
    /// Returns world positions of the sc icon (Item1) and the hc icon (Item2), or Vector3.zero
    /// where none exists; the buy click copies them into OfferPackManager.
    /// </summary>
    protected abstract Pair<Vector3, Vector3> Fill(OfferModel offerModel);

    /// <summary>
    /// Set once the purchase manager is seen ready while an offer is present, so the store price is
    /// written only once per FillOfferInfo.
    /// </summary>
    private bool shopInitialized;

    /// <summary>
    /// Reading reports the throbber's state; setting it shows the throbber and hides every panel
    /// object, or the reverse.
    /// </summary>
    protected bool ThrobberActive
    {
        get { return throbber.activeSelf; }
        set
        {
            throbber.SetActive(value);
            Array.ForEach(panelObjects, obj => obj.SetActive(!value));
        }
    }

    public void OnEnable()
    {
        // Resumes a pending background load for a panel that was filled while inactive, since a
        // coroutine cannot be started on an inactive object.
        if (ThrobberActive && offerGroupModel != null)
        {
            StartCoroutine(LoadFromBundle());
        }
    }

    public void Start()
    {
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OfferPackPurchasedNotification>(OnOfferPackPurchased,
            this);
        // Fires from the animation started by the OfferPackBuy trigger: it re-enables the UI queue
        // that OnOfferPackPurchased disabled, re-runs the popup's Setup if the popup is open, and
        // refreshes the shop's offer packs.
        animEventWrapper.onEvent += () =>
        {
            Singleton<UIQueue>.Get.IsEnabled = true;
            if (Singleton<WindowManager>.Get.Contains<OfferPackPopup>())
            {
                Singleton<WindowManager>.Get.GetWindow<OfferPackPopup>().Setup();
            }

            MainScreenWindow.Get.ShopScreenView.RefreshOfferPacks();
        };
    }

    private void OnOfferPackPurchased(OfferPackPurchasedNotification msg)
    {
        if (msg.OfferPackId == offerModel.id)
        {
            animator.SetTrigger("OfferPackBuy");
            Singleton<UIQueue>.Get.IsEnabled = false;
        }
    }

    public void FillOfferGroupInfo(OfferGroupModel offerGroupModel)
    {
        // Filling the same group id again skips the reset, so a repeated call only retries a load
        // that is still pending.
        if (this.offerGroupModel == null || this.offerGroupModel.id != offerGroupModel.id)
        {
            this.offerGroupModel = offerGroupModel;
            ThrobberActive = true;
            timer.text = GuiUtils.timeDiffToStr(Singleton<OfferPackManager>.Get.GetRemainingTime(offerGroupModel));
            Fill(offerGroupModel);
        }

        if (ThrobberActive && gameObject.activeInHierarchy)
        {
            StartCoroutine(LoadFromBundle());
        }
    }

    public void FillOfferInfo(OfferModel offerModel)
    {
        this.offerModel = offerModel;
        shopInitialized = false;
        // Only hc prices are written here; for real_money the text stays empty until
        // OnPaymentInitizalized sets the store's price string.
        priceText.text = offerModel.priceType == "hc" ? offerModel.price.ToString() : string.Empty;
        Pair<Vector3, Vector3> iconPositions = Fill(offerModel);
        buyButton.interactable = true;
        buyButton.onClick.SetListener(() =>
        {
            // Subscribing before the purchase lets a failure re-enable the button; until then the
            // button stays disabled unless OnDisable resets it.
            Singleton<OfferPackManager>.Get.onPurchaseFailed += UnlockBuyButton;
            buyButton.interactable = false;
            Singleton<OfferPackManager>.Get.PurchaseOffer(offerModel);
            Singleton<OfferPackManager>.Get.scIconPosition = iconPositions.Item1;
            Singleton<OfferPackManager>.Get.hcIconPosition = iconPositions.Item2;
            Singleton<OfferPackManager>.Get.storeItemId = offerModel.storeItemId;
            Singleton<OfferPackManager>.Get.middlePosition = timer.rectTransform.position;
        });
    }

    private IEnumerator LoadFromBundle()
    {
        offerBG.sprite = Resources.Load<Sprite>(BACKGROUNDS_PATH + offerGroupModel.backgroundImage);
        itemBG.sprite = Resources.Load<Sprite>(BACKGROUNDS_PATH + offerGroupModel.itemPanelImage);
        if (offerImage != null)
        {
            offerImage.sprite = Resources.Load<Sprite>(BACKGROUNDS_PATH + offerGroupModel.bannerIcon);
        }

        // The throbber stays up until the end of the frame in which the sprites were assigned.
        yield return new WaitForEndOfFrame();
        ThrobberActive = false;
    }


    public void OnPaymentInitizalized()
    {
        if (offerModel.priceType == "real_money")
        {

            Debug.Log("ITEM NAMME = " + offerModel.storeItemId);
            priceText.text = GlobalManager.instance.purchaseManager.GetLocalizedPriceString(offerModel.storeItemId).ToUpper();
        }
    }

    public void UnlockBuyButton()
    {
        buyButton.interactable = true;
    }

    void Update()
    {
        // Polls each frame until the purchase manager is ready and an offer is set, then fills the
        // real-money price once.
        if (GlobalManager.instance.purchaseManager.IsInitialized && !shopInitialized)
        {
            if (offerModel != null)
            {
                shopInitialized = true;
                OnPaymentInitizalized();
            }
        }

        // A non-hc offer passes 0 as the hc cost.
        Singleton<ShopManager>.Get.ColorInsufficentHCText(priceText, offerModel.priceType == "hc" ? offerModel.price : 0);
        timer.text = GuiUtils.timeDiffToStr(Singleton<OfferPackManager>.Get.GetRemainingTime(offerGroupModel));
    }

    /// <summary>
    /// Disabling resets the button and drops the failure subscription, so a panel shown again
    /// starts with an enabled button.
    /// </summary>
    private void OnDisable()
    {
        UnlockBuyButton();
        Singleton<OfferPackManager>.Get.onPurchaseFailed -= UnlockBuyButton;
    }

    private void OnDestroy()
    {
        // Also unregisters the callbacks owned by this panel on ConnectionHandler, which include
        // the purchase notification registered in Start.
        Singleton<OfferPackManager>.Get.onPurchaseFailed -= UnlockBuyButton;
        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);
    }
}
