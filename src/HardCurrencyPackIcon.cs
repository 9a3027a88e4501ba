/*
 * Shop tile for a hard-currency pack. It stays non-interactable with its price hidden until the
 * purchase manager reports that it is initialised. Update checks that flag once;
 * OnPaymentInitizalized then enables the button and shows the store's localized price string,
 * which a click passes on to CurrencyBuyWindow.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class HardCurrencyPackIcon : ShopIcon
{
    public Text titleText;
    public Text quantitytext;
    public Image icon;
    public Text price;
    public Button button;

    private HcPacksModel hcPack;

    /// <summary>
    /// Set on the first initialised frame so the store price is fetched only once.
    /// </summary>
    private bool shopInitialized = false;
    public string localizedPriceString = string.Empty;

    public void Init(HcPacksModel hcPack)
    {
        this.hcPack = hcPack;
        Fill();
        button.onClick.AddListener(OnIconClick);
    }

    public override void Refresh()
    {
    }

    protected override void Fill()
    {
        titleText.text = L.Loc(hcPack.name);
        quantitytext.text = hcPack.quantity.ToString();
        // This text is hidden by the lines below and overwritten once payments are initialised.
        price.text = hcPack.price.ToString() + " PLN";
        icon.sprite = Resources.Load<Sprite>(hcPack.icon);
        icon.SetNativeSize();

        button.interactable = false;
        price.gameObject.SetActive(false);
    }

    public void OnPaymentInitizalized()
    {
        button.interactable = true;
        price.gameObject.SetActive(true);
        localizedPriceString =
            GlobalManager.instance.purchaseManager.GetLocalizedPriceString(hcPack.itemId).ToUpper();
        price.text = localizedPriceString;
    }

    protected override void OnIconClick()
    {
        // Clicks arrive only after the button is enabled, so by then localizedPriceString holds
        // the store price.
        Singleton<WindowManager>.Get.Push<CurrencyBuyWindow>()
            .Start(hcPack.id, ECurrencyPack.HardCurrency, localizedPriceString);
    }

    private void Update()
    {
        if (GlobalManager.instance.purchaseManager.IsInitialized && !shopInitialized)
        {
            shopInitialized = true;
            OnPaymentInitizalized();
        }
    }
}
