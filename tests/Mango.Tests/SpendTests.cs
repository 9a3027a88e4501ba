using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameSession;

/// <summary>
/// The jobs that spend and earn, run from the main screen as a player runs them, with the game
/// server stand-in applying them to the player's state.
/// </summary>
[Collection("port8701")]
public class SpendTests
{
    const string Start = "wait 1; click localhost; wait 3; click; wait 2; ";
    const string MainScreen = Start + "click closeButton; wait 1; ";
    const string Tap = "click ChestOpenPanel(Clone); wait 1; ";

    static string Repeat(string commands, int times)
    {
        return string.Concat(Enumerable.Repeat(commands, times));
    }

    [Fact]
    public void GearUpgradesForCoinsAndCardsIsEquippedAndSwitchesPreset()
    {
        string[] shows = Shows(GameSession.Run(MainScreen + "type addGear/p1 1; type addGear/p2 10; click addGear; " +
            "type addGear/p1 2; type addGear/p2 1; click addGear; wait 1; click gearButton; wait 1; click gear1Stats; wait 1; show; " +
            "click upgradeButton; wait 1; show; type addSC/p1 -950; click addSC; wait 1; click upgradeButton; wait 1; show; " +
            "click closeButton; wait 1; click BOW II; wait 1; click selectBtn; wait 1; show; click selectPresetButtons1; wait 1; show", dev: true));

        Assert.EndsWith("> GearInfoWindow", Windows(shows[0]));
        Assert.Contains("text label: POWER", shows[0]);
        Assert.Contains("text upgradePrice: 50", shows[0]);
        Assert.Contains("text progress: 10/2", shows[0]);
        // 50 coins and 2 cards buy level 2.
        Assert.Contains("text gold: 950", shows[1]);
        Assert.Contains("text progress: 8/4", shows[1]);
        Assert.Contains("text levelText: 2", shows[1]);
        // Short of the next 100 coins: the no-currency popup, and nothing spent.
        Assert.EndsWith("> NoCurrencyWindow", Windows(shows[2]));
        Assert.Contains("text titleText: Not enough coins", shows[2]);
        Assert.Contains("text gold: 0", shows[2]);
        Assert.Contains("text levelText: 2", shows[2]);
        Assert.Matches("text gearName: Bow II$", shows[3].Split('\n').First(l => l.StartsWith("text gearName:")).Trim());
        Assert.Matches("text gearName: Bow$", shows[4].Split('\n').First(l => l.StartsWith("text gearName:")).Trim());
    }

    [Fact]
    public void ShopSellsCardsPacksAndChestsForGemsAndRealMoneyGoesUnpaid()
    {
        string output = GameSession.Run(MainScreen + "click shopButton; wait 1; click 100/button; wait 1; click buyButton; wait 1; show; " +
            "click closeButton; wait 1; click addHC; wait 1; click 100/button; wait 1; click buyButton; wait 1; show; click closeBtn; wait 1; " +
            "click Bag of coins/button; wait 1; click buyButton; wait 1; show; click Pouch of gems/button; wait 1; click buyButton; wait 2; show; " +
            "click closeButton; wait 1; click GOLDEN CHEST; wait 1; click buyButton; wait 1; " + Repeat(Tap, 3) + "show; " +
            "click Powerplays; wait 1; click buyButton; wait 1; " + Repeat(Tap, 2) + "show", dev: true);
        string[] shows = Shows(output);

        // 50 gems do not buy a 100 gem card.
        Assert.EndsWith("> NoCurrencyWindow", Windows(shows[0]));
        Assert.Contains("text titleText: Not enough gems", shows[0]);
        Assert.Contains("text gems: 50", shows[0]);
        // With 1050 gems the card costs 100, the next one more.
        Assert.EndsWith("> GearBuyWindow", Windows(shows[1]));
        Assert.Contains("text gems: 950", shows[1]);
        Assert.Contains("text cardsLeft: 4 cards left", shows[1]);
        Assert.Contains("text priceText: 140", shows[1]);
        // 500 coins for 10 gems.
        Assert.Contains("text gold: 1500", shows[2]);
        Assert.Contains("text gems: 940", shows[2]);
        // The gem pack's payment opens, billing declines it, nothing is granted.
        Assert.Contains("Purchase Failed - product: hc_pack_1", output);
        Assert.Contains("text gems: 940", shows[3]);
        // The golden chest: 150 gems, then its 60 coins; the powerplay pack: 30 gems.
        Assert.EndsWith("> MainScreenWindow", Windows(shows[4]));
        Assert.Contains("text gems: 790", shows[4]);
        Assert.Contains("text gold: 1560", shows[4]);
        Assert.Contains("text gems: 760", shows[5]);
    }

    [Fact]
    public void DuelChestsUnlockSkipAndOpenAndFreeAndRoundChestsAreClaimed()
    {
        string[] shows = Shows(GameSession.Run(MainScreen + "click add_duel_chest; click add_duel_chest; click add_duel_chest; wait 1; " +
            "click duelChest0; wait 1; click unlockButton; wait 1; show; type addHC/p1 -40; click addHC; wait 1; " +
            "click duelChest2; wait 1; click anotherUnlockInProgressButton; wait 1; type addHC/p1 0; click addHC; wait 1; show; " +
            "click duelChest0; wait 1; click instantOpenButton; wait 1; show; click duelChest0; wait 1; show; " + Repeat(Tap, 3) + "show; " +
            "click freeChest; wait 1; " + Repeat(Tap, 3) + "show; type add_round_won/p1 3; click add_round_won; wait 1; " +
            "click roundChest; wait 1; show; " + Repeat(Tap, 3) + "show", dev: true));

        // Unlocking starts the wooden chest's minute.
        Assert.Matches("text timerLabel: 5\\dS", shows[0]);
        Assert.Contains("text fasterOpenCostLabel: 5", shows[0]);
        // The silver chest costs 20 gems: the server refuses it for 10.
        Assert.Contains("text gems: 10", shows[1]);
        Assert.Contains("text chestTypeLabel: Silver chest", shows[1]);
        // Skipping the rest of the minute costs 5 gems; the open chest shows its items when claimed.
        Assert.Contains("text gems: 5", shows[2]);
        Assert.EndsWith("> ChestOpeningWindow", Windows(shows[3]));
        Assert.Contains("text cardsCount: 2", shows[3]);
        Assert.EndsWith("> MainScreenWindow", Windows(shows[4]));
        Assert.Contains("text gold: 1020", shows[4]);
        // The free chest's 80 coins; then three won rounds make the round chest ready: 100 coins.
        Assert.Contains("text gold: 1100", shows[5]);
        Assert.Contains("text timeLabel: 3H 59M", shows[5]);
        Assert.EndsWith("> ChestOpeningWindow", Windows(shows[6]));
        Assert.EndsWith("> MainScreenWindow", Windows(shows[7]));
        Assert.Contains("text gold: 1200", shows[7]);
    }

    [Fact]
    public void SpecialOfferIsBoughtWithGemsItsChestsOpenAndRealMoneyGoesUnpaid()
    {
        string output = GameSession.Run(Start + "show; click buyButton; wait 2; show; " + Repeat(Tap, 3) + "show; " + Repeat(Tap, 3) +
            "show; click buyButton; wait 2; show; click closeButton; wait 1; show; click shopButton; wait 1; show", dev: true);
        string[] shows = Shows(output);

        // The UI queue shows the popup; the banner shows the offer too.
        Assert.EndsWith("> OfferPackPopup", Windows(shows[0]));
        Assert.Contains("text changeOfferCounter: 1/2", shows[0]);
        Assert.Contains("text priceText: 50", shows[0]);
        Assert.Contains("text offerName: STARTER PACK", shows[0]);
        // 50 gems buy 2000 coins, powerplays and two wooden chests, opened one by one: each gives
        // its 20 coins as it opens.
        Assert.EndsWith("> OfferPackPopup > ChestOpeningWindow", Windows(shows[1]));
        Assert.Contains("text gold: 3020", shows[1]);
        Assert.EndsWith("> OfferPackPopup > ChestOpeningWindow", Windows(shows[2]));
        Assert.Contains("text gold: 3040", shows[2]);
        // The real money offer is left: its payment is declined and nothing is granted.
        Assert.EndsWith("> OfferPackPopup", Windows(shows[3]));
        Assert.Contains("text gems: 0", shows[3]);
        Assert.Contains("text changeOfferCounter: 1/1", shows[3]);
        Assert.Contains("text gold: 3040", shows[3]);
        Assert.Contains("Purchase Failed - product: offer_2", output);
        Assert.Contains("text gems: 0", shows[4]);
        Assert.Contains("text gold: 3040", shows[4]);
        Assert.EndsWith("> MainScreenWindow", Windows(shows[5]));
        Assert.Contains("text offerName: STARTER PACK", shows[5]);
        Assert.Contains("text titleText: GEMS", shows[6]);
    }

    [Fact]
    public void FreeCoinsAdChestAndFreeEntryAskTheServerThenFindNoAd()
    {
        string output = GameSession.Run(MainScreen + "click freeCoins; wait 1; show; click watchButton; wait 1; show; click closeButton; wait 1; " +
            "click freeChest; wait 1; " + Repeat(Tap, 3) + "click freeChest; wait 1; show; click closeButton; wait 1; " +
            "type addSC/p1 -1080; click addSC; wait 1; click PLAY; wait 2; click Arena 1/playButton; wait 1; show", dev: true);
        string[] shows = Shows(output);

        Assert.EndsWith("> FreeCoinsPopup", Windows(shows[0]));
        Assert.Contains("text freeCoinsAmountText: 50", shows[0]);
        Assert.EndsWith("> NoAdsPopup", Windows(shows[1]));
        Assert.Contains("text gold: 1000", shows[1]);
        // After the free chest, its slot offers the ad chest.
        Assert.EndsWith("> NoAdsPopup", Windows(shows[2]));
        Assert.Contains("text gold: 1080", shows[2]);
        // Short of the first room's fee, its play button offers free entry for an ad.
        Assert.EndsWith("> NoAdsPopup", Windows(shows[3]));
        Assert.Contains("text gold: 0", shows[3]);
        Assert.True(Regex.Matches(output, "<<< .*AdResponse").Count >= 4);
    }

    [Fact]
    public void DebugPanelCommandsChangeThePlayerOnTheServer()
    {
        string output = GameSession.Run(MainScreen + "click addSC; click addHC; type addGear/p1 12; type addGear/p2 3; click addGear; " +
            "type preset/p1 12; type preset/p2 1; click preset; type chest_info/p1 3; click chest_info; click add_duel_chest; " +
            "click model_reload; click add_powerplays; type add_round_won/p1 2; click add_round_won; wait 1; show; " +
            "click trophies/sendBtn; wait 1; show; click gearButton; wait 1; show; click end_leagues; wait 2; show", dev: true);
        string[] shows = Shows(output);

        foreach (string command in new[] { "addSC", "addHC", "addGear", "preset", "add_duel_chest", "model_reload", "add_powerplays",
            "add_round_won", "trophies", "end_leagues" })
        {
            Assert.Contains(command + " done", output);
        }
        Assert.Contains("60 sc 0, 1 gear 1", output);
        Assert.Contains("text gold: 11000", shows[0]);
        Assert.Contains("text gems: 1050", shows[0]);
        Assert.Contains("text chestTypeLabel: Wooden chest", shows[0]);
        Assert.Contains("text progressLabel: 2/3", shows[0]);
        Assert.Contains("text trophies: 1000", shows[1]);
        Assert.Contains("text gearName: String II", shows[2]);
        Assert.EndsWith("> DivisionPopup", Windows(shows[3]));
    }
}
