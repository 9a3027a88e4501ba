/*
 * Accesses gear presets by slot number. The setters write ids into GearManager's current preset,
 * the static readers take ids from any preset passed in, and the opponent levels come from
 * enemyPreset.
 */
using UnityEngine;

public static class PresetMapper {
	public static int CurrentPresetGear1Id { set { Singleton<GearManager>.Get.CurrentPreset.Rod = value; } }
	public static int CurrentPresetGear2Id { set { Singleton<GearManager>.Get.CurrentPreset.Reel = value; } }
	public static int CurrentPresetGear3Id { set { Singleton<GearManager>.Get.CurrentPreset.Gear3 = value; } }

	public static int Gear1(GearPreset preset) {
		return preset.Rod;
	}
	public static int Gear2(GearPreset preset) {
		return preset.Reel;
	}
	public static int Gear3(GearPreset preset) {
		return preset.Gear3;
	}

	/// <summary>
	/// These read enemyPreset without checking it, so they need GearManager.enemyPreset to be set.
	/// GameplayGear.FromGearManagerEnemy checks for null before using it.
	/// </summary>
	public static int OpponentGear1Level {
		get { return Singleton<GearManager>.Get.enemyPreset.rodLevel; }
	}
	public static int OpponentGear2Level {
		get { return Singleton<GearManager>.Get.enemyPreset.reelLevel; }
	}
	public static int OpponentGear3Level {
		get { return Singleton<GearManager>.Get.enemyPreset.gear3Level; }
	}
}
