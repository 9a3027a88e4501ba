/*
 * Stat block shared by upgrade levels and combo bonuses, with helpers to combine and present
 * blocks. acc applies one binary operation field by field to build a new block, and add,
 * GetMaxStats and GetMinStats reuse it; addCombo instead changes the block in place.
 * GetPresetStats takes two stats from each of the three pieces. GetName and GetValue expose those
 * same pairs by gear kind and order, while GetStatPercent rescales values onto a 10 to 100 range.
 */
using System;

public class GearStats {
    public double power;
    public double scope;
    public double reelingSpeed;
    public int maxStars;
    public double endurance;
    public double castingSpeed;
    public double accuracy;
    public double windResistance;

    public GearStats() {}

    /// <summary>
    /// Copies six stats; accuracy and windResistance stay 0.
    /// </summary>
    public GearStats(GearStats other) {
        power = other.power;
        scope = other.scope;
        reelingSpeed = other.reelingSpeed;
        maxStars = other.maxStars;
        endurance = other.endurance;
        castingSpeed = other.castingSpeed;
    }

    /// <summary>
    /// maxStars is passed through as a double and truncated back to int.
    /// </summary>
    public GearStats acc(GearStats gs, Func<double, double, double> op) {
        return new GearStats {
            power = op(power, gs.power),
            scope = op(scope, gs.scope),
            reelingSpeed = op(reelingSpeed, gs.reelingSpeed),
            maxStars = (int) op(maxStars, gs.maxStars),
            endurance = op(endurance, gs.endurance),
            castingSpeed = op(castingSpeed, gs.castingSpeed),
            accuracy = op(accuracy, gs.accuracy),
            windResistance = op(windResistance, gs.windResistance)
        };
    }
    public GearStats add(GearStats gs) {
        return acc(gs, (a, b) => a + b);
    }

    /// <summary>
    /// Changes this block rather than returning a new one, and leaves accuracy and windResistance
    /// untouched.
    /// </summary>
    public void addCombo(GearStats combo) {
        power += combo.power;
        scope += combo.scope;
        reelingSpeed += combo.reelingSpeed;
        maxStars += combo.maxStars;
        endurance += combo.endurance;
        castingSpeed += combo.castingSpeed;
    }

    public GearStats GetMaxStats(GearStats gs) {
        GearStats result = acc(gs, Math.Max);
        result.endurance = Math.Max(endurance, gs.endurance);
        return result;
    }

    public GearStats GetMinStats(GearStats gs) {
        GearStats result = acc(gs, Math.Min);
        result.endurance = Math.Min(endurance, gs.endurance);
        return result;
    }

    /// <summary>
    /// The rod supplies power and scope, the reel endurance and reeling speed, and the third piece
    /// casting speed and max stars. Every other field stays 0.
    /// </summary>
    public static GearStats GetPresetStats(GearStats rodStats, GearStats reelStats, GearStats gear3Stats) {
        return new GearStats {
            power = rodStats.power,
            endurance = reelStats.endurance,
            scope = rodStats.scope,
            reelingSpeed = reelStats.reelingSpeed,
            castingSpeed = gear3Stats.castingSpeed,
            maxStars = gear3Stats.maxStars,
        };
    }

    // Naming IS based on weird gear keys.
    // Value IS NOT.
    public GearStats GetStatPercent(GearStats min, GearStats max) {
        // An endurance of exactly 0 reports 0 rather than a rescaled value, which would be 10 when
        // min is 0.
        return new GearStats {
            power = GetStatPercentage(min.power, max.power, power),
            scope = GetStatPercentage(min.scope, max.scope, scope),
            reelingSpeed = GetStatPercentage(min.reelingSpeed, max.reelingSpeed, reelingSpeed),
            maxStars = GetStatPercentage(min.maxStars, max.maxStars, maxStars),
            endurance = endurance == 0 ? 0 : GetStatPercentage(min.endurance, max.endurance, endurance),
            castingSpeed = GetStatPercentage(min.castingSpeed, max.castingSpeed, castingSpeed),
            accuracy = GetStatPercentage(min.accuracy, max.accuracy, accuracy),
            windResistance = GetStatPercentage(min.windResistance, max.windResistance, windResistance)
        };
    }
    /// <summary>
    /// Maps min to 10 and max to 100 linearly, then truncates: min 2, max 12 and value 7 give 90 *
    /// 0.5 + 10 = 55.
    /// </summary>
    private int GetStatPercentage(double min, double max, double value) {
        return (int) (90 * ((value - min) / (max - min)) + 10);
    }

    private static string GetNameForGear1(int order) {
        switch (order) {
            case 0:
                return L.Loc("gear_stat_stat1");
            case 1:
                return L.Loc("gear_stat_stat2");
            default:
                throw new Exception("Missing stats order=" + order);

        }
    }

    private static string GetNameForGear2(int order) {
        switch (order) {
            case 0:
                return L.Loc("gear_stat_stat3");
            case 1:
                return L.Loc("gear_stat_stat4");
            default:
                throw new Exception("Missing stats order=" + order);

        }
    }

    private static string GetNameForGear3(int order) {
        switch (order) {
            case 0:
                return L.Loc("gear_stat_stat5");
            case 1:
                return L.Loc("gear_stat_stat6");
            default:
                throw new Exception("Missing stats order=" + order);

        }
    }

    /// <summary>
    /// Each kind names two stats, selected by order 0 or 1. Any other order, or an unknown kind,
    /// throws.
    /// </summary>
    public static string GetName(int order, string gearKind) {
        if (gearKind.Equals(GearManagerMapper.Gear1Kind)) {
            return GetNameForGear1(order);
        }
        if (gearKind.Equals(GearManagerMapper.Gear2Kind)) {
            return GetNameForGear2(order);
        }
        if (gearKind.Equals(GearManagerMapper.Gear3Kind)) {
            return GetNameForGear3(order);
        }
        throw new Exception("Couldn't find gear kind=" + gearKind);
    }

    /// <summary>
    /// The order pairs match GetPresetStats: power and scope, endurance and reeling speed, then
    /// casting speed and max stars.
    /// </summary>
    public float GetValue(int order, string gearKind) {
        if (gearKind.Equals(GearManagerMapper.Gear1Kind)) {
            switch (order) {
                case 0:
                    return (float)power;
                case 1:
                    return (float)scope;
                default:
                    throw new Exception("Missing stats order=" + order);
            }
        }

        if (gearKind.Equals(GearManagerMapper.Gear2Kind)) {
            switch (order) {
                case 0:
                    return (float)endurance;
                case 1:
                    return (float)reelingSpeed;
                default:
                    throw new Exception("Missing stats order=" + order);
            }
        }

        if (gearKind.Equals(GearManagerMapper.Gear3Kind)) {
            switch (order) {
                case 0:
                    return (float)castingSpeed;
                case 1:
                    return maxStars;
                default:
                    throw new Exception("Missing stats order=" + order);
            }
        }
        throw new Exception("Couldn't find gear kind=" + gearKind);
    }

}
