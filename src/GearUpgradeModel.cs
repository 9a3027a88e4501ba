/*
 * Stats and prices for one gear item at one upgrade level.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

public class GearUpgradeModel : GearStats {
    public int gearId;
    public int level;
    public int scPrice;
    public int duplicatePrice;

    /// <summary>
    /// Returns null at the top level, which HowManyUpgradesAreAvailable treats as not upgradable.
    /// </summary>
    public GearUpgradeModel GetNextLevel()
    {
        GearUpgradeModel nextLevel = null;
        Singleton<Model>.Get.gearToUpgrades[gearId].TryGetValue(level + 1, out nextLevel);
        return nextLevel;
    }
}
