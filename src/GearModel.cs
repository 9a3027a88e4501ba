/*
 * Catalogue entry for one gear item. Its helpers look up upgrade levels, type and combo bonus in
 * the shared Model by the stored ids.
 */
using UnityEngine;

public class GearModel {
	public int id;
	public string name;
	public string kind;
	public string icon;
	public string model;
	public int rarity;
	public int type;
	public int comboBonus;
	public double chestWeight;
	public int fishery;

	/// <summary>
	/// Returns null for a missing level, but throws if the gear id has no upgrade table at all.
	/// </summary>
	public GearUpgradeModel GetUpgrade(int level) {
        GearUpgradeModel upgrade = null;
        Singleton<Model>.Get.gearToUpgrades[id].TryGetValue(level, out upgrade);
		return upgrade;
	}

    public GearTypeModel GetGearType() {
        return Singleton<Model>.Get.gearTypes[type];
    }

    public GearStats GetMinStats() {
        return GetUpgrade(0);
    }

    /// <summary>
    /// Walks up from level 0 until a level is missing, so levels 0 to 4 return level 4.
    /// </summary>
    public GearStats GetMaxStats() {
        int maxLevel = 0;
        while (GetUpgrade(maxLevel+1) != null) {
            maxLevel++;
        }
        return GetUpgrade(maxLevel);
    }

    public ComboBonusModel ComboBonus {
        get { return Singleton<Model>.Get.comboBonuses[comboBonus]; }
    }
}
