/*
 * Exposes feature flags set in the Inspector as read-only properties, so other code can check
 * whether each feature is on but cannot switch it at runtime.
 */
using UnityEngine;

public class Features:MonoBehaviour {
    [SerializeField]
    private bool powerplays;
    [SerializeField]
    private bool assetBundles;
    [SerializeField]
    private bool gearPresets;
    [SerializeField]
    private bool leagues;
    [SerializeField]
    private bool onlineNews;
    [SerializeField]
    private bool useGearCombos;
    [SerializeField]
    private bool suggestedGear;

    public bool Powerplays{get{return powerplays;}}
    public bool AssetBundles{get{return assetBundles;}}
    public bool GearPresets{get{return gearPresets;}}
    public bool Leagues{get{return leagues;}}
    public bool OnlineNews{get{return onlineNews;}}
    public bool UseGearCombos { get { return useGearCombos; } }
    public bool SuggestedGear { get { return suggestedGear; } }
}
