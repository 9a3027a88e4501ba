/*
 * Confirmation popup for a soft or hard currency pack. Start builds a CurrencyPack from the
 * scPacks or hcPacks table according to the pack type and fills the connector. Hard packs show a
 * price string and hide the price image; soft packs show their hard-currency cost, coloured by
 * whether the player can afford it. OnBuyClick starts a store payment for hard packs, while soft
 * packs either redirect to NoCurrencyWindow or send BuySCPackMessage and play coin particles.
 * OnBought takes a purchased item id and, when it matches this pack, plays pearl particles and
 * closes the window.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CurrencyBuyWindow : AWindow<CurrencyBuyWindowConnector>
{
    private int modelId;
    private ECurrencyPack packType;
    private CurrencyPack currPack;

    public CurrencyBuyWindow() : base("GUI/Shop/CurrencyBuyWindow", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(int modelId, ECurrencyPack packType, string localizedPriceString = "")
    {
        this.modelId = modelId;
        this.packType = packType;
        var spController = GlobalManager.instance.spriteController;

        // currPack is set only by these two cases, and the lines after the switch read it.
        switch (packType)
        {
            case ECurrencyPack.SoftCurrency:
                currPack = new CurrencyPack(Singleton<Model>.Get.scPacks[modelId]);
                connector.quantityIcon.sprite = spController.scIcon;
                // Soft packs are paid for in hard currency, so the hard-currency affordability
                // colour applies here.
                Singleton<ShopManager>.Get.ColorInsufficentHCText(connector.priceText, currPack.price);
                connector.priceText.text = currPack.price.ToString();
                break;
            case ECurrencyPack.HardCurrency:
                currPack = new CurrencyPack(Singleton<Model>.Get.hcPacks[modelId]);
                connector.priceImage.SetActive(false);
                connector.quantityIcon.sprite = spController.hcIcon;
                // HardCurrencyPackIcon passes an empty string until the purchase manager is
                // initialised; in that case the model price is shown with a fixed suffix.
                if (localizedPriceString == string.Empty)
                {
                    connector.priceText.text = currPack.price.ToString() + " PLN";
                }
                else
                {
                    connector.priceText.text = localizedPriceString;
                }

                break;
        }


        connector.buyButton.onClick.AddListener(OnBuyClick);
        connector.title.text = L.Loc(currPack.name);
        connector.titleIcon.sprite = currPack.icon;
        connector.quantity.text = currPack.quantity.ToString();
        connector.closeButton.onClick.AddListener(() => { Singleton<WindowManager>.Get.Pop<CurrencyBuyWindow>(); });
    }

    private void OnBuyClick()
    {
        // Hard packs go through the purchase manager by store item id, and this window stays open
        // until OnBought receives that item.
        if (packType == ECurrencyPack.HardCurrency)
        {
            var pack = Singleton<Model>.Get.hcPacks[modelId];
            GlobalManager.instance.purchaseManager.InitPayment(pack.itemId, pack.id);
        }
        else if (!Singleton<Player>.Get.HasEnoughHC(currPack.price))
        {
            Singleton<WindowManager>.Get.Pop<CurrencyBuyWindow>();
            Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
        }
        else
        {
            // The purchase request is sent to the server; nothing in this method changes the local
            // balance.
            BuySCPackMessage msg = new BuySCPackMessage();
            msg.ScPackId = modelId;
            Singleton<ConnectionHandler>.Get.SendNotification(msg, true);

            // Coins fly from the window's coinStart through coinMiddle to the top bar's coin
            // counter.
            GlobalManager.instance.particleController.coinParticles1.SetParticles(connector.coinStart.position,
                connector.coinMiddle.position, TopBarView.Get.connector.coinEnd.position);
            GlobalManager.instance.particleController.coinParticles1.PlayParticles();
            Singleton<WindowManager>.Get.Pop<CurrencyBuyWindow>();
        }
    }

    public void OnBought(string itemId)
    {
        var pack = Singleton<Model>.Get.hcPacks[modelId];
        // A purchase of any other item id is ignored, so only a window showing the matching pack
        // closes.
        if (pack.itemId == itemId)
        {
            // The pearl path reuses coinStart as its origin, then passes through pearlMiddle to
            // the top bar's pearl counter.
            GlobalManager.instance.particleController.pearlParticles.SetParticles(connector.coinStart.position,
                connector.pearlMiddle.position, TopBarView.Get.connector.pearlEnd.position);
            GlobalManager.instance.particleController.pearlParticles.PlayParticles();
            Singleton<WindowManager>.Get.Pop<CurrencyBuyWindow>();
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
