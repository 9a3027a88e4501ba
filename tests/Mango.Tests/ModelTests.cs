/*
 * Loads the model.json placed beside the test assembly through the static Model.ParseJson and
 * reads the results back from the Model singleton. It then checks the lookups the screens use:
 * gear lists, upgrades, rooms, fish lists, divisions, league rewards, chests and chest items.
 * Dispose disposes the singleton this test filled.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Model.ParseJson reading the game server stand-in's model into the tables the screens use.
/// </summary>
[Collection("engine")]
public class ModelTests : IDisposable
{
    public void Dispose()
    {
        Singleton<Model>.Get.Dispose();
    }

    [Fact]
    public void ParseJsonFillsTheTablesTheScreensUse()
    {
        Model.ParseJson(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json")));

        Model model = Singleton<Model>.Get;
        Assert.Equal(new[] { 1, 2 }, model.GetRods().Select(g => g.id));
        Assert.Equal(new[] { 11, 12 }, model.GetReels().Select(g => g.id));
        Assert.Equal(new[] { 21, 22 }, model.GetAllGear3().Select(g => g.id));
        // First upgrade entry of gear 1, the 50 coins SpendTests pays for level 2.
        Assert.Equal(50, model.gearToUpgrades[1][0].scPrice);
        Assert.Equal(100, model.GetRoomModel(2).entryFee);
        // Fish lists are grouped by room id; room 1 holds lists 1 and 4.
        Assert.Equal(new[] { 1, 4 }, model.roomToFishLists[1].Select(l => l.id));
        Assert.Equal(3, model.lastDivision.id);
        Assert.Equal(2, model.GetLeagueReward(2, 5).chestId);
        Assert.Equal(150, model.chests[3].shopPrice);
        Assert.Equal(new[] { 1, 2, 3 }, model.chestToItems[10][0].idSet);
    }
}
