/*
 * Serializable record of one room's configuration: entry fee, trophy rules, mini-round counts and
 * times, target helper thresholds, scene and asset bundles, shooting intervals, aim speed and hit
 * probability.
 */
using UnityEngine;
using System;

[Serializable]
public class RoomModel
{
    public int id;

    public string name;
    
    public int entryFee;

    public string image;
    public int maxTrophies;
    public string rules;
    public string gear;

    public int winTrophies;
    public int lossTrophies;

    public int requiredTrophies;

    public int fishNumber;

    public int miniRoundNumber;
    public int miniRoundTime;

    public bool hasTargetFish;

    public string sceneBundle;
    public string assetsBundle;

    public float targetHelperDistanceRequired;
    public float targetHelperTimeRequired;
    public float targetHelperThresholdTime;

    public string backgroundPrefab;

    public string fontColor;

    public int roundTime;

    public float shootIntervalMin;

    public float shootIntervalMax;

    public int aimSpeed;
    public int hitProbability;

    public int agressorRange;

    public float pointsOffset;
    
    public RoomModel()
    {
        
    }

    /// <summary>
    /// Formats eleven fields for logging and leaves out bundles, timers, shooting and aiming values
    /// and pointsOffset. lossTrophies and requiredTrophies appear under the labels looseTrophies
    /// and requiered.
    /// </summary>
    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, entryFee:{2}, miniRoundTime:{3}, targetHelperTimeRequired:{4}, winTrophies:{5}, looseTrophies:{6}, requiered:{7}, rules:{8}, image:{9}, gear:{10}",
                id, name, entryFee, miniRoundTime, targetHelperTimeRequired, winTrophies, lossTrophies, requiredTrophies, rules, image, gear);
    }
}
