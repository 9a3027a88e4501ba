/*
 * Shows the top-priority offer group as a main-screen banner with its texts, a live countdown and
 * a button that opens the offer popup. Setup runs at Start and again on each purchase or
 * offer-update message. A new group id shows the throbber and reloads the background, while the
 * same id only refreshes the texts. Callbacks are registered with this component as owner and
 * dropped in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

using Com.Dorvoro.Mango.Pvp.Messages;

using System.Collections;

public class OfferPackBanner : MonoBehaviour
{
    //Packets for scrolling animation
    public Text[] texts;
    public HorizontalLayoutGroup layout;

    public Text topText;
    public Text offerName;
    public Text timer;
    public Image background;
    public Button button;

    //Packets for hiding the thing
    public CanvasGroup canvasGroup;
    private OfferGroupModel model;

    private const string BACKGROUNDS_PATH = "GUI/SpecialOffers/Backgrounds/";

    //Loading animation
    public GameObject throbber;
    /// <summary>
    /// Showing the throbber sets the banner alpha to 0 and disables the button; hiding it restores
    /// both, so the banner stays unclickable until its background has loaded.
    /// </summary>
    protected bool ThrobberActive
    {
        get { return throbber.activeSelf; }
        set
        {
            throbber.SetActive(value);
            canvasGroup.alpha = value ? 0f : 1f;
            button.interactable = !value;
        }
    }

    public void OnEnable()
    {
        // Deactivating the GameObject stops its coroutines, so a background load cut off that way
        // is restarted here while the throbber is still showing.
        if (ThrobberActive && model != null)
            StartCoroutine(LoadBackgroud());
    }

    private IEnumerator LoadBackgroud()
    {
        background.sprite = Resources.Load<Sprite>(BACKGROUNDS_PATH + model.bannerBackground);
        yield return new WaitForEndOfFrame();
        ThrobberActive = false;
    }

    public void Start()
    {
        ConnectionHandler.Get.RegisterResponseCallback<OfferPackPurchasedNotification>(response =>
        {
            OnOfferPackUpdate();
        }, this).RegisterResponseCallback<OfferPacksUpdate>(response =>
        {
            OnOfferPackUpdate();
        }, this);

        Setup();
    }

    private void OnOfferPackUpdate()
    {
        Setup();
    }

    private void Setup()
    {
        OfferGroupModel packModel = OfferPackManager.Get.GetOfferGroupWithTopPriority();
        if (packModel == null)
        {
            // With no offer group the banner is hidden and disabled, and the stored model is left
            // as it was.
            canvasGroup.alpha = 0f;
            button.interactable = false;
            return;
        }

        if (model == null || packModel.id != model.id)
        {
            model = packModel;

            ThrobberActive = true;
            StartCoroutine(LoadBackgroud());
        }
        else
        {
            ThrobberActive = false;
        }

        foreach (Text text in texts)
            text.alignment = model.mainScreenCentered ? TextAnchor.MiddleCenter : TextAnchor.MiddleRight;

        layout.childAlignment = model.mainScreenCentered ? TextAnchor.MiddleCenter : TextAnchor.MiddleRight;

        topText.text = L.Loc(model.bannerTextTop);
        offerName.text = L.Loc(model.bannerTextBig);
        timer.text = GuiUtils.timeDiffToStr(OfferPackManager.Get.GetRemainingTime(model));

        button.onClick.SetListener(() =>
        {
            // The lambda reads the model field at click time, so the popup opens whichever group
            // is stored at that moment.
            WindowManager.Get.Push<OfferPackPopup>().Start(model, "main_screen_panel");
        });
    }

    void Update()
    {
        if (model != null)
        {
            timer.text = GuiUtils.timeDiffToStr(OfferPackManager.Get.GetRemainingTime(model));
        }
    }

    private void OnDestroy()
    {
        ConnectionHandler.Get.UnregisterAllCallbacks(this);
    }
}
