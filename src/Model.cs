/*
 * Holds every game configuration table, keyed by integer id, plus scalar settings, as the single
 * Model instance. ParseJson and ParseHttpJson both replace that instance with a newly deserialized
 * one and then call initModel. initModel derives lookup indexes, gear stat extremes, special
 * accuracy bonuses, the last league and casting speed figures from the loaded tables. The Get
 * methods index dictionaries directly, so a missing id throws KeyNotFoundException, and none of
 * them is usable before a parse. The accuracy helpers treat a larger range as a worse bonus, and
 * the largest range stands for a miss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utf8Json;
using System.Linq;
using Google.Protobuf;
using MiniJSON;

[Serializable]
public class Model : Singleton<Model>
{
    #region Fish

    public Dictionary<int, FishModel> fishes;
    public Dictionary<int, FishStarModel> fishStars;

    #endregion

    #region Room

    public Dictionary<int, FishListModel> fishLists;
    public Dictionary<int, FishListEntryModel> fishListEntries;
    public Dictionary<int, FishBehaviourModel> fishBehaviours;

    public Dictionary<int, RoomModel> rooms;

    public Dictionary<int, PowerplayModel> powerplays;

    #endregion

    #region Gear

    public Dictionary<int, GearModel> gear;
    public Dictionary<int, GearTypeModel> gearTypes;
    public Dictionary<int, GearUpgradeModel> gearUpgrades;
    public Dictionary<int, ComboBonusModel> comboBonuses;
    public Dictionary<int, AccuracyBonus> accuracyBonus;

    public Dictionary<int, FishAggression> fishAggressions;


    public Dictionary<int, RarityModel> rarities;

    #endregion

    public Dictionary<int, BotModel> bots;

    public Dictionary<int, OfferModel> offers;
    public Dictionary<int, OfferGroupModel> offerGroups;
    public Dictionary<int, OfferItemModel> offerItems;
    public Dictionary<int, OfferTriggerModel> offerTriggers;

    #region Chest

    public Dictionary<int, ChestTypeModel> chestTypes;
    public Dictionary<int, ChestGearRarityModel> chestGearRarities;

    public Dictionary<int, ChestModel> chests;
    public Dictionary<int, ChestItemModel> chestItems;

    public Dictionary<int, List<ChestItemModel>> chestToItems;

    public int freeChestCooldownSeconds;
    public int roundChestCooldownSeconds;

    #endregion

    #region Duel

    public int rejoinTimeout;
    public List<int> duelChestTypeQueue;
    public int requiredRoundWinsForChest;

    #endregion

    #region Leagues

    public Dictionary<int, LeagueModel> leagues;
    public Dictionary<int, LeagueRewardModel> leagueRewards;

    #endregion

    #region Economy

    public Dictionary<int, RaritiesPricesModel> raritiesPrices;
    public Dictionary<int, ScPacksModel> scPacks;
    public Dictionary<int, HcPacksModel> hcPacks;
    public Dictionary<int, PowerplayPacksModel> powerplayPacks;

    #endregion


    /// <summary>
    /// Built by initModel: gear id, then upgrade level, maps to the upgrade; a repeated gear and
    /// level pair keeps the one enumerated last.
    /// </summary>
    public Dictionary<int, Dictionary<int, GearUpgradeModel>> gearToUpgrades;

    /// <summary>
    /// Built by initModel: fish id, then star count, maps to the star model; GetFishStarsModel
    /// reads this index.
    /// </summary>
    public Dictionary<int, Dictionary<int, FishStarModel>> fishToStarModels;

    /// <summary>
    /// Built by initModel: room id maps to its fish lists, and fish list id maps to its entries, in
    /// table enumeration order.
    /// </summary>
    public Dictionary<int, List<FishListModel>> roomToFishLists;
    public Dictionary<int, List<FishListEntryModel>> fishListToFishEntries;

    public Dictionary<int, List<OfferItemModel>> offerPackToItems;

    public Dictionary<int, List<OfferModel>> offerGroupToOffers;


    public Dictionary<string, Dictionary<string, string>> langToLockit;

    public List<string> availableLanguages;

    public GearStats maxPresetStats;
    public GearStats minPresetStats;
    public GearStats maxRodStats;
    public GearStats maxReelStats;
    public GearStats maxGear3Stats;
    public GearStats minRodStats;
    public GearStats minReelStats;
    public GearStats minGear3Stats;

    public AccuracyBonus missedAccuracyBonus;

    public AccuracyBonus noAccuracyBonus;
    public AccuracyBonus wrongFishAccuracyBonus;


    public int fishBiteDelayMinMillis;
    public int fishBiteDelayMaxMillis;

    public float botMinimumFishingTime;
    public float botMaximumFishingTime;

    public int maxSpectatorSeconds;

    public int millisToShowConnectionLost;

    public int miniRoundBreak;

    public int fishDisplayTime;

    public int initialRod;
    public int initialReel;
    public int initialArrow;

    public Localization localization;

    public int maxNameCharacters;

    public List<int> rateUsAfterXDuelsWon;

    public float drawingUpdateTime;
    public float aimingUpdateTime;

    public int dailyDealRefreshSeconds;

    public int pulsingTimerSeconds;

    public float missedNotificationDisplayTime;

    public float recastDelayTime;

    public float fishBezierMoveTime;
    public float fishBezierTangentMultiplier1;
    public float fishBezierTangentMultiplier2;

    public float fishSpawnMaxDelay;

    public float fishSpawnMinSpeed;
    public float fishSpawnMaxSpeed;

    public float fishSpawnMinSpeedTime;
    public float fishSpawnMaxSpeedTime;

    public float fishSpawnDistance;

    public float fishExitSpeed;
    public float fishExitSpeedTime;

    public int electricEelAggressionCurve;

    public float lensStartLerp;
    public float lensStartLerpValue;

    public float lensEndLerp;
    public float lensEndLerpValue;

    public int tutorialFishListId;

    public int maxNumberOfScaleSteps;
    public float fishScaleStep;

    public bool gdprPopupEnabled;

    public bool rematchEnabled;
    public bool powerplayFtueEnabled;

    public bool tapToSkipEnabled;

    public LeagueModel lastDivision;

    public string storeURL;

    public double maxCastingSpeed;
    /// <summary>
    /// Starts at float.MaxValue so the first positive casting speed replaces it; with no positive
    /// speeds it stays there. maxCastingSpeed starts at 0, so only positive speeds raise it.
    /// </summary>
    public double minCastingSpeed = float.MaxValue;
    public double avgCastingSpeed;

    public int keepMoneyExitTimer;
    public int keepMoneyDuration;

    #region JsonParsing

    public static void ParseJson(string model)
    {
        // MiniJSON yields a plain graph of dictionaries and lists, which is handed to
        // Deserializer.Deserialize to build a new Model.
        object deserialized = Json.Deserialize(model);
        instance = Deserializer.Deserialize<Model>(deserialized);        
        instance.initModel();
    }

    public static void ParseHttpJson(byte[] model)
    {
        Debug.LogError("Parsing JSON");
        // The payload must be a JSON object with a result member, or the dictionary indexer throws
        // KeyNotFoundException. The bytes are parsed a second time below only to log that member.
        instance = Deserializer.Deserialize<Model>(Utf8Json.JsonSerializer.Deserialize<Dictionary<string, object>>(model)["result"]);
        Debug.LogError(instance);
        Debug.LogError(Utf8Json.JsonSerializer.Deserialize<Dictionary<string, object>>(model)["result"]);
        instance.initModel();
    }

    
    #endregion

    /// <summary>
    /// Must run after the tables are loaded, because each step reads them directly.
    /// </summary>
    void initModel()
    {
        #region gear upgrades

        gearToUpgrades = new Dictionary<int, Dictionary<int, GearUpgradeModel>>();

        foreach (GearUpgradeModel upgrade in gearUpgrades.Values)
        {
            if (!gearToUpgrades.ContainsKey(upgrade.gearId))
            {
                gearToUpgrades[upgrade.gearId] = new Dictionary<int, GearUpgradeModel>();
            }

            gearToUpgrades[upgrade.gearId][upgrade.level] = upgrade;
        }

        #endregion

        #region Fish Stars

        fishToStarModels = new Dictionary<int, Dictionary<int, FishStarModel>>();

        foreach (FishStarModel star in fishStars.Values)
        {
            if (!fishToStarModels.ContainsKey(star.fishId))
            {
                fishToStarModels[star.fishId] = new Dictionary<int, FishStarModel>();
            }
            fishToStarModels[star.fishId][star.stars] = star;
        }

        #endregion

        roomToFishLists = new Dictionary<int, List<FishListModel>>();

        foreach (FishListModel fishList in fishLists.Values)
        {
            var room = fishList.Room;
            
            if (!roomToFishLists.ContainsKey(room.id))
            {
                roomToFishLists[room.id] = new List<FishListModel>();
            }

            roomToFishLists[room.id].Add(fishList);
        }

        fishListToFishEntries = new Dictionary<int, List<FishListEntryModel>>();

        foreach (FishListEntryModel listEntry in fishListEntries.Values)
        {

            var fishList = listEntry.fishList;

            if (!fishListToFishEntries.ContainsKey(fishList.id))
            {
                fishListToFishEntries[fishList.id] = new List<FishListEntryModel>();
            }

            fishListToFishEntries[fishList.id].Add(listEntry);
        }

        var rods = GetRods();
        var reels = GetReels();
        var arrows = GetAllGear3();

        // Each extreme is seeded from the first gear of its kind, so at least one rod, reel and
        // gear-3 item must exist or indexing [0] throws. The loops then fold every item, the first
        // included, through GetMaxStats and GetMinStats.
        maxPresetStats = new GearStats();
        minPresetStats = new GearStats();
        maxRodStats = new GearStats(rods[0].GetMaxStats());
        minRodStats = new GearStats(rods[0].GetMinStats());
        maxReelStats = new GearStats(reels[0].GetMaxStats());
        minReelStats = new GearStats(reels[0].GetMinStats());
        maxGear3Stats = new GearStats(arrows[0].GetMaxStats());
        minGear3Stats = new GearStats(arrows[0].GetMinStats());

        foreach (var reel in reels)
        {
            maxReelStats = maxReelStats.GetMaxStats(reel.GetMaxStats());
            minReelStats = minReelStats.GetMinStats(reel.GetMinStats());
        }

        foreach (var rod in rods)
        {
            maxRodStats = maxRodStats.GetMaxStats(rod.GetMaxStats());
            minRodStats = minRodStats.GetMinStats(rod.GetMinStats());
        }

        foreach (var arrow in arrows)
        {
            maxGear3Stats = maxGear3Stats.GetMaxStats(arrow.GetMaxStats());
            minGear3Stats = minGear3Stats.GetMinStats(arrow.GetMinStats());
        }

        foreach (FishAggression fishAggression in fishAggressions.Values)
        {
            fishAggression.Init();
        }

        // Preset extremes combine the rod, reel and gear-3 extremes, so this must follow the three
        // loops above.
        maxPresetStats = GearStats.GetPresetStats(maxRodStats, maxReelStats, maxGear3Stats);
        minPresetStats = GearStats.GetPresetStats(minRodStats, minReelStats, minGear3Stats);
        
        // The largest range marks a miss, and Last throws on an empty table. The two range-0
        // bonuses are told apart by whether bonus is nonzero, and each is null if none matches.
        missedAccuracyBonus = accuracyBonus.Values.OrderBy(b => b.range).Last();
        noAccuracyBonus = accuracyBonus.Values.FirstOrDefault(b => b.range == 0 && b.bonus != 0);
        wrongFishAccuracyBonus = accuracyBonus.Values.FirstOrDefault(b => b.range == 0 && b.bonus == 0);

        // The league with the greatest order becomes the last division.
        lastDivision = Model.Get.leagues.Values.OrderBy(league => league.order).Last();

        // Pushes the loaded timeout into the connection handler.
        ConnectionHandler.Get.millisToShowConnectionLost = millisToShowConnectionLost;

        int count = 0;

        // Example: speeds 0, 2 and 4 give max 4, min 2, and a sum of 6 over 2 positive entries.
        foreach (GearUpgradeModel upgrade in gearUpgrades.Values)
        {
            if (upgrade.castingSpeed > maxCastingSpeed) maxCastingSpeed = upgrade.castingSpeed;
            if (upgrade.castingSpeed > 0 && upgrade.castingSpeed < minCastingSpeed) minCastingSpeed = upgrade.castingSpeed;
            if (upgrade.castingSpeed > 0) { avgCastingSpeed += upgrade.castingSpeed; count++; }
        }

        // count holds the number of positive speeds, so avgCastingSpeed becomes their mean.
        if (count > 0) avgCastingSpeed /= count;

    }

    public void LoadLocalization(string localizationText)
    {
        localization = new Localization(localizationText);
    }

    /// <summary>
    /// Requires LoadLocalization to have run first; until then localization is unset.
    /// </summary>
    public string GetLocalizationText(string id)
    {
        return localization.GetLockit(id);
    }
    
    #region Get Objects
    
    /// <summary>
    /// Logs the missing id before rethrowing, so a bad fishId still surfaces as
    /// KeyNotFoundException.
    /// </summary>
    public FishModel GetFishModel(int fishId)
    {
        try
        {
            return fishes[fishId];
        }
        catch(KeyNotFoundException e)
        {
            Debug.LogError("can't find fishId=" + fishId);
            throw e;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException if either the fish or that star count has no entry.
    /// </summary>
    public FishStarModel GetFishStarsModel(int fishId, int stars)
    {
        return fishToStarModels[fishId][stars];
    }

    public RoomModel GetRoomModel(int roomId)
    {
        return rooms[roomId];
    }

    public GearModel GetGearModel(int gearID)
    {
        return gear[gearID];
    }

    public RarityModel GetRarityModel(int id)
    {
        return rarities[id];
    }

    public RaritiesPricesModel GetRarityPricesModel(int id)
    {
        return raritiesPrices[id];
    }


    public PowerplayModel GetPowerPlay(int powerplayId)
    {
        return powerplays[powerplayId];
    }

    #endregion

    #region Other

    /// <summary>
    /// Filters gear by kind into a new list on each call, in dictionary enumeration order;
    /// initModel uses these lists for the stat extremes.
    /// </summary>
    public List<GearModel> GetRods()
    {
		return this.gear.Values.Where(gear => gear.kind == GearManagerMapper.Gear1Kind).ToList();
    }

    public List<GearModel> GetReels()
    {
		return this.gear.Values.Where(gear => gear.kind == GearManagerMapper.Gear2Kind).ToList();
    }

    public List<GearModel> GetAllGear3()
    {
        return this.gear.Values.Where(gear => gear.kind == GearManagerMapper.Gear3Kind).ToList();
    }
    
    #endregion

    #region Accuracy Bonus

    public AccuracyBonus GetAccuracyBonus(int accuracyBonusId)
    {
        return accuracyBonus[accuracyBonusId];
    }

    public FishAggression GetFishAggression(int fishAggressionId)
    {
        return fishAggressions[fishAggressionId];
    }

    /// <summary>
    /// Picks the bonus with the smallest range strictly above the given range. The worst,
    /// largest-range bonus is a fallback taken only while nothing is chosen yet, and any other
    /// qualifying bonus replaces it. Returns null on an empty table.
    /// </summary>
    public AccuracyBonus CalculateAccuracyBonus(int range)
    {
        AccuracyBonus bonus = null;

        foreach (AccuracyBonus acc in accuracyBonus.Values)
        {
            // && binds tighter than ||. Example with ranges 0, 10, 20, 50 and range 12: 0 and 10
            // fail, 20 is taken, and 50 is not smaller, so 20 stays. With range 60 nothing exceeds
            // it, so 50 is taken as the worst.
            if (bonus == null
                    && acc.range == GetWorstBonusRange()
                    || range < acc.range
                        && (bonus == null
                            || bonus.range == GetWorstBonusRange()
                            || bonus.range > acc.range))
            {
                bonus = acc;
            }
        }

        return bonus;
    }

    /// <summary>
    /// Returns the bonus whose range is closest below the given bonus's range, or null when none is
    /// lower. Example: with ranges 0, 10, 20 and a bonus at 20, the one at 10 is returned.
    /// </summary>
    public AccuracyBonus GetBetterBonus(AccuracyBonus bonus)
    {
        AccuracyBonus result = null;
        int minProximity = int.MaxValue;

        foreach (AccuracyBonus ac in accuracyBonus.Values)
        {
            if (bonus.range - ac.range > 0 && bonus.range - ac.range < minProximity)
            {
                minProximity = bonus.range - ac.range;
                result = ac;
            }
        }

        return result;
    }

    /// <summary>
    /// Max throws InvalidOperationException on an empty table.
    /// </summary>
    public int GetWorstBonusRange()
    {
        return accuracyBonus.Values.Max(b => b.range);
    }
    #endregion

    #region Leagues

    /// <summary>
    /// Returns the first reward for the league whose inclusive position range holds position; for
    /// example, min 1 and max 3 match position 3. Returns null if none does.
    /// </summary>
    public LeagueRewardModel GetLeagueReward(int leagueId, int position)
    {
        foreach(LeagueRewardModel reward in leagueRewards.Values)
        {
            if(reward.leagueId == leagueId && reward.minPosition <= position && reward.maxPosition >= position)
            {
                return reward;
            }
        }

        return null;
    }

    #endregion
}
