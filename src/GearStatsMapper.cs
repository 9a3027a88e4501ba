/*
 * Gives GearStats numbered accessors Stat1–Stat6: power, scope, endurance, reeling speed, casting
 * speed and max stars.
 */
using UnityEngine;

public static class GearStatsMapper {
	public static double Stat1(this GearStats stats) {
		return stats.power;
	}
	public static double Stat2(this GearStats stats) {
		return stats.scope;
	}
	public static double Stat3(this GearStats stats) {
		return stats.endurance;
	}
	public static double Stat4(this GearStats stats) {
		return stats.reelingSpeed;
	}
	public static double Stat5(this GearStats stats) {
		return stats.castingSpeed;
	}
	public static double Stat6(this GearStats stats) {
		return stats.maxStars;
	}
}
