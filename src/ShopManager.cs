/*
 * Holds the client's shop state from the server's ShopResponse: the daily gear deals with their
 * parallel remaining-card counts, the shop and powerplay chest lists, and the deals timer. Init
 * applies the first response and registers for later ones. Each response refreshes an open
 * GearBuyWindow and the main screen's shop panels. Update turns the stored end timestamp into
 * seconds left, and the price helpers read the deal counts.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : Singleton<ShopManager>
{
    /// <summary>
    /// Parallel to howManyCardsLeft: index i in one list matches index i in the other.
    /// </summary>
    public RepeatedField<int> gearDeals;
    public RepeatedField<int> howManyCardsLeft;
    public float secondsToDealsEnd;
    /// <summary>
    /// An absolute time on the Time.realtimeSinceStartup clock.
    /// </summary>
    public float nextDealsTimestamp;

    public List<Chest> shopChests;
    public List<Chest> powerplayChests;

    public void Init(ShopResponse msg)
    {
        OnShopResponse(msg);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<ShopResponse>(OnShopResponse, this);
    }

    private void OnShopResponse(ShopResponse msg)
    {
        gearDeals = msg.Deals;
        shopChests = msg.ShopChests.ToList();
        powerplayChests = msg.PowerplayChests.ToList();
        
        howManyCardsLeft = msg.HowManyCardsLeft;
        // Storing an end time lets Update recompute the countdown every frame; a response at 100s
        // with 60 seconds left gives 160.
        nextDealsTimestamp = Time.realtimeSinceStartup + msg.SecondsToDealsEnd;
        var gearBuyWindow = Singleton<WindowManager>.Get.GetWindow<GearBuyWindow>();
        if (gearBuyWindow != null) gearBuyWindow.RefreshBuyPanel();
        if (MainScreenWindow.Get != null) MainScreenWindow.Get.ShopScreenView.RefreshCategoryPanels();
    }

    public void Update()
    {
        // Clamped to zero once the end time has passed.
        secondsToDealsEnd = System.Math.Max(nextDealsTimestamp - Time.realtimeSinceStartup, 0);
    }

    public int CalculatePrice(GearModel gearModel)
    {
        var model = Singleton<Model>.Get.GetRarityPricesModel(gearModel.rarity);
        var cardLimit = model.cardsLimit;
        // Cards bought equals the limit minus cards left, so a limit of 10 with 7 left gives 3
        // bought.
        var bought = cardLimit - HowManyCardsLeftForGear(gearModel.id);
        if (bought >= cardLimit) return 0;
        // The float cast avoids integer division. With startPrice 100, endPrice 50, cardsLimit 10
        // and 3 bought, the price is 100 + 3*50/10 = 115.
        float price = model.startPrice + (float)bought * model.endPrice / model.cardsLimit;
        return Mathf.CeilToInt(price);
    }

    public void BuyDailyDeal(GearModel gearModel, int price)
    {
        var message = new BuyDailyDealMessage();
        message.BoughtGearId = gearModel.id;
        message.Price = price;
        Singleton<ConnectionHandler>.Get.SendNotification(message, true);
        int cardQuantityIndex = GetCardQuantityIndex(gearModel.id);
        // The local count drops by one but not below zero, so the displayed price rises before the
        // next ShopResponse arrives.
        howManyCardsLeft[cardQuantityIndex] = Mathf.Max(0, howManyCardsLeft[cardQuantityIndex] - 1);
        SoundManager.instance.PlaySingle(SoundManager.instance.buyConfirmation, false);
    }

    //Returns -1 if the gear is not among the current deals
    public int GetCardQuantityIndex(int gearId)
    {
        for (int i = 0; i < gearDeals.Count; i++)
        {
            if (gearDeals[i] == gearId)
            {
                return i;
            }
        }

        return -1;
    }

    public int HowManyCardsLeftForGear(int gearId)
    {
        var idx = GetCardQuantityIndex(gearId);
        return howManyCardsLeft[idx];
    }

    public void ColorInsufficentHCText(Text text, int cost)
    {
        // Amounts the player cannot afford use the colour controller's warning colour; otherwise
        // the text is white.
        if (!Singleton<Player>.Get.HasEnoughHC(cost))
            text.color = GlobalManager.instance.colorController.insufficentCurrencyColor;
        else
            text.color = Color.white;
    }

    public void ColorInsufficentSCText(Text text, int cost)
    {
        if (!Singleton<Player>.Get.HasEnoughSC(cost))
            text.color = GlobalManager.instance.colorController.insufficentCurrencyColor;
        else
            text.color = Color.white;
    }
}
