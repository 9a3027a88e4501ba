/*
 * Combo bonus record: an id and name added to inherited gear stats.
 */
using UnityEngine;

public class ComboBonusModel : GearStats {
    public int id;
    public string name;
}
