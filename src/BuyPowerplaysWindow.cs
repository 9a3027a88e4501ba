/*
 * Popup for buying a powerplay pack, which is sold as a chest. Start looks up the pack by model id
 * and fills the connector's title, icon, price and quantity range from the pack's chest contents,
 * then wires the buy and close buttons. Buying first pops this window. It then either opens the
 * matching server chest in ChestOpeningWindow or, when hard currency is short, pushes
 * NoCurrencyWindow. Start must run before any click, because OnBuyClick reads ppPack.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class BuyPowerplaysWindow : AWindow<BuyPowerplaysWindowConnector>
{
    private int modelId;
    private PowerplayPacksModel ppPack;

    public BuyPowerplaysWindow() : base("GUI/Shop/BuyPowerplaysWindow", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(int modelId, ChestModel chest)
    {
        this.modelId = modelId;
        ppPack = Singleton<Model>.Get.powerplayPacks[modelId];
        
        // The price colour and text come from the chest passed in, while OnBuyClick reads the
        // chest model again through ppPack.chestId.
        Singleton<ShopManager>.Get.ColorInsufficentHCText(connector.priceText, chest.shopPrice);
        connector.priceText.text = chest.shopPrice.ToString();
        connector.buyButton.onClick.AddListener(OnBuyClick);
        connector.title.text = L.Loc(ppPack.name).ToUpper();
        connector.titleIcon.sprite = Resources.Load<Sprite>(ppPack.icon);

        var chestItems = Singleton<Model>.Get.chestToItems[ppPack.chestId];
        // Only entries of type "powerplay" count. Guaranteed entries (probabilityWeight at least
        // 1) add to both bounds, and chance entries add only to the maximum. For example, a
        // guaranteed 2–3 entry plus a chance entry with max 2 gives min 2 and max 5.
        int minQ = 0;
        int maxQ = 0;
        foreach (var cItem in chestItems)
        {
            if (cItem.type == "powerplay")
            {
                if (cItem.probabilityWeight >= 1)
                {
                    minQ += cItem.minQuantity;
                    maxQ += cItem.maxQuantity;
                }
                else
                {
                    maxQ += cItem.maxQuantity;
                }
            }
        }

        // Equal bounds show as a single count such as "x5"; otherwise a "min - max" range is
        // shown.
        if (minQ == maxQ)
        {
            connector.quantity.text = "x" + minQ.ToString();
        }
        else
        {
            connector.quantity.text = string.Format("{0} - {1}", minQ, maxQ);
        }

        connector.closeButton.onClick.AddListener(() => { Singleton<WindowManager>.Get.Pop<BuyPowerplaysWindow>(); });
    }

    private void OnBuyClick()
    {
        // The window is popped before the currency check so that either follow-up window takes its
        // place.
        Singleton<WindowManager>.Get.Pop<BuyPowerplaysWindow>();
        var chestModel = Singleton<Model>.Get.chests[ppPack.chestId];
        if (Singleton<Player>.Get.HasEnoughHC(chestModel.shopPrice))
        {
            // The Chest instance is looked up by id in ShopManager's current server list of
            // powerplay chests.
            var chest = Singleton<ShopManager>.Get.powerplayChests.Find(ch => ch.Id == chestModel.id);
            Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(chest, 0.3f, true, true, false);
        }
        else
        {
            Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
        }
    }

    public override void OnFinish()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void Update()
    {
    }
}
