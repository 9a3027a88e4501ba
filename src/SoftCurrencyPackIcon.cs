/*
 * Shop tile for a soft-currency pack. Init fills the name, quantity, hard-currency price and icon
 * from the model, and a click opens CurrencyBuyWindow in soft-currency mode with an empty price
 * string. Refresh does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoftCurrencyPackIcon : ShopIcon
{
    public Text titleText;
    public Text quantitytext;
    public Image icon;
    public Text price;
    public Button button;

    private ScPacksModel scPack;

    public void Init(ScPacksModel scPack)
    {
        this.scPack = scPack;
        Fill();
        button.onClick.AddListener(OnIconClick);
    }

    public override void Refresh()
    {
    }

    protected override void Fill()
    {
        titleText.text = L.Loc(scPack.name);
        quantitytext.text = scPack.quantity.ToString();
        price.text = scPack.price.ToString();
        icon.sprite = Resources.Load<Sprite>(scPack.icon);
        icon.SetNativeSize();
    }

    protected override void OnIconClick()
    {
        Singleton<WindowManager>.Get.Push<CurrencyBuyWindow>()
            .Start(scPack.id, ECurrencyPack.SoftCurrency, string.Empty);
    }
}
