/*
 * Maps the generic slots 1–3 onto GearManager's rod, reel and gear3 pieces and onto their combo
 * bonuses. This lets callers refer to gear by slot number instead of by kind.
 */
using UnityEngine;

public static class GearManagerMapper {
	public static GearPiece CurrentGear1 {
		get { return Singleton<GearManager>.Get.CurrentRod; }
	}
	public static GearPiece CurrentGear2 {
		get { return Singleton<GearManager>.Get.CurrentReel; }
	}
	public static GearPiece CurrentGear3 {
		get { return Singleton<GearManager>.Get.CurrentGear3; }
	}
	public static ComboBonusModel CurrentGear1Combo {
		get { return Singleton<GearManager>.Get.CurrentRodCombo; }
	}
	public static ComboBonusModel CurrentGear2Combo {
		get { return Singleton<GearManager>.Get.CurrentReelCombo; }
	}
	public static ComboBonusModel CurrentGear3Combo {
		get { return Singleton<GearManager>.Get.CurrentGear3Combo; }
	}
	/// <summary>
	/// Kind strings for each slot, in the same order as the pieces: slot 1 is "rod", slot 2 is
	/// "reel" and slot 3 is "gear3".
	/// </summary>
	public static string Gear1Kind {
		get { return "rod"; }
	}
	public static string Gear2Kind {
		get { return "reel"; }
	}
	public static string Gear3Kind {
		get { return "gear3"; }
	}
}
