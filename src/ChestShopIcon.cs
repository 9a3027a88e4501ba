/*
 * Shop tile for one chest. Init caches the server Chest and its ChestModel, fills the title,
 * fishery name, price and icon from the model tables, and a click opens a ChestPopup of the Buy
 * type.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class ChestShopIcon : ShopIcon
{
    public Button button;
    public Text title;
    public Text fishery;
    public Text price;
    public Image chestIcon;

    private Chest chest;
    private ChestModel chestModel;

    public void Init(Chest chest)
    {
        this.chest = chest;
        chestModel = Singleton<Model>.Get.chests[chest.Id];
        Fill();
        button.onClick.SetListener(OnIconClick);
    }

    /// <summary>
    /// Left empty because ChestShopPanel.Refresh destroys and rebuilds the tiles instead of
    /// refreshing them.
    /// </summary>
    public override void Refresh()
    {
    }

    protected override void Fill()
    {
        title.text = L.Loc(Singleton<Model>.Get.chestTypes[chestModel.type].name).ToUpper();
        price.text = chestModel.shopPrice.ToString();
        fishery.text = L.Loc(Singleton<Model>.Get.rooms[chestModel.fishery].name).ToUpper();
        chestIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
    }

    protected override void OnIconClick()
    {
        // The popup receives the chest model, not the server Chest instance.
        Singleton<WindowManager>.Get.Push<ChestPopup>().Start(chestModel, -1, EChestPopupType.Buy);
    }
}
