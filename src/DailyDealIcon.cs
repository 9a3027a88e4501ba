/*
 * Shop tile for one daily-deal gear item. Init stores the gear model, fills the tile and sends
 * clicks to GearBuyWindow. Fill applies rarity materials and labels and asks ShopManager for the
 * current price, which grows as cards are bought. A price of zero is shown as sold out, and the
 * button and currency icon are turned off.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class DailyDealIcon : ShopIcon
{
    public GearIcon gearIcon;

    public Text rarityLabel;
    public Text priceText;

    private GearModel gearModel;
    public Button button;

    public GameObject currencyIcon;

    public Image bottomImage;
    public Image topImage;

    public Text type;

    public void Init(GearModel gearModel)
    {
        this.gearModel = gearModel;
        Fill();
        gearIcon.SetIcon(gearModel);
        button.onClick.AddListener(OnIconClick);
    }

    protected override void OnIconClick()
    {
        Singleton<WindowManager>.Get.Push<GearBuyWindow>().Start(gearModel.id, 0);
    }

    public override void Refresh()
    {
        Fill();
    }

    protected override void Fill()
    {
        gearIcon.FillDailyDeal(gearModel);
        RarityModel rarityModel;
        // TryGetValue leaves rarityModel null for an unknown rarity, and then the materials are
        // skipped; the label below uses GetRarityModel instead.
        Singleton<Model>.Get.rarities.TryGetValue(gearModel.rarity, out rarityModel);
        if (rarityModel != null)
        {
            bottomImage.material = Singleton<GearManager>.Get.gearIconsMaterials[rarityModel.id];
            topImage.material = Singleton<GearManager>.Get.gearIconsMaterials[rarityModel.id];
        }

        type.text = L.Loc(Singleton<Model>.Get.gearTypes[gearModel.type].name);
        rarityLabel.text = L.Loc(Singleton<Model>.Get.GetRarityModel(gearModel.rarity).name);

        var price = Singleton<ShopManager>.Get.CalculatePrice(gearModel);
        // CalculatePrice returns 0 once all of the deal's cards are bought, and that is shown as
        // sold out.
        if (price == 0)
        {
            priceText.text = L.Loc("store_sold_out");
            button.interactable = false;
            currencyIcon.SetActive(false);
        }
        else
        {
            priceText.text = Mathf.CeilToInt(price).ToString();
        }
    }
}
